/*
 * Preloads fixed-size pools of inactive car and train instances under one parent in Awake.
 * GetObject hands them out round-robin, and callers position and activate what they get.
 * DisableAll hides the whole pool.
 */
using UnityEngine;

public class SpawnerController : MonoBehaviour
{
    public static SpawnerController Instance;

    public int PreloadedCountCars = 50;
    public int PreloadedCountTrains = 50;

    public GameObject[] CarsPrefabs;
    public GameObject[] TrainsPrefabs;

    private GameObject[] _InactiveCars;
    private GameObject[] _InactiveTrains;

    private GameObject _InactiveParent;

    private int _CarsIndex;
    private int _TrainsIndex;

    private void Awake()
    {
        // Set in Awake, so spawners that call GetObject from Update find the instance.
        Instance = this;

        _InactiveParent = new GameObject("PoolingParent");

        InitArrays();        

        FillArrays();
    }

    private void InitArrays()
    {
        _InactiveCars = new GameObject[PreloadedCountCars];
        _InactiveTrains = new GameObject[PreloadedCountTrains];
    }

    private void FillArrays()
    {
        Transform ParentTransform = _InactiveParent.transform;

        for (int i = 0; i < PreloadedCountCars; i++)
        {
            // Each slot takes a random prefab, so the mix of models is fixed when the pool loads.
            _InactiveCars[i] = Instantiate(CarsPrefabs[Random.Range(0, CarsPrefabs.Length)], ParentTransform);
            _InactiveCars[i].SetActive(false);
        }

        for (int i = 0; i < PreloadedCountTrains; i++)
        {
            _InactiveTrains[i] = Instantiate(TrainsPrefabs[Random.Range(0, TrainsPrefabs.Length)], ParentTransform);
            _InactiveTrains[i].SetActive(false);
        }
    }

    public GameObject GetObject(SpawnObjectType type)
    {
        if (type == SpawnObjectType.Car)
        {
            // The post-increment returns the current slot and then advances. With 50 cars, the
            // index wraps to 0 after slot 49. The returned object is not checked for being active,
            // so once more than the pool size is in play, an object already on screen is handed
            // out again.
            GameObject Car = _InactiveCars[_CarsIndex++];

            if (_CarsIndex >= _InactiveCars.Length){ _CarsIndex = 0; }

            return Car;
        }
        else if (type == SpawnObjectType.Train)
        {
            GameObject Train = _InactiveTrains[_TrainsIndex++];

            if (_TrainsIndex >= _InactiveTrains.Length){ _TrainsIndex = 0; }

            return Train;
        }

        return null;
    }

    public void DisableAll(){
        for (int i = 0; i < PreloadedCountCars; i++)
        {
            _InactiveCars[i].SetActive(false);
        }
        for (int i = 0; i < PreloadedCountTrains; i++)
        {
            _InactiveTrains[i].SetActive(false);
        }
    }

    [System.Serializable]
    public enum SpawnObjectType
    {
        Car,
        Train
    }
}
