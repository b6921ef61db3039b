using UnityEngine;

public class BarController : MonoBehaviour {

	//the summary bar final position
	public GameObject SumaryBar;

	//the container of the buttons final position
	public GameObject Buttons;


	// Use this for initialization
	void Start () {

		// The summary bar appears 0.5 s after the scene starts, and the buttons 0.5 s after that.
		Invoke ("ShowBar", 0.5f);
		Invoke ("ShowButtons", 1f);
	}

	void ShowBar() {
		SumaryBar.SetActive (true);
	}

	void ShowButtons() {
		Buttons.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
