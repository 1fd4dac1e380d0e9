/*
 * Spawns pooled cars or trains at a portal on a timer. The intervals come from a cycle of waves,
 * or from one min/max range when no waves are set.
 */
using UnityEngine;

public class SpawnPortal : MonoBehaviour
{
    public Transform[] Portals;

    public float MinSpawnTime;
    public float MaxSpawnTime;

    public SpawnerController.SpawnObjectType PortalType;

    public bool IsRail;
    public Animator[] RailAnimators;

    public Wave[] WaveTime;

    private int _PortalIndex;
    private float _NextSpawnTime;
    private int _WaveIndex;



    private void Awake()
    {
        // Random.Range with ints leaves out the upper bound, so only Portals 0 or 1 is ever
        // chosen, and the choice is fixed for this object's life.
        _PortalIndex = Random.Range(0, 2);
        _NextSpawnTime = Random.Range(0.2f, 1.2f);
        _WaveIndex = Random.Range(0, WaveTime.Length);
    }

    private void Update()
    {
        // The next time is scheduled before spawning. Times count from level load, so they start
        // again with each scene.
        if (Time.timeSinceLevelLoad > _NextSpawnTime)
        {
            SetNextTimeSpawn();
            Spawn();
        }
    }

    private void Spawn()
    {
        if (IsRail)
        {
            foreach (Animator anim in RailAnimators) anim.SetTrigger("Train");
        }

        GameObject Obj = SpawnerController.Instance.GetObject(PortalType);
        Obj.transform.position = Portals[_PortalIndex].position;
        Obj.transform.rotation = Portals[_PortalIndex].rotation;
        // Activating the object runs its OnEnable; for a car, that re-rolls its speed and
        // lifetime.
        Obj.SetActive(true);
    }

    private void SetNextTimeSpawn()
    {
        if (WaveTime.Length > 0)
        {
            #region OLd
            float MinTime = WaveTime[_WaveIndex].MinTime;
            float MaxTime = WaveTime[_WaveIndex].MaxTime;

            // Waves are used in turn from a random start and wrap back to 0 after the last one.
            _NextSpawnTime = Time.timeSinceLevelLoad + Random.Range(MinTime, MaxTime); _WaveIndex++;

            if (_WaveIndex >= WaveTime.Length) _WaveIndex = 0;
            #endregion
        }
        else
        {
            _NextSpawnTime = Time.timeSinceLevelLoad + Random.Range(MinSpawnTime, MaxSpawnTime);
        }
    }

    [System.Serializable]
    public struct Wave
    {
        public float MinTime;

        public float MaxTime;
    }
}
