using UnityEngine;

/// <summary>
/// Dialog with a title, a message typed out by its TypeWriter, and yes and no buttons (an ok box
/// uses the yes button alone). Either button closes the box, then yes calls on_yes and no on_no.
/// </summary>
public class KpMessageBox : MonoBehaviour
{
	public delegate void OnButtonClick();
	public OnButtonClick on_yes;
	public OnButtonClick on_no;

	public tk2dTextMesh title_text;
	public TypeWriter type_writer;
	public tk2dUIItem yes_button;
	public tk2dUIItem no_button;

	public static void Show(KpMessageBox box, string title, string msg, OnButtonClick on_yes = null)
	{
		box.on_yes = on_yes;
		box.Show(title, msg);
	}

	public void Show(string title, string msg)
	{
		title_text.text = title;
		title_text.Commit();
		PlayTypeWriter(msg);
	}

	// 박스를 보이고 메시지를 타이핑한다.
	public void PlayTypeWriter(string msg)
	{
		gameObject.SetActive(true);
		type_writer.Play(msg);
	}

	void OnEnable()
	{
		yes_button.OnClickUIItem += OnClick;
		if (no_button != null) {
			no_button.OnClickUIItem += OnClick;
		}
	}

	void OnDisable()
	{
		yes_button.OnClickUIItem -= OnClick;
		if (no_button != null) {
			no_button.OnClickUIItem -= OnClick;
		}
	}

	void OnClick(tk2dUIItem item)
	{
		gameObject.SetActive(false);
		if (item == yes_button && on_yes != null) {
			on_yes();
		} else if (item == no_button && on_no != null) {
			on_no();
		}
	}
}
