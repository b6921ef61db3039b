/*
 * DestroySelf removes the whole score popup by destroying this object's parent.
 */
using UnityEngine;

public class ScoreUpController : MonoBehaviour {
    public ScoreUpController() { }

	void Start () {
	}
	
	void Update () {
	}
    public void DestroySelf()
    {
        Destroy(transform.parent.gameObject);
    }
}
