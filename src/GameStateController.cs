using UnityEngine;
using AssemblyCSharp;

public class GameStateController : MonoBehaviour {

	//all references of object in the sence
	public GameObject ballIdle;
	public GameObject ballDrag;
	public GameObject slingshot;
	public GameObject scorePanel;

	//when time is run out
	public Sprite timeOutSprite;

	//pause menu
	public GameObject pauseMenu;

	static Rect rec = new Rect (Screen.width - 100, 0, 100, 20);

	/// <summary>
	/// Restart makes each load of this scene begin running, at time scale 1 with the score reset.
	/// </summary>
	void Awake() {

		//reset various golbal data
		Restart ();

		//the view bounds, read by the panels and the bird creator before any bird is made
		BirdController.SetViewBounds ();

		//set the FPS without any restriction
		Application.targetFrameRate = -1;

		//the ball never collide with each other
		Physics2D.IgnoreLayerCollision (8, 8);

		//seeem this is very improtant that the FPS can goes across the limit
		QualitySettings.vSyncCount = 0;
	}

	//when time is run out, we bring the game to an end involving many operation
	public void GameOver() {

		//set the game state over
		Global.gameState = Global.GameState.over;

		//destroy the idle ball, ball on slingshot, score penel in the center, and slingshot
		Destroy (ballIdle);
		// Destroy takes effect at the end of the frame, so these calls still reach ballDrag and
		// the slingshot.
		ballDrag.GetComponent<BallDragController>().ForceDrop ();
		slingshot.GetComponent<SlingShotController> ().SetDown ();	
		Destroy (scorePanel);
		Destroy (ballDrag);

		//find all birds
		GameObject[] birds = GameObject.FindGameObjectsWithTag ("Bird");
		foreach (GameObject bird in birds) {
			//the bird that has already came into the screen will be speeded up and fly out of the screen 		
			if (bird.transform.position.x >= BirdController.min_x && bird.transform.position.x <= BirdController.max_x) {//place a bound
				Debug.Log("Speed up " + bird);
				// E.g. a speed of 3 becomes 15, so birds on screen leave quickly.
				bird.GetComponent<BirdController>().speed *= 5;
			} else {
				//no pay attesion to the bird that hasn't in the screen
				Destroy (bird);
			}
		}

		//add a TimeOutDisplay object at the center of the sceen
		GameObject time_out = new GameObject ("TimeOutDisplay");
		SpriteRenderer sr = time_out.AddComponent<SpriteRenderer> ();
		sr.sprite = timeOutSprite;
		sr.sortingOrder = 15;

		//after 2s, move to the summary scene
		Invoke ("DestroyAll", 2);
	}

	//the Restart button
	public void Restart(){

		//unpause the game
		UnPause ();

		//reset some stuff 
		Global.score = 0;
		Global.addScore = 1;
	}

	//same as restart
	public void Replay(){		
		// Time.timeScale is global and stays 0 across a scene load, so it is restored before
		// leaving.
		if (Global.gameState == Global.GameState.pause) {			
			UnPause ();
		}
		Application.LoadLevel (Global.MainScene);
	}

	//go back to introductory scene
	public void Home(){
		if (Global.gameState == Global.GameState.pause) {			
			UnPause ();
		}

		Application.LoadLevel (Global.IntroScene);
	}


	//current scene dim , not intercative
	public void Pause(){

		//pause only when the game is running
		if (Global.gameState != Global.GameState.running) {
			// Ignored after game over or while already paused, so the time scale stays at 1 then.
			return;
		}
		pauseMenu.SetActive (true);

		Global.gameState = Global.GameState.pause;
		// Stops deltaTime-driven movement and delays scaled Invoke timers until Resume.
		Time.timeScale = 0;

		//make it dim
		DimScene ();
	}

	//resume the game 
	public void Resume(){
		pauseMenu.SetActive (false);
		Global.gameState = Global.GameState.running;
		Time.timeScale = 1;

		//light it up
		LightScene ();
	}

	//normal
	public void UnPause(){
		Time.timeScale = 1;
		Global.gameState = Global.GameState.running;
	}


	//make the scene dim
	void DimScene(){

		//change the render order of the canvas to show it up
		GameObject canvas = GameObject.Find ("Canvas");
		// Order 40 draws the canvas above sprites with lower orders, such as the time-out sprite
		// at 15; its first child must have an Image.
		canvas.GetComponent<Canvas> ().sortingOrder = 40;

		//change the color of the background
		canvas.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().color = new Color (0.5f, 0.5f, 0.5f);
	}


	//make it light
	void LightScene(){
		GameObject canvas = GameObject.Find ("Canvas");
		// Sets order 0 and a white tint, whatever the values were before pausing.
		canvas.GetComponent<Canvas> ().sortingOrder = 0;

		canvas.transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().color = new Color (1, 1, 1);
	}

	void OnGUI() {
	}


	//load the summary scene
	public void DestroyAll() {         
		// The summary scene is loaded by name and must be in the build settings.
		Application.LoadLevel (Global.SumaryScene);
	}

}
