using UnityEngine;
using System.Collections;

/// <summary>
/// Floats its object up and down by itself: move steps of speed each way, a step a frame.
/// </summary>
public class SimpleFloat : MonoBehaviour
{
	public int move = 30;
	public float speed = 0.001f;

	void Start()
	{
		StartCoroutine(Play());
	}

	public IEnumerator Play()
	{
		int dir = 1;
		while (true) {
			for (int i = 0; i < move; ++i) {
				transform.Translate(Vector3.up * speed * dir);
				yield return null;
			}
			dir *= -1;
			yield return null;
		}
	}
}
