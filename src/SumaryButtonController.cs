/*
 * A sprite button that shows a pressed sprite while held. On a completed click, it dispatches by
 * label to scene loading, game-state changes, ad display, sharing or rating. Targets are found by
 * GameObject name on every click, so the labels that use them need "GameStateController" and "Ads"
 * objects in the scene.
 */
using UnityEngine;
using AssemblyCSharp;

public class SumaryButtonController : MonoBehaviour
{
	public enum ButtonLabel
	{
		Play,
		Replay,
		Share,
		Rate,
		Pause,
		Resume,
		ReplaySum,
		Home,
	}

	public Sprite button_down;

	private Sprite button_up;
	private SpriteRenderer button_renderer;
	public ButtonLabel label;

	/// <summary>
	/// Child 0's renderer draws the button. Its starting sprite is kept as the released look.
	/// </summary>
	void Awake()
	{
		button_renderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
		button_up = button_renderer.sprite;
	}

	void OnMouseDown()
	{
		button_renderer.sprite = button_down;
	}

	void OnMouseUp()
	{
		button_renderer.sprite = button_up;
	}

	/// <summary>
	/// Unity calls this only when the press began and ended on this collider. The up sprite is
	/// restored first.
	/// </summary>
	void OnMouseUpAsButton()
	{
		button_renderer.sprite = button_up;

		if (label == ButtonLabel.Play)
		{
			// Loading is deferred by 0.5 s through Invoke, which finds the method by the name
			// "LoadLevel". ReplaySum uses the same delay after showing an interstitial.
			Invoke("LoadLevel", 0.5f);
		}
		else if (label == ButtonLabel.Home)
		{
			GameObject.Find("GameStateController").GetComponent<GameStateController>().Home();
		}
		else if (label == ButtonLabel.ReplaySum)
		{
			GameObject.Find("Ads").GetComponent<AdsController>().ShowInterstitial2();
			Invoke("LoadLevel", 0.5f);
			
		}
		else if (label == ButtonLabel.Pause)
		{
			GameObject.Find("GameStateController").GetComponent<GameStateController>().Pause();
			// Pause shows the banner and Resume hides it, so the two stay paired.
			GameObject.Find("Ads").GetComponent<AdsController>().ShowBannerView();
		}
		else if (label == ButtonLabel.Resume)
		{
			GameObject.Find("GameStateController").GetComponent<GameStateController>().Resume();
			GameObject.Find("Ads").GetComponent<AdsController>().HideBannerView();
		}
		else if (label == ButtonLabel.Replay)
		{
			GameObject.Find("GameStateController").GetComponent<GameStateController>().Replay();
		}
		
		else if (label == ButtonLabel.Share)
		{
			Global.ShareApp();
		}
		else if (label == ButtonLabel.Rate)
		{
			Global.RateApp();
		}
	}

	public void LoadLevel()
	{
		Application.LoadLevel(Global.MainScene);
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
