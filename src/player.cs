/*
 * Player object. Once main has started the game, horizontal input from CnControls adds torque and
 * a small push along the camera's right axis. Touching a "thing" or "drop" calls Die, which
 * handles death: camera shake, the death effect, the menus, pausing through dontsc, the death
 * count, a possible ad, and then destroying the player. Collecting the kalkanup power-up enables
 * the shield.
 */
using UnityEngine;
using CnControls;
using UnityEngine.Advertisements;

public class player : MonoBehaviour {


	 
	public int speed;
	public GameObject again;
	public bool dead;

	public GameObject dp;
	public GameObject hs;
	public bool kalkan;
	public GameObject kalkanpart;
	public GameObject Ses;
	public GameObject Submenu;
	public AudioClip kalkanses;
	public Transform startransform;

	public float H1;
	public GameObject Kalkan;







	void Start () {
			speed = 1111;

		dead = false;
		again =  GameObject.Find ("Again");
		again.SetActive (false);

		hs.SetActive (false);
	
	}



	void Update () {
	


		if (GameObject.Find("GameMan").GetComponent<main>().start == true){
			// With speed 1111 and full input at 60 fps, this gives about 18.5 torque units per
			// frame.
			float yawSpeed = CnInputManager.GetAxis("Horizontal")  * speed* Time.deltaTime; 
			GetComponent<Rigidbody> ().AddTorque (transform.right * yawSpeed);

			if (yawSpeed < 0) {
				GetComponent<Rigidbody> ().AddForce (GameObject.Find ("Main Camera").transform.right * -2);
			}

			if (yawSpeed > 0) {
				GetComponent<Rigidbody> ().AddForce (GameObject.Find ("Main Camera").transform.right * 2);
			}
		}
	}

	public void Die (){

		GameObject.Find ("Main Camera").GetComponent<CameraShake>().Shake(0.2f, 0.1f);
		Instantiate (dp, transform.position, transform.rotation);
		Submenu.SetActive (true);

		hs.SetActive (true);
		again.SetActive (true);
		dead = true;
		Ses.SetActive(true);
		Kalkan.SetActive(false);


		GameObject.Find ("dont").GetComponent<dontsc> ().pause = true;


		// Showad runs before the increment below, so it sees the count from before this death.
		Showad ();

		GameObject.Find ("dont").GetComponent<dontsc> ().deathcount++;


		Destroy (gameObject);

	}
	 



	public void Showad(){
		// An ad shows when the count already stands at 6 and noad is 0. The reset to 0 is followed
		// by Die's increment, so the count starts again at 1.
		if (GameObject.Find ("dont").GetComponent<dontsc> ().deathcount == 6 && GameObject.Find ("dont").GetComponent<dontsc> ().noad == 0) {
		
			Advertisement.Show ();
			GameObject.Find ("dont").GetComponent<dontsc> ().deathcount = 0;

		} 

		else {
			return;
		}


	}

    public void OnCollisionEnter(Collision collision)
    {

		if (collision.gameObject.tag == "thing") {

			Die ();
		}

		if (collision.gameObject.tag == "drop") {

			Die ();
		}

		// The name test limits this to spawned instances of the kalkanup prefab.
		if (collision.gameObject.tag == "powerup" && collision.gameObject.name == "kalkanup(Clone)") {
			Kalkan.SetActive (true);
			Instantiate (kalkanpart, collision.gameObject.transform.position, collision.gameObject.transform.rotation);
			Destroy(collision.gameObject);
			GetComponent<AudioSource> ().PlayOneShot (kalkanses,1f);
		}

    }


}
