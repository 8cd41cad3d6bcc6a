/*
 * Game manager behind the UI buttons. StGame unpauses the "dont" object, hides the menus and
 * starts the survival timer. The timer advances only while the player exists and is alive. player
 * and spawner poll the start flag, other buttons reload scene 0 or toggle sound, and
 * setuiint/setuiint2 switch APanel's animator state between 0 and 1.
 */
using UnityEngine; 
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class main : MonoBehaviour {


	public bool start=false;
	public GameObject Submenu;
	public Text timer; //zaman

	public float highscore;
	public AudioClip sesclick;

	private AudioSource audioSource;


	public AudioClip click;
	public float timerfield;




	void Start () {
	audioSource = GetComponent<AudioSource> ();

		start = false;
		// Needs an object named "dont" carrying dontsc to be present already when this runs.
		highscore = GameObject.Find ("dont").GetComponent<dontsc> ().hs;

	}
	

	void Update () {

		if (start == true && GameObject.Find ("Player") != null && GameObject.Find ("Player").GetComponent<player> ().dead == false) {
		
			timerfield = timerfield + Time.deltaTime;
			timer.text = timerfield.ToString ("F0");
		}
		// highscore keeps the value read at Start, so once it is passed, hs follows the timer for
		// the rest of the run.
		if (timerfield > highscore) {
			GameObject.Find ("dont").GetComponent<dontsc> ().hs = timerfield;

		}
	}

	public void StGame (){
		GameObject.Find ("dont").GetComponent<dontsc> ().pause = false;
		Submenu.SetActive (false);

		start = true;
		audioSource.PlayOneShot (click, 0.7f);
		GameObject.Find ("Oyna").SetActive (false);
	}

	public void RestartGame() {
		SceneManager.LoadScene (0);
		}



	public void seschanger (){
		GetComponent<AudioSource> ().PlayOneShot (sesclick,1f);
		GameObject.Find ("dont").GetComponent<dontsc>().seschange();
	}





	public void setuiint (){

		if (GameObject.Find("APanel").GetComponent<Animator>().GetInteger ("state") == 0) {
	
			GameObject.Find("APanel").GetComponent<Animator>().SetInteger("state",1);
		}


	}

	public void setuiint2 (){

		if (GameObject.Find("APanel").GetComponent<Animator>().GetInteger ("state") == 1) {

			GameObject.Find("APanel").GetComponent<Animator>().SetInteger("state",0);
		}


	}


}
