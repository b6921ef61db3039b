/*
 * Draws short strings with one sprite per character. Awake clones char_source max_length times as
 * children, and SetText fills those slots from right to left. Slot 0 holds the last character at
 * the object's position, and each following slot sits left of the previous one by that slot's
 * sprite width plus text_space. GetWidth and GetHeight measure the result, and TimerController
 * uses them to place its text.
 */
using UnityEngine;

public class TextObject : MonoBehaviour
{

	/// <summary>
	/// Indices 0–9 are digits, 10 is '+', 11 is '-' and 12 is ':', as SetChar maps them.
	/// </summary>
	public Sprite[] char_sprite = new Sprite[13];
	public string text;
	public int max_length;
	public GameObject char_source;
	public float text_space;

	private GameObject[] char_object;

	Vector3 scale;
	Vector3 position;

	// Use this for initialization
	void Awake ()
	{
		scale = transform.localScale;
		InitText();
	}

	void InitText()
	{
		char_object = new GameObject[max_length];
		// The template's sprite is cleared before cloning so every slot starts blank. The template
		// and each clone are set to unit scale.
		char_source.GetComponent<SpriteRenderer>().sprite = null;

		scale.Set(1, 1, 1);
		char_source.transform.localScale = scale;
		for (int i = 0; i < max_length; i++)
		{
			char_object[i] = Instantiate(char_source) as GameObject;
			char_object[i].transform.SetParent(gameObject.transform);
			char_object[i].transform.localScale = scale;
		}

	}

	public void ClearText()
	{
		for(int i = 0; i < max_length; i++)
		{
			SetChar(i, '#');
		}
	}

	/// <summary>
	/// '#' blanks a slot. Any other character indexes the array by c - '0', so '7' picks index 7.
	/// </summary>
	void SetChar(int i, char c)
	{
		if (c == '+')
			char_object[i].GetComponent<SpriteRenderer>().sprite = char_sprite[10];
		else if (c == '-')
			char_object[i].GetComponent<SpriteRenderer>().sprite = char_sprite[11];
		else if (c == ':')
			char_object[i].GetComponent<SpriteRenderer>().sprite = char_sprite[12];
		else if (c == '#')
			char_object[i].GetComponent<SpriteRenderer>().sprite = null;
		else
			char_object[i].GetComponent<SpriteRenderer>().sprite = char_sprite[c - '0'];
	}

	public void SetText(string text)
	{
		this.text = text;

		// Text longer than the slot count is stored in text but not drawn, so the glyphs already
		// shown stay visible.
		if (text.Length > max_length) // error situation
		{
			return;
		}

		for (int i = 0; i < max_length; i++)
		{
			if (i < text.Length)
			{
				// Slots run right to left: for "02:05", slot 0 gets '5' and slot 4 gets '0'.
				SetChar(i, text[text.Length - i - 1]);
				if (i == 0)
					char_object[i].transform.position = transform.position;
				else
				{
					// The offset is the previous slot's rendered width plus text_space. It is
					// subtracted, which places this slot to the left.
					position.Set(char_object[i-1].GetComponent<SpriteRenderer>().bounds.size.x + text_space, 0, 0);
					char_object[i].transform.position = char_object[i-1].transform.position - position;
				}
			}
			else
			{
				SetChar(i, '#'); // clear
			}
		}

	}

	public float GetWidth()
	{
		float width = 0;

		for (int i = 0; i < max_length; i++)
		{
			// Counts only the slots that show a glyph; blank ones add no text_space.
			if (char_object[i].GetComponent<SpriteRenderer>().sprite != null)
				width += char_object[i].GetComponent<SpriteRenderer>().bounds.size.x + text_space;
		}

		return width;
	}

	public float GetHeight()
	{
		float max_height = 0;
		float height;
		for (int i = 0; i < max_length; i++)
		{
			// Takes the tallest slot; blank slots are included in the comparison too.
			height = char_object[i].GetComponent<SpriteRenderer>().bounds.size.y;
	        
			if (max_height < height)
				max_height = height;
		}
        
		return max_height;
	}
	

	// Update is called once per frame
	void Update ()
	{

	}

}
