using UnityEngine;

public class dpscr : MonoBehaviour {

	public AudioClip[] clips;

	// Use this for initialization
	void Start () {
		// Range with int arguments excludes the upper bound, so i is always a valid index into a
		// non-empty clips array.
		int i = Random.Range (0, clips.Length);
		GetComponent<AudioSource> ().clip = clips [i];

		GetComponent<AudioSource>().Play();
	}


	// Update is called once per frame
	void Update () {
	
		// Schedules removal 3 s ahead, which gives the picked clip time to play.
		Destroy (gameObject,3f);
	
	}
}
