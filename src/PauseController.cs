using UnityEngine;

public class PauseController : MonoBehaviour {
    public PauseController() { }

    void Start () {
        // This sits one unit in from the bottom-left corner of the camera view. It relies on
        // GameStateController.Awake having already set the static bounds.
        transform.position = new Vector3(BirdController.min_x + 1, -BirdController.max_y + 1, 0);
	}
	
	void Update () {
	}
    public void Pause()
    {
        GameObject.Find("GameStateController").GetComponent<GameStateController>().Pause();
    }
}
