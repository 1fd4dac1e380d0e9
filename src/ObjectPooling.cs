using UnityEngine;

public class ObjectPooling : MonoBehaviour {

	public static ObjectPooling Instance;
	public GameObject[] Objects;	//The left, right and center environment
	public Vector3[]  Objects1;
	private GameObject CurrentObject;
	private int count;	//The number of  the environment next part
	private int InitialCount;
	public int Rand;

	public int zFactor;

	void Awake() {
		Instance = this;
	}

	void Start() {
		
	}


	void OnTriggerEnter(Collider coll) {
		CurrentObject = coll.gameObject;
		TransformParent ();
	}
 
	void TransformParent() {
		CurrentObject.transform.localPosition += new Vector3(0f, 0f, zFactor);
	}
}
