using UnityEngine;

// DB에서 값을 읽어서 현재 GameObject의 텍스트 Mesh에 준다
public class SimpleReadIntFromDB : MonoBehaviour {

	// Db에서 값을 읽는 데 실패했을 때
	public int default_value;

	void Start() {
		tk2dTextMesh text_mesh = GetComponent<tk2dTextMesh>();
		// The text typed into the mesh is the key, and it is then replaced by the value read.
		int val = KpDB.ReadInt(text_mesh.text, default_value);
		text_mesh.text = val.ToString();
		text_mesh.Commit();
	}
}
