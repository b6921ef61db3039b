/*
 * Idle ball resting in the sling: a click during a running game moves the drag ball here and swaps
 * which of the two objects is active. Each enable passes the inverse of reload, as set by
 * BallDragController.ResetState, to the child Animator's noReload flag.
 */
using UnityEngine;
using AssemblyCSharp;

public class BallIdleController : MonoBehaviour{
    public BallIdleController() { }
    private Vector3 position;
    public GameObject ball_drag;

    bool reload = true; // 当球返回感知区域时设置为不能立即重载

    void Start () {
        Debug.Log("ball idle start");
	}

    void OnEnable()
    {
        transform.GetChild(0).GetComponent<Animator>().SetBool("noReload",!reload);
    }

    void OnMouseDown()
    {
        if (Global.gameState != Global.GameState.running)
        {
            return;
        }
        ball_drag.transform.position = transform.position;
        gameObject.SetActive(false);
        ball_drag.SetActive(true);
    }

    public void SetReload(bool reload)
    {
        this.reload = reload;
    }
    void Update () {
	}
}
