/*
 * Hooks for the sling-shot animation. Awake sets the static isAnimation flag, and the End* methods
 * clear it. EndAnimationUp also shows the idle ball, and SetDown drives the Animator's "down"
 * bool.
 */
using UnityEngine;

public class SlingShotController : MonoBehaviour 
{
	public GameObject ball_idle;

	public static bool isAnimation;
	
	void Awake()
	{
		isAnimation = true;
	}

	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update () { }

	public void SetFreeBand()
	{
		// Hands the fourth child's third child over to physics by making its body non-kinematic.
		// This depends on the order of children in the hierarchy.
		transform.GetChild(3).transform.GetChild(2).GetComponent<Rigidbody2D>().isKinematic = false;
	}

	public void EnableBallIdle()
	{
		ball_idle.SetActive(true);
	}

	public void DisableBallIdle()
	{
		ball_idle.SetActive(false);
	}

	public void EndAnimationUp()
	{
		isAnimation = false;
		EnableBallIdle();
	}

	public void EndAnimationDown()
	{
		isAnimation = false;
	}

	public void SetDown()
	{
		GetComponent<Animator>().SetBool("down", true);
	}

}
