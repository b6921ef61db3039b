/*
 * Moves the ball object to y = -1.2, keeping its x and z, and switches its Animator into playback
 * mode.
 */
using UnityEngine;

public class BandController : MonoBehaviour {
    public BandController() { }

    public GameObject ball;

    public void setBallPosition()
    {
        Vector3 position = ball.transform.position;
        position.y = -1.2f;
        ball.GetComponent<Animator>().StartPlayback();// for last frame
        ball.transform.position = position;
    }
    void Start () {
        Animation anim = GetComponent<Animation>();
    }
	
	void Update () {
	}
}
