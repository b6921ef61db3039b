using UnityEngine;

public class BandController : MonoBehaviour {
    public BandController() { }

    public GameObject ball;

    public void setBallPosition()
    {
        Vector3 t = ball.transform.position;
        // The fixed y is -1.2. StartPlayback is used to hold the last frame.
        t.y = -1.2f;
        ball.GetComponent<Animator>().StartPlayback();// for last frame
        ball.transform.position = t;
    }
    void Start () {
        Animation anim = GetComponent<Animation>();
    }
	
	void Update () {
	}
}
