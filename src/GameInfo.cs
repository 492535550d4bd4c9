/// <summary>
/// Game-wide constants. Monsters 1..TOTAL_NORMAL_MONSTER_COUNT are normal; the special ones after
/// them are the quest monsters.
/// </summary>
public static class GameInfo
{
	public const int MAX_PET_SLOT_COUNT = 3;
	public const int TOTAL_NORMAL_MONSTER_COUNT = 5;
	public const int TOTAL_SPECIAL_MONSTER_COUNT = 5;
	public const int CURR_NOTICE_ID = 1;

	// true clears every completed quest whenever a quest reward box wakes.
	public const bool IS_TEST_MODE = false;
}
