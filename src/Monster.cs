using UnityEngine;

/// <summary>
/// Monster prefab, loaded from Resources by id. Its texts come from language keys built from
/// monster_id; its capture count, hp and mp are stored per id, so every copy shares them.
/// </summary>
public class Monster : MonoBehaviour
{
	public enum BattleType
	{
		FIRE,
		WATER,
		GRASS,
	}

	// [attacker, defender]: above 0 the attacker wins, 0 is even, below 0 it loses.
	public static readonly int[,] battle_type_attack_weight_chart = {
		{ 0, -1, 1 },
		{ 1, 0, -1 },
		{ -1, 1, 0 },
	};

	[HideInInspector]
	public int monster_id;

	public BattleType battle_type;
	public int price;
	public int quest_id; // 알로 얻는 퀘스트 몬스터면 그 퀘스트 아이디, 아니면 0
	public int max_hp;
	public int max_mp;
	public int attack;
	public int defence;

	public string monster_name
	{
		get { return Language.Get("MONSTER_" + monster_id); }
	}
	public string greet
	{
		get { return Language.Get("MONSTER_" + monster_id + "_GREET"); }
	}
	public string capture_hint
	{
		get { return Language.Get("MONSTER_" + monster_id + "_HINT"); }
	}

	public int capture_count
	{
		get { return KpDB.ReadInt("monster_" + monster_id + "_capture_count", 0); }
		set { KpDB.Write("monster_" + monster_id + "_capture_count", value); }
	}

	// hp and mp stay between 0 and the monster's maximum; a monster never hurt is at its maximum.
	public int curr_hp
	{
		get { return KpDB.ReadInt("monster_" + monster_id + "_curr_hp", max_hp); }
		set { KpDB.Write("monster_" + monster_id + "_curr_hp", Mathf.Clamp(value, 0, max_hp)); }
	}
	public int curr_mp
	{
		get { return KpDB.ReadInt("monster_" + monster_id + "_curr_mp", max_mp); }
		set { KpDB.Write("monster_" + monster_id + "_curr_mp", Mathf.Clamp(value, 0, max_mp)); }
	}

	public int curr_attack
	{
		get { return attack; }
	}
	public int curr_defence
	{
		get { return defence; }
	}

	public void Revive()
	{
		curr_hp = max_hp;
		curr_mp = max_mp;
	}

	/// <summary>
	/// Returns null when no "Monsters/Monster&lt;id&gt;" prefab exists.
	/// </summary>
	public static Monster GetMonster(int monster_id)
	{
		GameObject monster_load = Resources.Load("Monsters/Monster" + monster_id) as GameObject;
		if (monster_load == null) {
			return null;
		}
		Monster monster = Instantiate(monster_load).GetComponent<Monster>();
		monster.monster_id = monster_id;
		return monster;
	}
}
