/*
 * Settings object that is kept across scene loads. It loads the high score and ad flag from
 * PlayerPrefs and writes the high score back every frame. Whenever pause is set, it shows the
 * pause menu after a short scratch effect and swaps the sound icon. Other scripts find it by the
 * object name "dont" and write hs, pause and deathcount directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class dontsc : MonoBehaviour {

	public float hs;


	public bool ses = true;

	public bool pause=true;


	public int noad;

	public Sprite seson;

	public int deathcount;

	public Sprite sesoff;
	public GameObject scratch;

	public GameObject pausem;
	public GameObject sesobje;


	void Awake (){

		noad = PlayerPrefs.GetInt ("noad");
		// A stored 1 keeps ads off; any other value is reset to 0, which is the value noadaction
		// and player.Showad test for.
		if (noad != 1) {
			PlayerPrefs.SetInt ("noad", 0);
		}
	
		hs = PlayerPrefs.GetFloat ("hs");
		PlayerPrefs.Save();

		// A copy carried over from an earlier scene load makes this new instance destroy itself.
		if (FindObjectsOfType (GetType ()).Length > 1)
			Destroy (gameObject);
		DontDestroyOnLoad (gameObject);

	}

	void Start (){
		

	}

	public void noadaction (){
		if (noad == 0) {
			noad = 1;
			PlayerPrefs.SetInt ("noad", 1);
			PlayerPrefs.Save ();
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)){
			print("quit");
			Application.Quit();
		}

		if (GameObject.Find ("sestext") != null) {
			if (ses == true) {
				GameObject.Find ("sestext").GetComponent<Text> ().color = Color.green;
			}
			if (ses == false) {
				GameObject.Find ("sestext").GetComponent<Text> ().color = Color.yellow;
			}
		}
		// main raises hs during play, so saving it each frame keeps the best time even if the app
		// closes abruptly.
		PlayerPrefs.SetFloat ("hs",hs);
		PlayerPrefs.Save (); //save işlemi sonrası unutmazsın oyun close olsada kalıcı şekilde çalışması için

		if (ses == true && GameObject.Find ("Ses") != null && pause == false) {

         GameObject.Find ("Ses").GetComponent<Image> ().sprite = seson;
				sesobje.SetActive(true);
		
		}

		// The activeSelf test stops this from running once pausemusic has shown the menu. Until
		// then it runs every frame, including during the coroutine's 0.3 s wait.
		if (pause == true && pausem.activeSelf==false) {
			StartCoroutine (pausemusic ());
			sesobje.SetActive(false);
			if (ses == false) {
				GameObject.Find ("Ses").GetComponent<Image> ().sprite = sesoff;
			}
			
		}
		if (pause == false) {
			pausem.SetActive (false);
		}
		if (GameObject.Find ("hs") != null) {
			// The label is read back from PlayerPrefs rather than from hs; the two match because
			// hs was saved just above.
			GameObject.Find ("hs").GetComponent<Text> ().text = PlayerPrefs.GetFloat ("hs").ToString ("F0");
		}



	}


	public void seschange (){

		ses = !ses;

	}

	public IEnumerator pausemusic()
	{
		scratch.SetActive (true);
		yield return new WaitForSeconds(0.3f);
		scratch.SetActive (false);
		pausem.SetActive (true);
    }


	void OnApplicationQuit (){
		PlayerPrefs.Save ();
	

		Debug.Log (PlayerPrefs.GetFloat ("hs").ToString("F0"));
	
	}
}
