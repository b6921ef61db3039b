using UnityEngine;

public class FPSMonitor : MonoBehaviour {

	public float updateInterval;
	private float accum;// FPS accumulated over the interval
	private int frames;// Frames drawn over the interval
	private float timeleft;//Left time for current interval

	string FPSText;

	Rect rect = new Rect (Screen.width - 200, 0, 200, 20);
	GUIStyle style = new GUIStyle ();

	// Use this for initialization
	void Start () 
	{
		// An interval of 0 or less refreshes the text every frame.
		timeleft = updateInterval;
		style.normal.textColor = Color.green;
		style.fontSize = 20;
	}

	//Display the FPS information on the monitor
	void OnGUI () {		
		GUI.Label (rect, FPSText, style);
	}


	void Update () 
	{
		timeleft -= Time.deltaTime;
		// Sums per-frame FPS weighted by timeScale, e.g. 0.02 s frames add 50 each; while paused
		// the frame time is 0 and the sum stays 0.
		if (Time.deltaTime > 0)
			accum += Time.timeScale / Time.deltaTime;
		++frames;

		if(timeleft <= 0.0)
		{
			float fps = accum / frames;
			
			string format = string.Format("{0:F2} FPS", fps);
			// The second number is the last frame alone, e.g. 0.025 s shows 40.
			FPSText = format + " " + (int)(1f / Time.deltaTime);
			
			// Below 20 is red, 20 up to 50 is yellow, 50 and above is green.
			if (fps < 20)
			{
				style.normal.textColor = Color.red;
			}
			else if (fps < 50)
			{
				style.normal.textColor = Color.yellow;
			}
			else
			{
				style.normal.textColor = Color.green;
			}
				
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
