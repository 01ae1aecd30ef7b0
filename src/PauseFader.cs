/*
 * Shows or hides the fader by activating or deactivating its GameObject.
 */
using UnityEngine;

public class PauseFader : MonoBehaviour {
	public void Show () {
		gameObject.SetActive(true);
	}

	public void HideImmediately () {
		gameObject.SetActive(false);
	}
}
