/*
 * On touch, clears every feat mark above it, then asks for the feat with this identifier to be
 * marked.
 */
using UnityEngine;

public class Feat : MonoBehaviour {

	public int identifier;

	private void OnTouchUp (Touch touch) {
		SendMessageUpwards("ResetAllFeats");
		SendMessageUpwards("Toggle", identifier);
	}
	
}
