using UnityEngine;

public class sessc : MonoBehaviour {


	/// <summary>
	/// Holds a flag that no method in this class reads or changes.
	/// </summary>
	public bool on;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
