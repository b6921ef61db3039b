/*
 * Keeps the sling band and pad in step with the dragged ball. While attached, Update moves the pad
 * to the mouse, lowered by Global.ball_distance. Every frame it then picks the pad sprite from the
 * pad's height relative to the pivots and redraws both half bands to the pad. Attach and Detach
 * toggle the attached flag that BallDragController reads, along with the kinematic mode of the
 * child body and the drag sound, and each ignores repeat calls.
 */
using UnityEngine;
using AssemblyCSharp;

public class BandDraggingController : MonoBehaviour { // 该对象的transform.position永不修改
    public BandDraggingController() { }


    public GameObject na_top;
    public GameObject left_band;
    public GameObject right_band;
    public GameObject pad;
    public GameObject ball;
    public GameObject LeftPivot;
    public GameObject RightPivot;

    public AudioClip drag_audio;

    private PadTransform pad_transform;

    public static float ow = 0.24f; // 防止矩阵为零

    public Sprite pad1; // 无垫块的图片
    public Sprite pad2; // 垫块向上的图片
    private Sprite pad0; // 垫块向下的图片

    private int number_of_pad_transform;
    private float pad_delta;
    SpriteRenderer padRenderer;
    Vector3 scale, position, rotate;
    float length = 1.0f; // 缩放比例

    HalfBandController left_controller;
    HalfBandController right_controller;
    Vector3 mouse;
    Vector3 left_pivot, right_pivot;
    BallDragController ball_controller;
    AudioSource audioSource;

    [HideInInspector]
    public bool attached = false;


    void Awake()
    {
        // 垫块
        pad_transform = pad.GetComponent<PadTransform>();
        number_of_pad_transform = pad_transform.textures.Length;
        // Height covered by each pad sprite: with 5 textures, each step is 2.6 / 5 = 0.52 units.
        pad_delta = 2.6f / number_of_pad_transform;

        Vector3 v = na_top.transform.position;
        padRenderer = pad.GetComponent<SpriteRenderer>();
        pad0 = padRenderer.sprite;


        
        left_pivot.y = LeftPivot.transform.position.y;
        // Both pivots share the left pivot's height, so the band ends sit level.
        right_pivot.y = left_pivot.y;
        left_pivot.x = LeftPivot.transform.position.x;
        right_pivot.x = RightPivot.transform.position.x;

        left_controller = left_band.GetComponent<HalfBandController>();
        right_controller = right_band.GetComponent<HalfBandController>();
        ball_controller = ball.GetComponent<BallDragController>();
        scale = pad.transform.localScale;

        audioSource = GetComponent<AudioSource>();
    }

    public void Attach() // 把球吸过来
    {
        // Repeat calls return here, so the drag sound restarts only when the band newly takes the
        // ball; the first Rigidbody2D on this object or its children then turns kinematic until
        // Detach.
        if (attached)
        {
            return;
        }
        attached = true;
        // 设置为静态
        transform.GetComponentInChildren<Rigidbody2D>().isKinematic = true;

        // 音效
        audioSource.Play();

    }
    public void Detach() // 松开
    {
        if (!attached)
        {
            return;
        }
        attached = false;
        // 设置为动态
        transform.GetComponentInChildren<Rigidbody2D>().isKinematic = false;

        audioSource.Stop();
    }

    public Vector3 GetLeftPivot()
    {
        return left_pivot;
    }
    public Vector3 GetRightPivot()
    {
        return right_pivot;
    }

    void Update () {
        left_pivot.y = LeftPivot.transform.position.y;
        right_pivot.y = left_pivot.y;
        left_pivot.x = LeftPivot.transform.position.x;
        right_pivot.x = RightPivot.transform.position.x;

        if (attached)
        {
            mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mouse.y -= Global.ball_distance;
            DrawPad(mouse);
        }
        // Sprite choice and band drawing run even when detached, so the band follows the pad as
        // physics moves it.
        SetPad(pad.transform.position);
        DrawBand(pad.transform.position);
	}

    private void DrawBand(Vector3 mouse)
    {
        left_controller.drawBand(left_pivot.x, left_pivot.y, mouse.x - 0.4f, mouse.y);
        right_controller.drawBand(right_pivot.x, right_pivot.y, mouse.x + 0.4f, mouse.y);
    }
    float distance;
    int pad_index = 0;
    void SetPad(Vector2 mouse)
    {
        distance = pad.transform.position.y - left_pivot.y;

        // Negative when the pad is below the pivots: with pad_delta 0.52, a drop of 1.1 gives
        // -2.12, which rounds to -2, and PadTransform uses the sign to flip the sprite.
        pad_index = Mathf.RoundToInt(distance / pad_delta);

        pad_transform.SetPad(pad_index);
      
    }
    void DrawPad(Vector3 mouse)
    {
        // Only x and y follow the mouse; the pad keeps its own depth.
        mouse.z = pad.transform.position.z;
        pad.transform.position = mouse;
    }
}
