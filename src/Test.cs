/*
 * Relaunches the body every two seconds from a fixed start point with velocity (3, 30), with vsync
 * enabled.
 */
using UnityEngine;

public class test : MonoBehaviour {

	Vector3 position;
	float time;

	void Awake()
	{
		QualitySettings.vSyncCount = 1;
	}

	// Use this for initialization
	void Start () {
		Invoke("SetVelocity", 0);
	}

    void SetVelocity()
    {
		GetComponent<Rigidbody2D>().velocity = new Vector2(3, 30);
    }

	/// <summary>
	/// Reset is also Unity's editor message, so this runs too when the component is reset in the
	/// Inspector.
	/// </summary>
	void Reset()
	{
		position.Set(-1.23f, -2.91f, 0);
		transform.position = position;
		GetComponent<Rigidbody2D>().velocity = new Vector2(3, 30);
	}
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if (time >= 2)
		{
			time = 0;
			Reset();
		}
	}
}
