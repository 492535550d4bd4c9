using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes its object right and left shake_count times, shake_width off its place and shake_delay
/// apart, then puts it back. A shake already playing is not restarted.
/// </summary>
public class SimpleShake : MonoBehaviour
{
	public bool play_on_awake = true;
	public int shake_count = 10;
	public float shake_delay = 0.03f;
	public float shake_width = 0.1f;

	bool is_playing;

	// Start, not Awake, so a script that adds this can still turn play_on_awake off.
	void Start()
	{
		if (play_on_awake) {
			Play();
		}
	}

	public void Play()
	{
		if (!is_playing) {
			StartCoroutine(_Play());
		}
	}

	IEnumerator _Play()
	{
		is_playing = true;
		Vector3 origin = transform.position;
		for (int i = 0; i < shake_count; ++i) {
			transform.position = origin + Vector3.right * shake_width * (i % 2 == 0 ? 1 : -1);
			yield return new WaitForSeconds(shake_delay);
		}
		transform.position = origin;
		is_playing = false;
	}
}
