/*
 * Drives the tk2dUIProgressBar on the same object with a part/total ratio, either set at once or
 * stepped there by a coroutine, and writes a matching label into value_text. Each setter fetches
 * the bar itself, in case Start has not run yet.
 */
using UnityEngine;
using System.Collections;

public class KpProgressBar : MonoBehaviour {

	public tk2dTextMesh value_text; 	// 값 표시 텍스트

	private tk2dUIProgressBar progress_bar;	// 프로그레스 바

	private readonly float ANIMATION_UNIT = 0.03f;	// 애니메이션이 표시되는 단위

	void Start() {
		progress_bar = GetComponent<tk2dUIProgressBar>();
	}

	public void Set(float part, float total, bool playAnim = false) {
		SetValue(part, total, playAnim);
		SetNumberText((int)part, (int)total);
	}	

	public void SetValue (float part, float total, bool play_anim = false) {
		if(progress_bar == null) {
			progress_bar = GetComponent<tk2dUIProgressBar>();
		}
		
		// A zero total gives 0 instead of dividing by zero; for example, 3 of 4 gives 0.75.
		float val = total==0 ? 0 : part / total;

		// An animation still running would move the bar on to its older value.
		StopAllCoroutines();
		if(play_anim) {
			StartCoroutine(PlayAnim(val));
		}
		else {
			progress_bar.Value = val;
		}
	}

	public void SetPercentText(float part, float total) {
		if(progress_bar == null) {
			progress_bar = GetComponent<tk2dUIProgressBar>();
		}

		float val = total==0 ? 0 : part / total;
		
		// A ratio of 0.756 is shown as 76%.
		value_text.text = Mathf.Round(val*100) + "%";
		value_text.Commit();
	}

	public void SetNumberText(int part, int total) {
		if(progress_bar == null) {
			progress_bar = GetComponent<tk2dUIProgressBar>();
		}

		// Negative parts show as 0, while total is printed unchanged.
		part = part<0 ? 0 : part;
		
		value_text.text = part + "/" + total;
		value_text.Commit();
	}

	public void SetText(string text) {
		value_text.text = text;
		value_text.Commit();
	}

	// 애니메이션이 동작하도록 함
	private IEnumerator PlayAnim(float val) {
		if(progress_bar.Value < val) {
			// Steps of 0.03 every 0.03 seconds stop before passing the target; from 0.2 to 0.3
			// that is three steps, and then the final assignment snaps to the target.
			while(progress_bar.Value+ANIMATION_UNIT < val) {
				progress_bar.Value += ANIMATION_UNIT;
				yield return new WaitForSeconds(0.03f);
			}
		}
		else if(progress_bar.Value > val) {
			while(progress_bar.Value-ANIMATION_UNIT > val) {
				progress_bar.Value -= ANIMATION_UNIT;
				yield return new WaitForSeconds(0.03f);
			}
		}

		progress_bar.Value = val;
	}

}
