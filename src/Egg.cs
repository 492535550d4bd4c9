using UnityEngine;

/// <summary>
/// A quest's reward egg, loaded from Resources by quest id; the player's count is stored per quest.
/// Hatching it captures the monster of that quest once more.
/// </summary>
public class Egg : MonoBehaviour
{
	[HideInInspector]
	public int quest_id;

	public int sell_price;

	public string egg_name
	{
		get { return Language.Get("EGG_" + quest_id); }
	}
	public string desc
	{
		get { return Language.Get("EGG_" + quest_id + "_DESC"); }
	}

	public int remain_count
	{
		get { return KpDB.ReadInt("egg_" + quest_id + "_remain_count", 0); }
		set { KpDB.Write("egg_" + quest_id + "_remain_count", value); }
	}

	// 알을 부화시킨다.
	public void Use()
	{
		--remain_count;
		for (int id = 1; id <= GameInfo.TOTAL_NORMAL_MONSTER_COUNT + GameInfo.TOTAL_SPECIAL_MONSTER_COUNT; ++id) {
			Monster monster = Monster.GetMonster(id);
			if (monster.quest_id == quest_id) {
				++monster.capture_count;
			}
			Destroy(monster.gameObject);
		}
	}

	/// <summary>
	/// Returns null when no "Eggs/Egg&lt;quest_id&gt;" prefab exists.
	/// </summary>
	public static Egg GetEggByQuestId(int quest_id)
	{
		GameObject egg_load = Resources.Load("Eggs/Egg" + quest_id) as GameObject;
		if (egg_load == null) {
			return null;
		}
		Egg egg = Instantiate(egg_load).GetComponent<Egg>();
		egg.quest_id = quest_id;
		return egg;
	}
}
