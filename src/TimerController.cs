/*
 * Counts TotalSecond seconds down as mm:ss on this object's TextObject. It keeps the parent near
 * the top-left corner given by BirdController's bounds. Update redraws only when the whole-second
 * count changes. Once elapsed time passes the total, it calls GameStateController.GameOver once
 * and then stops.
 */
using UnityEngine;

public class TimerController : MonoBehaviour
{
	public int TotalSecond = 120;

	int sec, min;
	TextObject text_object;
	int elapseTime;
	int startTime;
	bool timeOut;
	bool disable;
	int lastRestSecond = -1;
	int lastElapseTime = -1;
	string time_string; 

	Vector3 scale;
	Vector3 position;


	void Awake()
	{
		text_object = GetComponent<TextObject>();
	}
	// Use this for initialization
	void Start ()
	{
		// For example, 120 splits into min 2 and sec 0, which shows as "02:00".
		min = TotalSecond / 60;
		sec = TotalSecond % 60;
		SetTime(min, sec);
		
		transform.parent.position = new Vector3(BirdController.min_x + 2, BirdController.max_y - 1, 0);
		
		startTime = (int)Time.time;
		timeOut = false;
	}

	public void SetTime(int m, int s)
	{
		// {0:00} pads each value to two digits, so 2 and 5 give "02:05".
		time_string = string.Format("{0:00}:{1:00}", m, s);
		text_object.SetText(time_string);

		// reset timer to left corner of screen
		position = transform.parent.position;
		// The anchor moves right by the text width because TextObject lays glyphs leftward from
		// it. It moves down by the text height, with a 0.3 margin on each axis.
		position.x = BirdController.min_x + text_object.GetWidth() + 0.3f;
		position.y = BirdController.max_y - text_object.GetHeight() - 0.3f;
		transform.parent.position = position;
	}

	public void ClearTimer()
	{
		text_object.ClearText();
	}

	void TimeOut()
	{
		Debug.Log("Time out");
		timeOut = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (disable)
			return;

		if (timeOut)
		{
			disable = true;
			GameObject.Find("GameStateController").GetComponent<GameStateController>().GameOver();
			return;
		}

		// Truncating Time.time to whole seconds makes the count change once per second.
		elapseTime = (int)Time.time - startTime;

		// update time only when value change
		if (elapseTime != lastElapseTime)
		{
			// The strict comparison keeps "00:00" on screen for one second. With 120, timeout is
			// flagged at elapsed 121, and GameOver runs on the next frame.
			if (TotalSecond < elapseTime)
				TimeOut();
			else
			{
				min = (TotalSecond - elapseTime) / 60;
				sec = (TotalSecond - elapseTime) % 60;
				SetTime(min, sec);
				lastElapseTime = elapseTime;
			}
		}
	}
}
