/*
 * Runs one bird, which either flies sideways or falls after a hit. A flying bird moves by speed
 * along x, turns round beyond the screen edges and has its physics motion cancelled in
 * FixedUpdate. A collision with the object named Ball2 switches it to falling. The ball is reset,
 * score and streak are updated, and feathers and a score popup are spawned. Update then moves the
 * bird along its own trajectory with gravity, friction and the k scales until it is destroyed.
 */
using UnityEngine;
using AssemblyCSharp;

public class BirdController : MonoBehaviour {

    public Global.BirdType type = Global.BirdType.normal;
    public float speed = 2;
    public float size = 1;
    public GameObject feather;
    public float angulaVelocity;
    float angulaVelocity_min;
    float destionalRotation;
    public GameObject scoreUp;
    public Sprite normal;
    public Sprite laugh;
    public AudioClip beat_audio;
    public AudioClip scream_audio;
    public AudioClip chuckle_audio;

    AudioSource audioSource;
    Rigidbody2D bird_body;
    GameObject bird_bob;
    GameObject bird_body_go;


    Vector2 force_direction;
    Vector2 velocity;
    Vector3 position;
    Vector3 scale;

    Vector3 last_position;

    ScoreController score_controller;

    /// <summary>
    /// Shared by every bird and by the pause and score UI placement; each bird's Awake recomputes
    /// them from the main camera.
    /// </summary>
    public static float max_x;
    public static float min_x;
    public static float max_y;

    Global.BirdState state = Global.BirdState.flying;


    float delta_x, delta_y;


    public float gravity = -18;
    public float friction = -2;
    public float force = 5;
    /// <summary>
    /// Separate x and y multipliers, used both for the kick on impact and for every falling step.
    /// </summary>
    public Vector2 k = new Vector2(1.7f,2.8f);

    public BirdController() { }

    void Awake()
    {
        bird_bob = transform.GetChild(0).gameObject;
        bird_body = GetComponent<Rigidbody2D>();
        bird_body_go = bird_bob.transform.GetChild(0).gameObject;

        SetViewBounds();
        score_controller = GameObject.Find("ScorePanel").transform.GetChild(0).GetComponent<ScoreController>();
        audioSource = GameObject.Find("GameStateController").GetComponent<AudioSource>();
    }
    /// <summary>The static view bounds, from the main camera.</summary>
    public static void SetViewBounds()
    {
        // An orthographicSize of 5 at aspect 1.6 gives max_x 8, min_x -8 and max_y 5.
        max_x = Camera.main.aspect * Camera.main.orthographicSize;
        min_x = -max_x;
        max_y = Camera.main.orthographicSize;
    }

    public void StartLaugh()
    {
        // Only flying birds laugh. StopLaugh checks the same state, so a bird hit during its
        // one-second laugh keeps its falling pose.
        if (state != Global.BirdState.flying)
        {
            return;
        }
        bird_bob.GetComponent<Animator>().speed = 1.5f;
        bird_bob.transform.GetChild(0).gameObject.SetActive(false); // 关闭扇动翅膀时候的对象
        bird_bob.transform.GetChild(1).gameObject.SetActive(true); // 添加笑的对象
        Invoke("StopLaugh", 1);
        audioSource.PlayOneShot(chuckle_audio, 0.4f);
    }
    public void StopLaugh()
    {
        if (state != Global.BirdState.flying)
        {
            return;
        }
        bird_bob.GetComponent<Animator>().speed = 1.0f;
        bird_bob.transform.GetChild(0).gameObject.SetActive(true); // 添加扇动翅膀时候的对象
        bird_bob.transform.GetChild(1).gameObject.SetActive(false); // 关闭笑的对象
    }
    void Start () {
        if(type == Global.BirdType.normal || type == Global.BirdType.fixedAngle)
        {
            // Normal and fixedAngle birds are kinematic with a fixed angle, so contacts cannot
            // push or spin them; Update moves them instead.
            bird_body.isKinematic = true;
            bird_body.fixedAngle = true;
        }

        // Faces the sprite along speed: speed -2 with scale.x 1 gives a negative product, so
        // scale.x becomes -1 before size scales all axes.
        if(speed * transform.localScale.x < 0)
        {
            scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
        }
        transform.localScale *= size;

	}

