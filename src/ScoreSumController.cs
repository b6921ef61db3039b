/*
 * Shows the final total: Start reads Global.score once, writes it as text and shifts the object
 * right by half the text width. Later changes appear only through SetScore.
 */
using UnityEngine;
using AssemblyCSharp;

public class ScoreSumController : MonoBehaviour
{

    public int score;
    private TextObject text_object = null;
    private string score_string = null;
    private Vector3 scale;
    private Vector3 position;
    private Rigidbody2D score_title_body;

    public ScoreSumController() { }

    void Awake()
    {
        scale = transform.localScale;
        text_object = GetComponent<TextObject>();
    }

    void Start()
    {
        // Any value set in the inspector is overwritten here by Global.score.
        score = Global.score;
        text_object.ClearText();
        score_string = score.ToString();
        text_object.SetText(score_string);
        position = transform.position;
        position.x += text_object.GetWidth() / 2; // text begin at the center
        transform.position = position;

    }
    public void SetScore(int score)
    {
        score_string = score.ToString();
        text_object.SetText(score_string);
    }
    public void ClearScore()
    {
        text_object.ClearText();
    }

    void Update()
    {
    }
}
