/*
 * Shakes the camera along z only. Shake stores an amplitude, runs DoShake every 0.01 s and
 * schedules StopShake to cancel it after the given length. The T key triggers a test shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Camera mainCam;

	void Awake(){
		if (mainCam == null){
			mainCam = Camera.main;
		}
	}

	private float shakeAmount = 0;

	void Update(){
		if (Input.GetKeyDown (KeyCode.T)) {
			this.Shake (0.1f, 0.2f);
		}
	}
		
	public void Shake(float amt, float length){
		shakeAmount = amt;
		InvokeRepeating ("DoShake", 0, 0.01f);
		Invoke ("StopShake", length);
	}

	void DoShake(){
		if (shakeAmount > 0) {
			Vector3 camPos = mainCam.transform.position;

			// Maps Random.value from 0..1 onto -amt..amt; for example, amt 0.2 and value 0.75 give
			// 0.1.
			float offsetZ = Random.value * shakeAmount * 2 - shakeAmount;
			camPos.z += offsetZ;

			mainCam.transform.position = camPos;
		}
	}

	void StopShake(){
		CancelInvoke ("DoShake");
	}

}
