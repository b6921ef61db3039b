using UnityEngine;

/// <summary>
/// Each frame the left button is held, the object's center jumps to the cursor at z 0, with no grab
/// offset kept.
/// </summary>
public class Drag : MonoBehaviour {

	//mouse position
	Vector3 position;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		//when the left button of the mouse is down
		if (Input.GetMouseButton (0)) {

			//get the gameObject position
			position = transform.position;

			//get the mouse position
			position = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			//set the z value to zero
			position.z = 0;

			//assign the value to the object
			transform.position = position;
		}
	}
}
