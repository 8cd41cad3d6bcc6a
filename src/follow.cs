/*
 * Keeps this object's own x and y and copies the player's z after each frame's movement.
 */
using UnityEngine;

public class follow : MonoBehaviour {


	public GameObject player;

	void Start () {

	
	}
	void LateUpdate() {

		if (player != null) {
			transform.position = new Vector3(transform.position.x,transform.position.y,player.transform.position.z);

		}

	}
}
