using UnityEngine;

public class FeatherController : MonoBehaviour {

	//move speed
	public float speed;

	//the falling speed
	public float gravity_scale;

	//control the alpha value of the sprite
	SpriteRenderer renderer;
	Color color;

	//movement vector
	Vector3 position;

	/// <summary>
	/// Start gives the x scale a random sign, so about half the feathers are mirrored.
	/// </summary>
	public float scale = 0.7557967f;


	// Use this for initialization
	void Start () {
		//set the animation speed
		GetComponentInChildren<Animator> ().speed = speed;

		//set the size
		transform.localScale = new Vector3 (scale * ((Random.value > 0.5f)?-1:1), scale, 1);

		//get the reference of child object
		renderer = transform.GetChild (0).GetComponent<SpriteRenderer> ();

	}

	/// <summary>
	/// Changes only the animation playback rate, not the fall speed set by gravity_scale.
	/// </summary>
	public void SetSpeed(float speed){
		GetComponentInChildren<Animator> ().speed = speed;
	}
	
	// Update is called once per frame
	void Update () {

		//first, the feather falls down
		position.Set (0, -gravity_scale * Time.deltaTime, 0);
		transform.Translate (position);

		//second, decrease the alpha value. 
		//the bigger the number is, the more quickly the sprite disappear
		color = renderer.color;
		// Alpha drops by a third per second, so a feather starting fully opaque is gone after 3 s.
		color.a -= Time.deltaTime / 3f;
		renderer.color = color;

		//destroy this feather when its alpha is nearly zero
		if (color.a <= 0) {
			Destroy (gameObject);
		}


	}
}
