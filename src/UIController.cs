/*
 * Half a second after start, shows the UI group and plays the attached audio.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public GameObject UIGroup;

	// Use this for initialization
	void Start () {
		Invoke("EnableUI", 0.5f);
	}

	public void EnableUI()
	{
		UIGroup.SetActive(true);
		GetComponent<AudioSource>().Play();
	}
}
