/*
 * Stretches a band sprite between two points by moving, rotating and scaling its transform.
 */
using UnityEngine;

public class HalfBandController : MonoBehaviour {

	private Vector3 scale;
	private Vector3 position;
	private Vector3 rotate;

	private float ow = BandDraggingController.ow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void drawBand(float x1, float y1, float x2, float y2)
	{
		position = transform.position;
		position.x = (x2 + x1) / 2;
		position.y = (y2 + y1) / 2;
		
		scale = transform.localScale;
		// The segment length is divided by ow; for example, points 3 apart with ow 1.5 give an x
		// scale of 2.
		scale.x = Mathf.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 -y1)) / ow;
		
		rotate = transform.rotation.eulerAngles;
		// Atan of the slope stays within -90..90 degrees. Swapping the endpoints draws the same
		// segment. When x1 equals x2, the slope is infinite and the angle becomes ±90.
		rotate.z = (Mathf.Rad2Deg * Mathf.Atan((y2 - y1) / (x2 - x1)));
		
		transform.position = position;
		transform.rotation = Quaternion.Euler(rotate);
		transform.localScale = scale;
	}
}
