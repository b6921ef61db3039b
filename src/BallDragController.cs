/*
 * Drives the launched ball from drag to reset. Enabling the object puts it in pulling, where
 * Update makes it follow the mouse and attaches or detaches the band by height. On release,
 * OnMouseUp either launches the ball away from the two pivots or sets back, which Update eases
 * toward idle_position. While flying, Update scales the blur child, and leaving the screen counts
 * as a miss. ResetState hands control back to the idle ball with a reload flag and deactivates
 * this object.
 */
using UnityEngine;
using AssemblyCSharp;

public class BallDragController : MonoBehaviour{
    public BallDragController(){}


    public GameObject band_drag;
    public GameObject LeftPivot;
    public GameObject RightPivot;
    public GameObject ball_idle;
    public Vector2 idle_position;

    public float force;
    public AudioClip whoosh_audio;
    public GameObject gameStateController;


    private BandDraggingController band_controller;
    private Vector3 mouse;
    private Vector3 left_pivot;
    private Vector3 right_pivot;
    private Vector3 middle;
    private Vector3 start_position;
    private Vector3 position;
    private Vector3 scale;
    private Vector2 edge_target;
    private GameObject debug;
    private AudioSource audioSource;

    [HideInInspector]
    public Vector3 force_direction;
    Global.BallState state;
    Color transparent = new Color(1f,1f,1f,0f);
    public Global.BallState GetState()
    {
        return state;
    }
    void Awake()
    {
        band_controller = band_drag.GetComponent<BandDraggingController>();
        left_pivot = LeftPivot.transform.position;
        right_pivot = RightPivot.transform.position;
        // Midpoint of the pivots, taken once here; the pull check in OnMouseUp measures from it.
        middle = (left_pivot + right_pivot) / 2;
        debug = GameObject.Find("Debug");
        AudioSource[] sources = gameStateController.GetComponents<AudioSource>();
        // The whoosh uses the second AudioSource on the game state controller, so that object
        // needs at least two.
        audioSource = sources[1];
    }
    void OnEnable()
    {
        // The idle ball activates this object on its own click, so entering pulling here carries
        // that press on into dragging.
        OnMouseDown();
    }

    void Start () {
        Debug.Log("ball drag start");
	}

    float GetAngle(Vector2 v) // 获取与正右方向的角度。
    {
        // Vector2.Angle is unsigned, so the result lies between -90 and 90: straight up (0,1)
        // gives 0, and (1,1) gives 45 - 90 = -45.
        return Vector2.Angle(Vector2.right,v) -90;
    }
    void ShowBlur() // 增加模糊对象
    {
        GetComponent<SpriteRenderer>().color = transparent;
        transform.GetChild(0).gameObject.SetActive(true);
    }

