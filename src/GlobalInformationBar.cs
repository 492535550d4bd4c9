using UnityEngine;

/// <summary>
/// The top bar: the player's gold, gems and stamina.
/// </summary>
public class GlobalInformationBar : MonoBehaviour
{
	public tk2dTextMesh gold_text;
	public tk2dTextMesh gem_text;
	public tk2dTextMesh stamina_text;

	void Start()
	{
		Refresh();
	}

	public void Refresh()
	{
		SetText(gold_text, GameDB.gold);
		SetText(gem_text, GameDB.gem);
		SetText(stamina_text, GameDB.stamina);
	}

	void SetText(tk2dTextMesh text_mesh, int value)
	{
		text_mesh.text = value.ToString();
		text_mesh.Commit();
	}
}
