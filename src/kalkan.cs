/*
 * Shield kept on the player. Each frame it snaps to the player's position and ignores collisions
 * with the terrain and the player. When a "thing" hits it, the thing is pushed up and to the
 * right, and the shield disables itself 0.3 s later. player re-enables it on pickup and disables
 * it on death.
 */
using UnityEngine;
using System.Collections;

public class kalkan : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameObject.Find ("Player") != null){
			transform.position = Vector3.Lerp (GameObject.Find ("Player").transform.position, GameObject.Find ("Player").transform.position, Time.time );

		}
		Physics.IgnoreCollision(GameObject.Find("Terrain").GetComponent<Collider>(), GetComponent<Collider>());
		Physics.IgnoreCollision(GameObject.Find("Player").GetComponent<Collider>(), GetComponent<Collider>());


	}

	public void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "thing") {
			StartCoroutine (Kalkanvoid ());
			// Both forces are taken from the shield's own up and right axes, not from the
			// direction of the hit.
			collision.gameObject.GetComponent<Rigidbody> ().AddForce (transform.up * 300f);
			collision.gameObject.GetComponent<Rigidbody> ().AddForce (transform.right * 100f);
		}
	}


	public IEnumerator Kalkanvoid()
	{

		yield return new WaitForSeconds(0.3f);
		gameObject.SetActive (false);


	}

}