    Vector2 GetForce(GameObject ball)
    {
        return ball.GetComponent<BallDragController>().force_direction;
    }
    /// <summary>
    /// Tilts the bird on impact and returns the angle a fixedAngle bird settles to. For example,
    /// contact to the right of a bird with positive scale.x tilts it to 120 and returns 360.
    /// </summary>
    float RotateBird(Vector2 contactPoint)
    {
        int target_degree;
        int final_degree;
        if (contactPoint.x > transform.position.x)
        {
            if (transform.localScale.x < 0)
            {
                target_degree = -60;
                final_degree = 0;
            }
            else
            {
                target_degree = 120;
                final_degree = 360;
            }
        }
        else
        {
            if (transform.localScale.x < 0)
            {
                target_degree = -120;
                final_degree = -360;
            }
            else
            {
                target_degree = 60;
                final_degree = 0;
            }
        }
        transform.rotation = Quaternion.Euler(0, 0, target_degree);
        return final_degree;
    }
    void OnCollisionEnter2D(Collision2D coll) {
        Debug.Log("bird collision " + coll.gameObject.name);

        if (coll.gameObject.name.Equals("Ball2"))
        {
            // force_direction is the ball's launch direction, and the ball is returned to idle at
            // once.
            force_direction = GetForce(coll.gameObject);
            coll.gameObject.GetComponent<BallDragController>().ResetState();
            bird_bob.transform.GetChild(0).gameObject.SetActive(false);
            bird_bob.transform.GetChild(1).gameObject.SetActive(false);
            bird_bob.transform.GetChild(2).gameObject.SetActive(false);
            bird_bob.GetComponent<Animator>().SetBool("falling",true);
            state = Global.BirdState.falling;

            last_position = transform.position;
            velocity = force_direction * force;
            Debug.Log("v0 = " + velocity);
            CreateFeathers(Random.Range(2, 4));// 2~3个
            Vector3 contactPoint = coll.contacts[0].point;
            Debug.DrawLine(contactPoint, transform.position, Color.green, 3);
            if (type == Global.BirdType.normal)
            {
                RotateBird(contactPoint);

                if (contactPoint.x < transform.position.x)
                {
                    // A hit from the left reverses the spin by changing the field itself;
                    // angulaVelocity_min is then set to half of the new value.
                    angulaVelocity = -angulaVelocity;
                }
            }
            else if(type == Global.BirdType.fixedAngle)
            {
                destionalRotation = RotateBird(contactPoint);

                if (contactPoint.x < transform.position.x)
                {
                    angulaVelocity = -angulaVelocity;
                }
            }


            position = transform.position;
            // Immediate kick of force_direction / 6, scaled by k: a straight-up hit moves the bird
            // 2.8 / 6 ≈ 0.47 units higher.
            position.x += (force_direction.x / 6) * k.x;
            position.y += (force_direction.y / 6) * k.y;
            transform.position = position; // 增加初速度
            angulaVelocity_min = angulaVelocity / 2;
            // Written on the prefab's child, so the instance created below copies it; it shows the
            // truncated streak from before ProcessScore raises it.
            scoreUp.transform.GetChild(0).GetChild(0).GetComponent<ScoreUpDisplayController>().score = (int)Global.addScore; // 分数变化量显示
            ProcessScore();
            score_controller.SetScore(Global.score); // 分数显示

            position = contactPoint;
            position.y += 3;
            // The popup sits 3 units above the contact point, but no higher than 1.4 below the top
            // edge.
            if(position.y > max_y - 1.4f)
            {
                position.y = max_y - 1.4f;
            }
            Instantiate(scoreUp, position, Quaternion.identity);

            // 音效
            audioSource.PlayOneShot(beat_audio, 0.5f);
            audioSource.PlayOneShot(scream_audio, 1.2f);


        }
    }
    void ProcessScore()
    {

        // Adds the streak value truncated to an int, then raises the streak by a third per hit
        // until it reaches 7 or more.
        Global.score += (int)Global.addScore;
        if (Global.addScore < 7.0f)
        {
            Global.addScore += 1f / 3;
        }
    }


    /// <summary>
    /// Values and position are set on the feather prefab itself, and the clone made by Instantiate
    /// copies them.
    /// </summary>
    void CreateFeather(Vector3 position)
    {
        feather.GetComponent<FeatherController>().speed = Random.Range(0.5f,1.5f);
        feather.GetComponent<FeatherController>().scale = (0.8f + Random.Range(-0.1f,0.1f)) * transform.localScale.y;
        feather.GetComponent<FeatherController>().gravity_scale = Random.Range(1f, 3.5f);
        feather.transform.position = position;
        Instantiate(feather);
    }
    void CreateFeathers(int n)
    {
        // Feathers appear at random points inside the bounds of the bird's first grandchild
        // sprite, centred on the bird.
        SpriteRenderer renderer = transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>();
        Vector2 size = renderer.bounds.size;
        for (int i = 0;i<n; ++i)
        {
            CreateFeather(new Vector3(Random.Range(transform.position.x - size.x / 2, transform.position.x + size.x / 2),
                                      Random.Range(transform.position.y - size.y / 2, transform.position.y + size.y / 2), transform.position.z));
        }
    }

