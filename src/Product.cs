using UnityEngine;

/// <summary>
/// One shop entry: its price in gold, gems or dollars, and what it gives. Its button calls
/// on_click with the product.
/// </summary>
public class Product : MonoBehaviour
{
	public delegate void OnClick(Product product);
	public OnClick on_click;

	public tk2dUIItem button;
	public tk2dTextMesh title;

	public int price_gold;
	public int price_gem;
	public float price_dollar;

	public int gold;
	public int bonus_gold;
	public int gem;
	public int bonus_gem;
	public int stamina;

	void OnEnable()
	{
		button.OnClickUIItem += OnButtonClick;
	}

	void OnDisable()
	{
		button.OnClickUIItem -= OnButtonClick;
	}

	void OnButtonClick(tk2dUIItem item)
	{
		if (on_click != null) {
			on_click(this);
		}
	}
}
