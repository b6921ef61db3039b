/*
 * Picks the pad sprite from the size of a step index and flips the sprite vertically by the
 * index's sign.
 */
using UnityEngine;

public class PadTransform : MonoBehaviour {
    public Sprite[] textures;
    private SpriteRenderer renderer;
    private Vector3 scale;
    private int number_of_pad_transform;

    public PadTransform() { }

    public void SetPad(int n)
    {
        // Indices past the end use the last sprite: n = -7 with 4 textures shows textures[3], and
        // because n is negative, scale.y becomes 1.
        if (Mathf.Abs(n) < number_of_pad_transform)
        {
            renderer.sprite = textures[Mathf.Abs(n)];
        }
        else
        {
            renderer.sprite = textures[number_of_pad_transform - 1];

        }
        if(n >= 0)
        {
            scale.y = -1;
        }
        else
        {
            scale.y = 1;
        }
        transform.localScale = scale;
    }
    void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        scale = transform.localScale;
        number_of_pad_transform = textures.Length;
    }
}
