using UnityEngine;
using System.Collections;

public class TypeWriter : MonoBehaviour {
	
	// 콜백
	// 타이핑이 끝났을 때
	public delegate void OnPlayDone();
	public OnPlayDone on_play_done;

	// 버튼 클릭(단, 타이핑이 끝났을 때만 동작)
	public delegate void OnButtonClick();
	public OnButtonClick on_button_click;

	public tk2dUIItem button;
	public tk2dTextMesh text_mesh;
	
	// 줄바꿈이 한 줄에 될 글자 개수
	public int text_length_per_one_line = 20;

	// 타이핑 딜레이
	public float type_writer_delay = 0.3f;

	/// <summary>
	/// Clicks on the next button are ignored until this is true.
	/// </summary>
	private bool is_play_done;

	// Lined Message Text함수에 사용되는 값들
	private readonly float EN_CORRECTION_MULTIPLY_VAL = 1.6f;

	// 메세지 문구 내부에서 강제로 줄바꿈을 하고 싶으면 이 문자열을 넣어주면 된다
	private readonly string RETURN_INDICATOR = "`";	

	void OnEnable() {
		if(button != null) {
			button.OnClickUIItem += OnNextButtonClick;
		}
	}
	
		
	void OnDisable() {
		if(button != null) {
			button.OnClickUIItem -= OnNextButtonClick;
		}
	}

	private void OnNextButtonClick(tk2dUIItem item) {
		if(is_play_done) {
			if(on_button_click != null) {
				on_button_click();
			}
			gameObject.SetActive(false);
		}
	}

	public void Play(string msg) {
		// The object is activated first so the coroutine can start on it.
		gameObject.SetActive(true);
		// A message still typing is stopped, so only the new one writes the text.
		StopAllCoroutines();
		StartCoroutine(_Play(msg));
	}
	
	public IEnumerator _Play(string msg) {
		is_play_done = false;

		// 자동 줄바꿈된 문자열
		string lined_msg = LinedMessageText(msg);
		
		// One more character shows per delay, line breaks included; e.g. 10 characters at 0.3 s
		// take 3 s before clicks work.
		int i=1;
		while(i <= lined_msg.Length) {
			text_mesh.text = lined_msg.Substring(0, i);
			text_mesh.Commit();
			yield return new WaitForSeconds(type_writer_delay);
			++i;
		}

		is_play_done = true;
	}

	// 문구가 길 경우 한 줄에 text_length_per_one_line 글자 개수만큼만 출력되도록 함
	private string LinedMessageText(string msg) {
		string result = string.Empty;

		// 언어별 고려해야할 넓이 비율
		int length = text_length_per_one_line;
		if(Language.CurrentLanguage() == LanguageCode.EN) {
			// English gets more characters per line; e.g. 20 × 1.6 = 32.
			length = (int)Mathf.Round(text_length_per_one_line * EN_CORRECTION_MULTIPLY_VAL);
		}
		
		// Each extra space between words makes an empty word, which still adds a space.
		string[] words = msg.Split(' ');

		int cur_line = 0;	// 현제 진행된 줄에서의 길이
		
		for(int i=0; i<words.Length; ++i) {
			string word = words[i];
			
			// 단어 하나가 길어서 줄바꿈이 되려할 때 지금까지 출력된 부분이 0으로 초과 되었다면
			// 그 단어만 한 줄에 출력하고 끝내도록 함
			if(cur_line > 0 && cur_line + word.Length > length) {
				result += "\n";
				cur_line = 0;
			}

			// 문자열 한 줄으로 굉장히 긴 경우 length 길이에 맞춰서 줄바꿈이 되도록 하는 로직
			// 이 부분을 생략하면 문자열 처음부터 공백을 기준으로 해서 줄바꿈이 되기 때문에 한 줄에 length가 넘는 문자열이 다 출력됨
			//
			// 주의!! length 보다 아무리 긴 문자열이라도 공백이 있을 때에 한해서 한 줄에 출력되게 만들어지는데
			// ex) length = 20일 때, 25개의 문자가 연속해서 붙어있으면 그 부분부터 25개의 문자가 20개만 있을때처럼 한 줄만 출력됨
			if(word.Contains(RETURN_INDICATOR)) {
				string[] splits = word.Split(RETURN_INDICATOR.ToCharArray()[0]);
				
				for(int j=0; j<splits.Length; ++j) {
					result += splits[j];
					
					if(j < splits.Length-1) {
						result += "\n";
					}
				}
				
				// After a forced break, the line length starts again from the last piece.
				cur_line = splits[splits.Length-1].Length;
			}
			else {
				result += word;
				cur_line += word.Length;
			}
			
			if(i < words.Length-1) {
				result += " ";
				// The space counts toward the line length.
				++cur_line;
			}
		}
		
		return result;
	}
}
