using UnityEngine;

/// <summary>
/// The bag popup: a copy of the slot for each item and egg the player has, the first one shown. A
/// slot click shows its entry; use and sell act on the shown entry and close the bag, as does the
/// close button.
/// </summary>
public class Bag : MonoBehaviour
{
	public delegate void OnItemUse(Item item);
	public OnItemUse on_item_use;

	[HideInInspector]
	public GlobalInformationBar global_info_bar;

	public KpSlot slot; // 복사할 슬롯
	public tk2dTextMesh name_text;
	public tk2dTextMesh desc_text;
	public tk2dTextMesh count_text;
	public tk2dTextMesh price_text;
	public tk2dUIItem use_button;
	public tk2dUIItem sell_button;
	public tk2dUIItem close_button;

	BagItem bag_item; // 보이는 항목
	int slot_count;

	void Start()
	{
		Item item;
		for (int id = 1; (item = Item.GetItem(id)) != null; ++id) {
			AddSlot(item.gameObject);
		}
		Egg egg;
		for (int quest_id = 1; (egg = Egg.GetEggByQuestId(quest_id)) != null; ++quest_id) {
			AddSlot(egg.gameObject);
		}
	}

	void OnEnable()
	{
		use_button.OnClickUIItem += OnButtonClick;
		sell_button.OnClickUIItem += OnButtonClick;
		close_button.OnClickUIItem += OnButtonClick;
	}

	void OnDisable()
	{
		use_button.OnClickUIItem -= OnButtonClick;
		sell_button.OnClickUIItem -= OnButtonClick;
		close_button.OnClickUIItem -= OnButtonClick;
	}

	// 가진 것만 슬롯에 넣는다.
	void AddSlot(GameObject entry)
	{
		BagItem entry_item = entry.AddComponent<BagItem>();
		if (entry_item.remain_count <= 0) {
			Destroy(entry);
			return;
		}
		KpSlot entry_slot = Instantiate(slot.gameObject).GetComponent<KpSlot>();
		entry_slot.name = "bag_slot_" + (++slot_count);
		entry_slot.transform.parent = transform;
		entry_slot.Load(entry);
		entry_slot.on_click = OnSlotClick;
		if (bag_item == null) {
			entry_slot.SetAsClickedSlot();
			Show(entry_item);
		}
	}

	void OnSlotClick(GameObject entry)
	{
		Show(entry.GetComponent<BagItem>());
	}

	void Show(BagItem entry)
	{
		bag_item = entry;
		name_text.text = entry.bag_item_name;
		name_text.Commit();
		desc_text.text = entry.desc;
		desc_text.Commit();
		count_text.text = "x" + entry.remain_count;
		count_text.Commit();
		price_text.text = entry.sell_price + "G";
		price_text.Commit();
	}

	void OnButtonClick(tk2dUIItem button)
	{
		if (button == use_button && bag_item != null) {
			bag_item.Use();
			if (bag_item.bag_item_type == BagItem.BagItemType.ITEM && on_item_use != null) {
				on_item_use(bag_item.item);
			}
		} else if (button == sell_button && bag_item != null) {
			--bag_item.remain_count;
			GameDB.gold += bag_item.sell_price;
			if (global_info_bar != null) {
				global_info_bar.Refresh();
			}
		}
		Destroy(gameObject);
	}
}
