/*
 * Moves this object to follow the pointer while the event system sends it drag events; the begin
 * and end callbacks only log.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	Vector3 currentPosition;

	public void OnEndDrag (PointerEventData eventData)
	{
		Debug.Log ("on end drag");
	}

	public void OnDrag (PointerEventData eventData)
	{
		Debug.Log ("on drag");
		currentPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// The camera-derived depth is replaced with a fixed z of 100 on every drag.
		currentPosition.z = 100;
		transform.position = currentPosition;
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		Debug.Log ("on begin drag");
	}

	// Use this for initialization
	void Start () {
		currentPosition.z = transform.position.z;
		transform.position = currentPosition;

	}

	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButton (0)) {
			Debug.Log ("update");
		}

	}
}