    public void OnBecameInvisible()
    {
        // A falling bird off-screen is destroyed only below y 0, so one knocked off the top keeps
        // falling back; at game over, any bird is destroyed.
        if (state == Global.BirdState.falling)
        {
            if(transform.position.y < 0)
            {
                Destroy(gameObject);
            }
        }
        if (Global.gameState == Global.GameState.over)
        {
            Destroy(gameObject);
        }
        // 小鸟被击飞要销毁
        
    }
    void CheckBack()
    {
        // The bird turns round only 4 units past an edge and is placed back at 3.5 past it, so the
        // check does not fire again next frame.
        if (transform.position.x > max_x + 4)
        {
            position = transform.position;
            position.x = max_x + 3.5f;
            transform.position = position;
            scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
            speed = -speed;
        }
        else if (transform.position.x < min_x - 4)
        {
            position = transform.position;
            position.x = min_x - 3.5f;
            transform.position = position;
            scale = transform.localScale;
            scale.x = -scale.x;
            transform.localScale = scale;
            speed = -speed;
        }
    }
    
    void Update () { // 自己实现弹道，使得方向更准，并且可以通过参数修改。
        if (state == Global.BirdState.falling)
        {
            position = transform.position;
            // Horizontal motion uses the velocity as a magnitude and takes its sign from
            // force_direction, with s = v·dt + a·dt²/2 and friction as a. With v 3, friction -2
            // and dt 0.02, the step is 0.06 - 0.0004 = 0.0596.
            velocity.x = Mathf.Abs(velocity.x);
            delta_x = velocity.x * Time.deltaTime + friction * Time.deltaTime * Time.deltaTime / 2;
            
            if (force_direction.x < 0)
            {
                delta_x = -delta_x;
            }
            // Once friction has used up the speed, the step's sign no longer matches the
            // direction, so horizontal motion stops and friction is zeroed. A force_direction.x of
            // exactly 0 lands here at once.
            if (delta_x * force_direction.x > 0)
            {
                position.x += delta_x * k.x;
                velocity.x = velocity.x + friction * Time.deltaTime;
            }
            else
            {
                velocity.x = 0;
                friction = 0;
            }
            // Vertical motion follows the same formula with gravity and no sign handling, scaled
            // by k.y.
            delta_y = velocity.y * Time.deltaTime + gravity * Time.deltaTime * Time.deltaTime / 2;
            position.y += delta_y * k.y;
            velocity.y = velocity.y + gravity * Time.deltaTime;
            transform.position = position;
            Debug.DrawLine(last_position, transform.position, Color.red, 1);
            last_position = transform.position;
            if(transform.position.y < -max_y - 5)
            {
                Destroy(gameObject);
            }

            if (type == Global.BirdType.fixedAngle)
            {
                // eulerAngles.z reads between 0 and 360, and the angle eases toward 360 or 0
                // depending on the sign of angulaVelocity.
                transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(transform.rotation.eulerAngles.z, (angulaVelocity >= 0 ? 360 : 0), Time.deltaTime * 2.5f));
            }
            else if(type == Global.BirdType.normal)
            {
                // Spins at twice angulaVelocity degrees per second while the spin eases toward
                // half its starting value.
                transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + angulaVelocity * Time.deltaTime * 2);
                angulaVelocity = Mathf.Lerp(angulaVelocity, angulaVelocity_min, Time.deltaTime * 3);
            }

            

        }
        else if(state == Global.BirdState.flying)
        {
            // Translate moves along local x, so the sign of speed, which CheckBack flips, sets the
            // direction.
            transform.Translate(speed * Time.deltaTime, 0f,0f);
            CheckBack();
        }
	}
    void FixedUpdate()
    {
        // While flying, the body's velocity and spin are cleared each physics step, so the
        // scripted path is the only motion.
        if (state == Global.BirdState.flying)
        {
            if (bird_body.velocity != Vector2.zero) // 防止抖动
            {
                bird_body.velocity = Vector2.zero;
            }
            if (bird_body.angularVelocity != 0)
            {
                bird_body.angularVelocity = 0;
            }
            if (transform.rotation.eulerAngles.z != 0)
            {
                transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
            }
        }
    }
}
