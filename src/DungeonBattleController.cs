using UnityEngine;

/// <summary>
/// The dungeon battle's state that quests read; the battle writes it.
/// </summary>
public class DungeonBattleController : MonoBehaviour
{
	public static int load_dungeon_id; // 1 = 둥지, 2 = 사냥터
	public static int boss_kill_count_for_quest_3;
	public static int monster_change_count_for_quest_4;
	public static float meter;
}
