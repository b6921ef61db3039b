/*
 * Gives the pad's Rigidbody2D a vertical velocity of 1.5 in the direction set by up, but only when
 * at least one second has passed since the component was last enabled and the pad is moving at 0.5
 * or less.
 */
using UnityEngine;

public class BallAnimator : MonoBehaviour {
    public BallAnimator() { }

    public GameObject pad;
    private Rigidbody2D pad_body;
    private Vector2 pad_velocity;
    float startTime;
    bool physic = true;

    void Awake()
    {
        pad_body = pad.GetComponent<Rigidbody2D>();
    }
    public void switchBandIdleState(int up)
    {
        if (Time.time - startTime >= 1)
        {
            if (pad_body.velocity.magnitude <= 0.5)
            {
                pad_velocity.y = up * 1.5f;
                pad_body.velocity = pad_velocity;
            }
           
        }
    }
    void OnEnable()
    {
        physic = true;
        startTime = Time.time;
    }
    void Start()
    {
        Debug.Log("ball ani start");
    }

    void Update()
    {
    }
}
