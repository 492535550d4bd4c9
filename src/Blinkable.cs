using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks its sprite: hidden and shown again BLINK_COUNT times, BLINK_DELAY apart.
/// </summary>
public class Blinkable : MonoBehaviour
{
	public bool play_on_awake = true;

	private readonly int BLINK_COUNT = 3;
	private readonly float BLINK_DELAY = 0.1f;

	void Start()
	{
		if (play_on_awake) {
			StartCoroutine(Play());
		}
	}

	IEnumerator Play()
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		Color shown = sprite.color;
		Color hidden = shown;
		hidden.a = 0;
		for (int i = 0; i < BLINK_COUNT * 2; ++i) {
			sprite.color = i % 2 == 0 ? hidden : shown;
			yield return new WaitForSeconds(BLINK_DELAY);
		}
		sprite.color = shown;
	}
}
