/*
 * Start fades the sprite at once unless play_on_awake is off, in which case a later call to Play
 * starts it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Fades its sprite out, del_alpha less alpha every 0.03 s.
/// </summary>
public class SimpleFadeOut : MonoBehaviour
{
	public bool play_on_awake = true;
	public float del_alpha = 0.05f;

	void Start()
	{
		if (play_on_awake) {
			Play();
		}
	}

	public void Play()
	{
		StartCoroutine(_Play());
	}

	IEnumerator _Play()
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		while (sprite.color.a > 0) {
			Color color = sprite.color;
			// Clamped to 0 so the loop ends; from alpha 1 at 0.05 a step, that takes about 20
			// steps.
			color.a = Mathf.Max(0, color.a - del_alpha);
			sprite.color = color;
			yield return new WaitForSeconds(0.03f);
		}
	}
}