    void HideBlur()
    {
        GetComponent<SpriteRenderer>().color = Color.white;
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void SetSize()
    {
        // At launch the current point equals start_position, so the ratio is 1. After that it
        // compares how far the ball's 7-unit projection is from 1.5 times the edge target with
        // that same distance at launch.
        scale.x = Vector3.Distance(edge_target * 1.5f, transform.position.normalized * 7) / Vector3.Distance(edge_target * 1.5f, start_position);
        scale.y = scale.x;
        transform.GetChild(0).localScale = scale;
    }


    void OnMouseUp()
    {
        if (Global.gameState != Global.GameState.running)
        {
            return;
        }
        // Releasing with the band detached, or with less than one unit of vertical distance from
        // the pivots' midpoint, cancels the shot and lets Update glide the ball back.
        if (!band_controller.attached || GetPullDistanceY() < 1.0f)
        {
            state = Global.BallState.back;
        }
        else
        {
            position = transform.position;
            position.z = 0;
            transform.position = position;
            mouse = transform.position;
            band_controller.Detach();

            // Sum of the vectors from each pivot to the ball, reversed: pivots at (-1,0) and (1,0)
            // with the ball at (0,-2) give (1,-2) + (-1,-2) = (0,-4), so the ball flies along
            // (0,1).
            force_direction = (mouse - left_pivot + (mouse - right_pivot)).normalized * -1;
            ShowBlur();// 增加模糊对象
            GetComponent<Rigidbody2D>().velocity = force_direction * force;
            GetComponent<CircleCollider2D>().enabled = true;

            transform.rotation = Quaternion.Euler(0, 0, GetAngle(force_direction));

            Debug.Log("Drag ended!");

            state = Global.BallState.flying;
            start_position = transform.position.normalized * 7;
            edge_target = GetEdgeTarget(start_position, force_direction);
            debug.transform.position = edge_target;
            audioSource.Play();
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        audioSource.Stop();
    }

    void OnMouseDown()
    {
        if (Global.gameState != Global.GameState.running)
        {
            return;
        }
        state = Global.BallState.pulling;

    }
    void OnBecameInvisible()
    {
        if (state == Global.BallState.flying)
        {
            // A flying ball that leaves view is a miss: the streak is cleared now, and the reset
            // to idle follows 0.2 seconds later.
            Invoke("ResetState",0.2f);
            OnMiss();
        }
    }
    void OnMiss()// 得分清零
    {
        bool active = Global.ResetAddScore();
        if (active)
        {
            // StartLaugh itself ignores birds that are already falling, so only flying birds
            // laugh.
            GameObject[] birds = GameObject.FindGameObjectsWithTag("Bird");
            foreach (GameObject bird in birds)
            {
                BirdController bc = bird.GetComponent<BirdController>();
                if (bc != null)
                {
                    bc.StartLaugh();
                }
            }

        }        
    }


    /// <summary>
    /// Stops drag-following and frees the band, leaving the ball active where it is; an inactive
    /// ball is left alone.
    /// </summary>
    public void ForceDrop()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        state = Global.BallState.idle;
        band_controller.Detach();
    }
    public void ResetState(bool reload)
    {
        // reload must reach the idle ball before it is enabled below, because its OnEnable copies
        // the flag into its Animator.
        ball_idle.GetComponent<BallIdleController>().SetReload(reload);
        transform.position = Vector3.zero;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        // The collider is on only while flying, so a resting or dragged ball does not hit birds.
        GetComponent<CircleCollider2D>().enabled = false;
        HideBlur();
        transform.rotation = Quaternion.Euler(0, 0, 0);
        state = Global.BallState.idle;

        gameObject.SetActive(false);
        ball_idle.SetActive(true);

        Debug.Log("reset ball state");
    }
    public void ResetState()
    {
        ResetState(true);
    }

    Vector2 GetEdgeTarget(Vector2 position, Vector2 direction)
    {
        // Intersects the ray with the top edge first, then with a side edge. With orthographicSize
        // 5 and aspect 1.6 (edge_x 8), starting from (0,-7) along (0.6,0.8): delta = 12/0.8 = 15
        // and x = 9 lies outside, so the side edge gives x = 8, delta = 13.33 and y = 3.67.
        float edge_x = Camera.main.orthographicSize * Camera.main.aspect;
        float edge_y = Camera.main.orthographicSize;
        float delta = (edge_y - position.y) / direction.y;
        float x = position.x + delta * direction.x;

        if (x <= edge_x && x >= -edge_x) // y碰到上边框
        {
            return new Vector2(x, edge_y);
        }
        // x碰到左（右）边框
        x = (direction.x < 0 ? -1 : 1) * Camera.main.orthographicSize * Camera.main.aspect;
        delta = (x - position.x) / direction.x;
        float y = position.y + delta * direction.y;
        return new Vector2(x, y);
    }

    float GetDistanceToEdge(Vector2 position, Vector2 direction)
    {

        float edge_y = Camera.main.orthographicSize;
        float delta = (edge_y - position.y) / direction.y;
        float x = position.x + delta * direction.x;
        return Vector2.Distance(position, new Vector2(x, edge_y));
    }
    float GetDistance() // 小鸟当前位置到对于出发点的距离。
    {
        return Vector2.Distance(transform.position, start_position);
    }

    float GetPullDistance()
    {
        return Vector2.Distance(transform.position, middle);
    }
    float GetPullDistanceY()
    {
        return Mathf.Abs(transform.position.y - middle.y);
    }

    void Update () { // 球被拖出来的时候，外观变化，并且让弹力带跟着动
        if (Global.gameState != Global.GameState.running)
        {
            return;
        }
        if (state == Global.BallState.pulling)
        {
            // Release is polled here and passed to OnMouseUp; the extra Detach does nothing when
            // the band is already detached, because Detach returns early.
            if (Input.GetMouseButtonUp(0))
            {
                OnMouseUp();
                band_controller.Detach();
            }
            else
            {
                mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mouse.z = transform.position.z;
                transform.position = mouse;
                // The band holds the ball only while it is less than Global.ball_distance above
                // the pivot line. Attach and Detach both ignore repeat calls, so calling them
                // every frame acts only on a change.
                if (transform.position.y - Global.ball_distance >= left_pivot.y)
                {
                    band_controller.Detach();
                }
                else
                {
                    band_controller.Attach();
                }
            }
                
        }
        else if (state == Global.BallState.flying)
        {
            SetSize();
        }
        else if (state == Global.BallState.back)
        {
            position = transform.position;
            // Each frame closes a deltaTime × 8 share of the gap, about 13% at 60 fps; once within
            // 0.05, the ball resets with reload false.
            position = Vector3.Lerp(position, idle_position, Time.deltaTime * 8);
            transform.position = position;
            if (((Vector2)transform.position - idle_position).magnitude <= 0.05)
            {
                ResetState(false);
            }
        }
        
	}
}
