using UnityEngine;

public class UpdateDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Logs every frame.
		Debug.Log ("update");
	}
}
