using UnityEngine;

public class ButtonController : MonoBehaviour {

	public enum ButtonLabel {Play, Replay, Share, Rate}//thoese are the label on the sprite artwork

	//the artwork of the sprite
	public Sprite button_down;

	//the artwork of the sprite when press up
	Sprite button_up;

	//current artwork
	SpriteRenderer button_renderer;//use to change the artwork

	//current label
	public ButtonLabel label;


	/// <summary>
	/// The first child must hold a SpriteRenderer; its starting sprite becomes the released
	/// artwork.
	/// </summary>
	void Awake() {

		//the first child is the object that changes the sprite artwork
		button_renderer = transform.GetChild (0).GetComponent<SpriteRenderer> ();

		button_up = button_renderer.sprite;
	}

	//change the sprite artwork when the button is pressed
	void OnMouseDown() {
		button_renderer.sprite = button_down;
	}

	//chage the sprite artwork when the button is released
	void OnMouseUp() {
		// Runs even when the release happens off the button, so the pressed artwork never stays.
		button_renderer.sprite = button_up;
	}


	//provide the animation base on the label'
	void OnMouseUpAsButton() {

		//all button will hide when it has been clicked
		transform.parent.GetComponent<Animator> ().SetTrigger ("hide");

		//waitting for a little bit , do the job after that
		Invoke ("LoadLevel", 0.5f);
	}
		
	//I had to use this function because I can not have a overload function of a Invoke target
	public void LoadLevel () {
		// Every button loads the main scene; label is not read here.
		Application.LoadLevel (AssemblyCSharp.Global.MainScene);
	}





	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
