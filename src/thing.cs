/*
 * Spinning falling object that lives at most 5 s. On hitting the terrain or an object named drop,
 * it leaves its dp effect and is destroyed.
 */
using UnityEngine;

public class thing : MonoBehaviour {

	public GameObject dp;

	void Start () {

		GetComponent<Rigidbody>().AddTorque(transform.right * 5f);

	}

	// Update is called once per frame
	void Update () {
	
		Destroy (gameObject,5);
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "Terrain" || col.gameObject.name == "drop") 
		{
			Instantiate (dp, transform.position, transform.rotation);
			Destroy (gameObject);
		}

	}
}
