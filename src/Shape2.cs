using UnityEngine;

public class Shape2 : MonoBehaviour
{
	public Material lineMaterial;
	public Rect position = new Rect (16, 16, 128, 24); 
	
	/// <summary>
	/// Called only on an object with a Camera, after it renders; SetPass must come before the GL
	/// calls.
	/// </summary>
	void OnPostRender()
	{
		Debug.Log("123");
		lineMaterial.SetPass(0);
		GL.Begin(GL.QUADS);
		GL.Color(new Color(1.0f,0F,1.0f, 1.0f));
		GL.Vertex3(-3, -5, 0);
		GL.Vertex3(1, 0, 0);
		GL.Vertex3(1,1, 0);
		GL.Vertex3(0, 1, 0);
		GL.End();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
