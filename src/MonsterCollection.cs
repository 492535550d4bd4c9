using UnityEngine;

/// <summary>
/// The collection: a copy of the slot for each monster; a slot click calls on_monster_click.
/// </summary>
public class MonsterCollection : MonoBehaviour
{
	public delegate void OnMonsterClick(Monster monster);
	public OnMonsterClick on_monster_click;

	public MonsterSlot slot; // 복사할 슬롯

	public void Load()
	{
		for (int id = 1; id <= GameInfo.TOTAL_NORMAL_MONSTER_COUNT + GameInfo.TOTAL_SPECIAL_MONSTER_COUNT; ++id) {
			MonsterSlot monster_slot = Instantiate(slot.gameObject).GetComponent<MonsterSlot>();
			monster_slot.name = "monster_slot_" + id;
			monster_slot.transform.parent = transform;
			monster_slot.Load(Monster.GetMonster(id));
			monster_slot.slot.on_click = OnSlotClick;
		}
	}

	void OnSlotClick(GameObject item)
	{
		if (on_monster_click != null) {
			on_monster_click(item.GetComponent<Monster>());
		}
	}
}
