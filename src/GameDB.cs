/// <summary>
/// The player's saved state, kept in KpDB.
/// </summary>
public static class GameDB
{
	public static int gold
	{
		get { return KpDB.ReadInt("gold", 0); }
		set { KpDB.Write("gold", value); }
	}
	public static int gem
	{
		get { return KpDB.ReadInt("gem", 0); }
		set { KpDB.Write("gem", value); }
	}
	public static int stamina
	{
		get { return KpDB.ReadInt("stamina", 0); }
		set { KpDB.Write("stamina", value); }
	}

	/// <summary>
	/// The pet is the monster in the first filled pet box slot, 0 while the box is empty.
	/// </summary>
	public static int PetId
	{
		get
		{
			for (int slot = 1; slot <= GameInfo.MAX_PET_SLOT_COUNT; ++slot) {
				int pet_id = ReadFromPetBox(slot);
				if (pet_id != 0) {
					return pet_id;
				}
			}
			return 0;
		}
	}

	// Pet box slots run 1..MAX_PET_SLOT_COUNT; 0 is an empty slot.
	public static int ReadFromPetBox(int slot)
	{
		return KpDB.ReadInt("pet_box_" + slot, 0);
	}

	public static void WriteToPetBox(int slot, int monster_id)
	{
		KpDB.Write("pet_box_" + slot, monster_id);
	}

	/// <summary>
	/// Counts the monsters captured at least once, under the key Monster.capture_count writes.
	/// </summary>
	public static int ReadTotalMonsterCaptureCount()
	{
		int count = 0;
		for (int id = 1; id <= GameInfo.TOTAL_NORMAL_MONSTER_COUNT + GameInfo.TOTAL_SPECIAL_MONSTER_COUNT; ++id) {
			if (KpDB.ReadInt("monster_" + id + "_capture_count", 0) > 0) {
				++count;
			}
		}
		return count;
	}

	public static int ReadItemRemainCount(int item_id)
	{
		return KpDB.ReadInt("battle_item_" + item_id + "_remain_count", 0);
	}

	public static void WriteItemRemainCount(int item_id, int count)
	{
		KpDB.Write("battle_item_" + item_id + "_remain_count", count);
	}
}
