/*
 * Decides which quests have just been met but are not yet recorded as complete.
 * GetCompleteQuestIds tests each id from 1 to TOTAL_QUEST_COUNT against its check and drops any id
 * whose persisted "is_complete_quest_" flag is set. A met quest is therefore reported on every
 * call until WriteAsCompleteQuest stores it. Checks 1 to 4 pass only in BattleScene and read
 * dungeon state from DungeonBattleController statics, while the counters for quests 2 and 5
 * persist through KpDB-backed properties.
 */
using UnityEngine;
using System.Collections;

public class Quest : MonoBehaviour {

    private static readonly int TOTAL_QUEST_COUNT = 5;

    // dungeon_id : 1 = 둥지
    // dungeon_id : 2 = 사냥터

    // quest_id : 1 = 둥지에서 1만골드를 획득
    // quest_id : 2 = 둥지에서 해골병 보스를 6연속으로 처치
    // quest_id : 3 = 사냥터에서 보스 10마리 처치
    // quest_id : 4 = 둥지에서 20미터를 간 후 몬스터를 바꾸지 않고 정지하여 던전을 났기
    // quest_id : 5 = 7일 연속 접속하기

    // Goal
    public static int[] GetCompleteQuestIds ()
    {
        // ArrayList boxes the ids, and ToArray with typeof(int) turns them back into an int array,
        // which is empty when nothing qualifies.
        ArrayList completeQuestIds = new ArrayList();

        // Ids are 1-based, so a new quest needs both a higher TOTAL_QUEST_COUNT and its own branch
        // below.
        for (int i = 1; i <= TOTAL_QUEST_COUNT; i++)
        {
            bool isComplete = false;
            // check ( quest_id : 1 )
            if(i == 1 && CheckQuest1())
            {
                isComplete = true;
            }
            else if(i == 2 && CheckQuest2())
            {
                isComplete = true;
            }
            else if(i == 3 && CheckQuest3())
            {
                isComplete = true;
            }
            else if(i == 4 && CheckQuest4())
            {
                isComplete = true;
            }
            else if(i == 5 && CheckQuest5 ())
            {
                isComplete = true;
            }

            // A quest already recorded as complete is excluded even when its condition still
            // holds.
            if(ReadIsCompleteQuest(i))
            {
                isComplete = false;
            }

            if (isComplete) completeQuestIds.Add (i);

        }

        for (int i = 0; i < completeQuestIds.Count; i++)
            print ("Completed Quest IDs : " + completeQuestIds[i]);

        return (int[])completeQuestIds.ToArray(typeof(int));
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    // Local Static method
    private static bool CheckQuest1()
    {
        if(Application.loadedLevelName.Equals("BattleScene") &&  DungeonBattleController.load_dungeon_id == 1 && GameDB.gold >= 10000)
        {
            return true;
        }
        return false;
    }

    private static bool CheckQuest2()
    {
        // Greater than 5 requires at least six kills in a row: a count of 6 passes, but 5 does
        // not.
        if (Application.loadedLevelName.Equals("BattleScene") && DungeonBattleController.load_dungeon_id == 1 && successive_skull_kill_count_for_quest_2 > 5)
        {
            return true;
        }
        return false;
    }

    private static bool CheckQuest3()
    {
        if (Application.loadedLevelName.Equals("BattleScene") && DungeonBattleController.load_dungeon_id == 2 && DungeonBattleController.boss_kill_count_for_quest_3 >= 10)
        {
            return true;
        }
        return false;
    }

    private static bool CheckQuest4()
    {
        // Passes only in dungeon 1, when no monster change has happened and at least 20 meters
        // have been covered.
        if (Application.loadedLevelName.Equals("BattleScene") && DungeonBattleController.load_dungeon_id == 1 && DungeonBattleController.monster_change_count_for_quest_4 == 0 && DungeonBattleController.meter >= 20)
        {
            return true;
        }
        return false;
    }

    private static bool CheckQuest5()
    {
        // Unlike the other checks, this one does not depend on the current scene or dungeon.
        if(successive_visit_count_for_quest_5 >= 7)
        {
            return true;
        }
        return false;
    }

    #region Key Value Method
    public static bool ReadIsCompleteQuest ( int quest_id )
    {
        // A quest with no stored flag reads as not complete.
        return KpDB.ReadBool ( "is_complete_quest_" + quest_id, false );
    }
    
    public static void WriteAsCompleteQuest ( int quest_id )
    {
        KpDB.Write ( "is_complete_quest_" + quest_id, true );
    }

    public static void ClearAllCompleteQuestForTest ( )
    {
        for (int i = 1; i <= TOTAL_QUEST_COUNT; i++)
        {
            // Resetting each flag to false lets every met quest be reported again.
            KpDB.Write ( "is_complete_quest_" + i, false );
        }
    }
    
    public static int successive_skull_kill_count_for_quest_2
    {
        get
        {
            return KpDB.ReadInt ( "successive_skull_kill_count_for_quest_2", 0 );
        }
        set
        {
            KpDB.Write ( "successive_skull_kill_count_for_quest_2", value );
        }
    }

    public static int review_count_for_quest_3
    {
        get
        {
            return KpDB.ReadInt ( "review_count_for_quest_3", 0 );
        }
        set
        {
            KpDB.Write ( "review_count_for_quest_3", value );
        }
    }

    public static int successive_visit_count_for_quest_5
    {
        get
        {
            return KpDB.ReadInt("successive_visit_count_for_quest_5", 0);
        }
        set
        {
            KpDB.Write("successive_visit_count_for_quest_5", value);
            Debug.Log ( "Quest 5 : " + value );
        }
    }
    #endregion
    
    public static string GetQuestName ( int quest_id )
    {
        // The name comes from the localization key "QUEST_" plus the id.
        return KpExtendedMethod.Tr ( "QUEST_" + quest_id );
    }
    
}
