/*
 * Spawns falling objects while main's start flag is set and the player lives. A countdown fires
 * spawn every settimer seconds, starting after 0.5 s, and the interval shrinks from 1 s to 0.7,
 * 0.5, 0.4 and 0.3 s at 20, 30, 40 and 50 seconds of play. Each spawn drops one thing (45%), two
 * things half a second apart (45%) or a shield pickup (10%), at height 10 and a random z between
 * -7 and 7.
 */
using UnityEngine;
using System.Collections;

public class spawner : MonoBehaviour {



	public float timer = 0.5f;
	public float settimer;

	public float realtime;
	public GameObject thing;
	public GameObject kalkanobj;

	void Start () {
		settimer = 1;
	}
	
	// Update is called once per frame
	public void Update ()
	{	
		
		if (GameObject.Find ("GameMan").GetComponent<main> ().start == true && GameObject.Find ("Player") != null) {
			if (GameObject.Find ("Player").GetComponent<player>().dead == false) {

				realtime += Time.deltaTime;

				timer -= Time.deltaTime;
				if (timer <= 0) {

					StartCoroutine (spawn ());
					timer = settimer;
				}
				// Each one-second window only sets settimer. The new interval takes effect after
				// the next spawn, because timer is reloaded from settimer only when it fires.
				if (realtime>=20 && realtime <=21) {

					settimer = 0.7f;		}
				if (realtime >= 30 && realtime <= 31) {

					settimer = 0.5f;		}
				if (realtime >= 40 && realtime <= 41) {

					settimer = 0.4f;		}

				if (realtime >= 50 && realtime <= 51) {

					settimer = 0.3f;		}
				
			}
			if (GameObject.Find ("Player").GetComponent<player> ().dead == true) {
				realtime = 0;
			}
		}
	}

	private IEnumerator spawn()
	{
		float randValue = Random.value; // Random.value returns a random float between 0.0 and 1.0
		if( randValue < 0.45f){
			Vector3 spawnPosition = new Vector3 (0f, 10f, Random.Range (-7f, 7f));
			Instantiate (thing, spawnPosition, Quaternion.identity);
			print ("1");


		
		}
		else if (randValue < 0.9f)  {
			Vector3 spawnPosition =new Vector3(0f, 10f, Random.Range (-7f, 7f));
			Instantiate(thing, spawnPosition, Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			Vector3 spawnPosition1 =new Vector3(0f, 10f, Random.Range (-7f, 7f));
			Instantiate(thing, spawnPosition1, Quaternion.identity);
			print ("2");
		

		}

		else {
			Vector3 spawnPosition =new Vector3(0f, 10f, Random.Range (-7f, 7f));
			Instantiate(kalkanobj, spawnPosition, Quaternion.identity);
			print ("1");

		}

	}

}
