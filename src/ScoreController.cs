/*
 * Shows the running score on the panel. SetScore updates the text and gives the title's
 * Rigidbody2D a small upward push. While that body is awake, Update stretches this object's y
 * scale to follow the title's local height.
 */
using UnityEngine;

public class ScoreController : MonoBehaviour {

    public int score;
    public GameObject score_title;
    private TextObject text_object;
    private string score_string;
    private Vector3 scale;
    private Vector3 position;
    private Rigidbody2D score_title_body;

    public ScoreController() { }

    void Awake()
    {
        scale = transform.localScale;
        score_title_body = score_title.GetComponent<Rigidbody2D>();
        text_object = GetComponent<TextObject>();
    }

	void Start () {
        // This anchors the panel half a unit in from the bottom-right corner. It uses the static
        // bounds that GameStateController.Awake sets.
        transform.parent.position = new Vector3(BirdController.max_x - 0.5f, -BirdController.max_y + 0.5f, 0);
        text_object.ClearText();
        score_string = score.ToString();
        text_object.SetText(score_string);
    }
    public void SetScore(int score)
    {
        score_string = score.ToString();
        text_object.SetText(score_string);
        score_title_body.AddForce(new Vector2(0, 0.02f));
    }
    public void ClearScore()
    {
        text_object.ClearText();
    }

	void Update () {
		if(!score_title_body.IsSleeping())
        {
            // Scale is 1 at local y 1.628925; at 1.8 the text is about 1.105 times as tall.
            scale.y = score_title.transform.localPosition.y / 1.628925f;
            transform.localScale = scale;
        }
	}
}
