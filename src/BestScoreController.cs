using UnityEngine;
using AssemblyCSharp;

public class BestScoreController : MonoBehaviour {

	private const string PrefsKey = "BestScore";

	public GameObject ColorfulBackground;

	public AudioClip winAudio;

	int bestScore;
	int score;

	TextObject text_object;
	string score_string;

	Vector3 scale;// none UI onbect scale
	Vector3 position;//!!!!!careful, position is defined by the left-X of the background object
	Rigidbody2D score_title_body;


	void Awake ()
	{
		scale = transform.localScale;
		text_object = GetComponent <TextObject>();

		// The stored best is read only while the in-memory value is 0, so it normally loads once
		// per run.
		if (Global.bestScore == 0) {
			Global.bestScore = PlayerPrefs.GetInt (PrefsKey, 0);
		} 

	}

	void PlayWinAudio() {		
		GameObject.Find ("Main Camera").GetComponent<AudioSource>().PlayOneShot (winAudio);
	}

	void Start () 
	{
		bestScore = Global.bestScore;
		score = Global.score;

		// Only a strictly higher score counts; a tie keeps the old best and skips the effects.
		if(score > bestScore) 
		{
			bestScore = score;
			Global.bestScore = score;
			Debug.Log ("Best score");

			// Saved at once so the record survives the app being closed.
			PlayerPrefs.SetInt (PrefsKey, bestScore);
			PlayerPrefs.Save ();

			ColorfulBackground.SetActive (true);

			PlayWinAudio ();

		}

		text_object.ClearText ();
		score_string = bestScore.ToString ();
		text_object.SetText (score_string);

		position = transform.position;
		// E.g. a text width of 2 moves x by 1, so the text's left edge stays where the object was
		// placed.
		position.x += text_object.GetWidth () / 2;// !!!!careful, the position of a none UI object is defined by the center point of the object
		transform.position = position;
	}

	public void SetScore(int score) {
		score_string = score.ToString ();
		text_object.SetText(score_string);
	}



	public void ClearScore() {
		text_object.ClearText ();
	}





	void Update () {
	
	}


}
