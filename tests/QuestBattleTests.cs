/*
 * Drives the battle and map scenes to check quest completion and rewards, skill damage arithmetic,
 * skill and magic movement paths, and the pet's battle motions. The quest inputs the scene reads
 * sit in static DungeonBattleController fields, which are set before Play.Start loads the scene.
 * The quest tests put load_dungeon_id back to 0 when they end. The pet rests at x -3 and the enemy
 * at x 3, and every position check is measured against those points.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class QuestBattleTests
{
	[Fact]
	public void RewardBoxGivesTheEggOfEachCompletedQuestInTurn()
	{
		DungeonBattleController.load_dungeon_id = 1;
		Play.Start("BattleScene", "pet_box_1=2 gold=10000 successive_visit_count_for_quest_5=7");
		// Two quests completed together are shown one at a time, quest 1 first. Each ok click pays
		// that quest's egg and moves on to the next hint.
		string output = Play.Run("quest 1 5");

		Assert.True(Play.Find("quest_reward_box").activeSelf);
		Assert.Equal("Capture method : Earn 10000 gold in the Nest", Play.Text("capture_hint_text"));
		Assert.Contains("Sound: celebrate_sound", output);

		Play.Run("click ok_button");

		Assert.Equal(1, Play.Saved("egg_1_remain_count"));
		Assert.Equal(1, Play.Saved("is_complete_quest_1"));
		Assert.Equal("Capture method : Visit 7 days in a row", Play.Text("capture_hint_text"));

		Play.Run("click ok_button");

		Assert.Equal(1, Play.Saved("egg_5_remain_count"));
		Assert.Null(Play.Find("QuestRewardBox"));
		DungeonBattleController.load_dungeon_id = 0;
	}

	[Theory]
	[InlineData(1, true, "BattleScene", 1, "gold=10000", 0, 0, 0)]
	[InlineData(1, false, "BattleScene", 1, "gold=9999", 0, 0, 0)]
	[InlineData(1, false, "MapScene", 1, "gold=10000", 0, 0, 0)]
	[InlineData(1, false, "BattleScene", 2, "gold=10000", 0, 0, 0)]
	[InlineData(2, true, "BattleScene", 1, "successive_skull_kill_count_for_quest_2=6", 0, 0, 0)]
	[InlineData(2, false, "BattleScene", 1, "successive_skull_kill_count_for_quest_2=5", 0, 0, 0)]
	[InlineData(3, true, "BattleScene", 2, "", 10, 0, 0)]
	[InlineData(3, false, "BattleScene", 2, "", 9, 0, 0)]
	[InlineData(4, true, "BattleScene", 1, "", 0, 0, 20)]
	[InlineData(4, false, "BattleScene", 1, "", 0, 1, 20)]
	[InlineData(4, false, "BattleScene", 1, "", 0, 0, 19)]
	[InlineData(5, true, "MapScene", 0, "successive_visit_count_for_quest_5=7", 0, 0, 0)]
	[InlineData(5, false, "MapScene", 0, "successive_visit_count_for_quest_5=7 is_complete_quest_5=1", 0, 0, 0)]
	[InlineData(5, false, "MapScene", 0, "successive_visit_count_for_quest_5=6", 0, 0, 0)]
	public void EachQuestIsCompleteOnlyOnItsCondition(int quest_id, bool complete, string scene, int dungeon_id, string saved, int boss_kills, int monster_changes, float meter)
	{
		// Each pair of rows moves one input just past its threshold. Quest 1 needs 10000 gold in
		// dungeon 1 of the battle scene, quest 2 six skull kills, and quest 3 ten boss kills in
		// dungeon 2. Quest 4 needs a meter of 20 with no monster change, and quest 5 seven visits
		// on the map unless it is already complete.
		DungeonBattleController.load_dungeon_id = dungeon_id;
		DungeonBattleController.boss_kill_count_for_quest_3 = boss_kills;
		DungeonBattleController.monster_change_count_for_quest_4 = monster_changes;
		DungeonBattleController.meter = meter;
		// Every row is prefixed with the same saved pet box, so only the row's own values differ.
		Play.Start(scene, "pet_box_1=2 " + saved);

		Assert.Equal(complete, Quest.GetCompleteQuestIds().Contain(quest_id));
		DungeonBattleController.load_dungeon_id = 0;
	}

	[Fact]
	public void SkillPlaysToItsCallbackAndLeavesBothMonstersInPlace()
	{
		Play.Start("BattleScene", "pet_box_1=2");
		// After 0.1 seconds, skill 2 has moved the pet to x 2.5. Three more seconds finish it,
		// print its callback's line and return both monsters home.
		Play.Run("skill 2", "wait 0.1");

		Assert.Equal(2.5f, Host.pet.transform.position.x);
		Assert.Contains("Water Tackle: ", Play.Run("wait 3"));
		Assert.Equal(-3f, Host.pet.transform.position.x, 3);
		Assert.Equal(3f, Host.enemy.transform.position.x, 3);

		// Playing the same skill with no callback and destroying it mid-move must still leave both
		// monsters at their rest positions.
		Skill skill = Skill.GetSkill(2);
		skill.Load(Host.pet, Host.enemy, null);
		skill.Play();
		Play.Run("wait 0.1");
		Object.Destroy(skill.gameObject);
		Play.Run("wait 0.01");
		Assert.Equal(new Vector3(-3, 0), Host.pet.transform.position);
		Assert.Equal(new Vector3(3, 0), Host.enemy.transform.position);
	}

	[Theory]
	[InlineData(Monster.BattleType.GRASS, -10, -17)] // Skill.cs's worked example: both matchups win
	[InlineData(Monster.BattleType.FIRE, -10, -10)]  // even: 10 * 0.9 = 9, * 0.9 = 8, + 5 - 3
	[InlineData(Monster.BattleType.WATER, -10, -6)]  // the monster loses: 10 * 0.45 = 4, * 0.9 = 4, + 5 - 3
	[InlineData(Monster.BattleType.WATER, 20, 23)]   // a gain: 20 * 0.9 + 5, no defence, no type weight
	public void AppliedHpIsWeightedByTypesScaledByPowerPlusAttackLessDefence(Monster.BattleType target_type, int basic_apply_hp, int applied_hp)
	{
		Play.Start("BattleScene", "pet_box_1=1");
		Host.pet.battle_type = Monster.BattleType.FIRE;
		Host.pet.attack = 5;
		Host.enemy.battle_type = target_type;
		Host.enemy.defence = 3;
		Skill skill = Skill.GetSkill(1);
		skill.basic_apply_hp = basic_apply_hp;
		skill.Load(Host.pet, Host.enemy, null);
		// The private random_power is pinned to 0.9 after Load, so the applied hp depends only on
		// types, attack and defence.
		typeof(Skill).GetField("random_power", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(skill, 0.9f);

		Assert.Equal(applied_hp, skill.random_current_apply_hp);
	}

	[Theory]
	[InlineData(SkillMotionController.MagicMoveType.POS_ENEMY, 3, 0, 3, 0, false)]
	[InlineData(SkillMotionController.MagicMoveType.POS_PLAYER, -3, 0, -3, 0, false)]
	[InlineData(SkillMotionController.MagicMoveType.DIAGONAL, -5, 5, 3, 0, false)]
	[InlineData(SkillMotionController.MagicMoveType.SPIN_DIAGONAL, -5, 5, 3, 0, true)]
	[InlineData(SkillMotionController.MagicMoveType.SPIN_ENEMY, 3, 0, 3, 0, true)]
	[InlineData(SkillMotionController.MagicMoveType.SPIN_PLAYER, -3, 0, -3, 0, true)]
	[InlineData(SkillMotionController.MagicMoveType.FALL_DOWN, 3, 5, 3, 0, false)]
	[InlineData(SkillMotionController.MagicMoveType.PLAYER_TO_ENEMY, -3, 0, 3, 0, false)]
	[InlineData(SkillMotionController.MagicMoveType.VAMPIRE, 3, 0, -3, 0, false)]
	public void EachMoveTypePlacesAndMovesTheMagic(SkillMotionController.MagicMoveType move_type, float start_x, float start_y, float end_x, float end_y, bool spins)
	{
		Play.Start("BattleScene", "pet_box_1=1");
		Skill skill = Skill.GetSkill(1);
		SkillMotionController motion = skill.GetComponent<SkillMotionController>();
		motion.magic_move_type = move_type;
		skill.Load(Host.pet, Host.enemy, null);
		skill.Play();
		// Magic positions are read right after Play, then again once the play time plus a 0.05
		// second margin has run. Any nonzero z rotation counts as spinning.
		Transform magic = motion.magics[0].transform;

		Assert.Equal(start_x, magic.position.x, 3);
		Assert.Equal(start_y, magic.position.y, 3);
		Engine.Run(motion.magic_play_time + 0.05f);
		Assert.Equal(end_x, magic.position.x, 3);
		Assert.Equal(end_y, magic.position.y, 3);
		Assert.Equal(spins, magic.eulerAngles.z != 0);
	}

	[Fact]
	public void PlayerMotionsSoundShakeAndFade()
	{
		Play.Start("BattleScene", "pet_box_1=1");

		Assert.Contains("Sound: win", Play.Run("motion win"));
		// A damage motion shakes the pet off x -3, and it settles back within a second. A magic
		// motion then steps it 0.3 toward the enemy.
		Play.Run("motion damage");
		Assert.NotEqual(-3f, Host.pet.transform.position.x);
		Play.Run("wait 1");
		Assert.Equal(-3f, Host.pet.transform.position.x);
		Play.Run("motion magic");
		Assert.Equal(-2.7f, Host.pet.transform.position.x, 3);

		// The lose motion fades the pet's sprite to alpha 0 within two seconds.
		Assert.Contains("Sound: lose", Play.Run("motion lose", "wait 2"));
		Assert.Equal(0f, Host.pet.GetComponent<tk2dSprite>().color.a);
	}
}
