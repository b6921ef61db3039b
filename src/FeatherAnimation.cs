using UnityEngine;

public class FeatherAnimation : MonoBehaviour {

	
	// destroy this feather that is moving outside the screen
	void OnBecameInvisible() {
		// Removes the parent and all its children, not just this object.
		Destroy (transform.parent.gameObject);
	}
}
