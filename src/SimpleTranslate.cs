/*
 * Uses the attached text mesh's own text as a key and shows its translation.
 */
using UnityEngine;

public class SimpleTranslate : MonoBehaviour {

	void Awake() {
		TranslateText();
	}

	public void TranslateText() {
		tk2dTextMesh textmesh = GetComponent<tk2dTextMesh>();
		textmesh.text = Language.Get(textmesh.text);
		textmesh.Commit();
	}

}
