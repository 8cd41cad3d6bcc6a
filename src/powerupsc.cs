using UnityEngine;

public class powerupsc : MonoBehaviour {

	public GameObject part;
	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody>().AddTorque(transform.right * -5f);
	 
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// On hitting the ground the pickup leaves its particle effect and disappears.
	/// </summary>
	public void OnCollisionEnter (Collision collision)
	{

		if (collision.gameObject.name == "Terrain") {
			
				Instantiate (part, transform.position, transform.rotation);

				Destroy (gameObject);
		}
	}

}
