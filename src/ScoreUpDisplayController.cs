/*
 * Writes a '+N' score popup and shifts it right by half its width so the text sits centred.
 */
using UnityEngine;
using AssemblyCSharp;

public class ScoreUpDisplayController : MonoBehaviour
{

    string score_string = null;
    TextObject text_object = null;
    Vector3 scale;
    Vector3 position;
    /// <summary>
    /// BirdController sets this on the prefab before Instantiate, so the copy's Start shows that
    /// value.
    /// </summary>
    public int score = (int)Global.addScore;

    public ScoreUpDisplayController() { }
    void Awake()
    {
        scale = transform.localScale;
        text_object = GetComponent<TextObject>();
    }

    void Start()
    {
        text_object.ClearText();
        SetScore(score);
    }

    public void SetScore(int score)
    {
        score_string = '+' + score.ToString();
        text_object.SetText(score_string);
        // Each call shifts the object again by half the new width.
        position = transform.position;
        position.x += text_object.GetWidth() / 2; // text begin at the center.
        transform.position = position;
    }
    public void ClearScore()
    {
        text_object.ClearText();
    }


    void Update()
    {
    }
}
