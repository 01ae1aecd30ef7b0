/*
 * Shows a rating popup over a pause fader; every button and the Escape key hide it, remove the
 * fader at once and fire OnHide.
 */
using System;
using UnityEngine;

public class RateUsPopUp : MonoBehaviour {
	public PauseFader PauseFader;

	public Action OnHide;

	public void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			CloseClick();
		}
	}

	public void Show () {
		gameObject.SetActive(true);

		PauseFader.Show();
	}

	void Hide () {
		gameObject.SetActive(false);

		PauseFader.HideImmediately();

		ActionInvoker.Invoke(OnHide);
	}

	public void CloseClick () {
		Hide();
	}

	public void NotNowClick () {
		Hide();
	}

	/// <summary>
	/// The flag is cleared and saved before the store opens.
	/// </summary>
	public void RateClick () {
		Tracking.PotentiallyRated();
		Profile.Instance.ShowRateApp = false;
		Profile.Instance.Save();

		RateApp.Show();

		Hide();
	}
}
