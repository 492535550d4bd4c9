using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Starts inactive, so the capture button only works once something else enables this object.
/// </summary>
public class DevScreenCapturer : MonoBehaviour {

	public tk2dUIItem capture_button;

	void Awake()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		capture_button.OnClickUIItem += OnButtonClick;
	}

	void OnDisable()
	{
		capture_button.OnClickUIItem -= OnButtonClick;
	}

	void OnButtonClick(tk2dUIItem button)
	{
		if (button == capture_button) {
			// Hides the button before capturing so it does not appear in the shot.
			capture_button.gameObject.SetActive(false);
			Application.CaptureScreenshot("Capture_eggmon_" + DateTime.Now.ToLongTimeString());
			StartCoroutine(ShowButton());
		}
	}

	// The shot is taken at the end of the frame, so the button shows again on the next one.
	IEnumerator ShowButton()
	{
		yield return null;
		capture_button.gameObject.SetActive(true);
	}

}
