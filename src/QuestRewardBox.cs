/*
 * Shows quest egg rewards one at a time and records each quest as claimed once confirmed.
 * GiveQuestEggsIfQuestSuccess queues the requested ids that are complete. LoadNext takes the front
 * id, and Refresh swaps in that quest's egg. Each OK click adds one to the egg's count, writes the
 * quest as complete and loads the next. The box destroys itself when nothing is complete or the
 * queue runs out.
 */
using UnityEngine;
using System.Collections;

public class QuestRewardBox : MonoBehaviour 
{
	public GameObject quest_reward_box;
	public GameObject egg_container;
	public tk2dUIItem ok_button;
	public tk2dTextMesh capture_hint_text;

	public AudioClip celebrate_sound;

	Egg egg;
	int curr_quest_id;
	ArrayList complete_quest_id_list = new ArrayList();

	void Awake()
	{
		if(GameInfo.IS_TEST_MODE)
		{
			Quest.ClearAllCompleteQuestForTest();
		}
    }
	
	public void GiveQuestEggsIfQuestSuccess(int[] targetQuestIds)
	{
		int[] complete_quest_ids = Quest.GetCompleteQuestIds();
		
		if(complete_quest_ids.Length > 0)
		{
			if(quest_reward_box != null)
			{
				quest_reward_box.SetActive(true);
			}
			
			// Only ids also in targetQuestIds are queued; if none match, LoadNext destroys the box
			// just after it was activated.
			complete_quest_id_list = new ArrayList();
			for(int index = 0; index < complete_quest_ids.Length; ++index)
			{
				int curr_complete_quest_id = complete_quest_ids[index];
				if(targetQuestIds.Contain(curr_complete_quest_id))
				{
					complete_quest_id_list.Add(curr_complete_quest_id);
				}
			}
			LoadNext();
		}
		else
		{
			Destroy(gameObject);			
		}       
	}
	
	void OnEnable()
	{
		ok_button.OnClickUIItem += OnButtonClick;
	}
	
	void OnDisable()
	{
	   ok_button.OnClickUIItem -= OnButtonClick;
	}
	
	void OnButtonClick(tk2dUIItem button)
	{
		if(button == ok_button)
		{
			egg.remain_count += 1;
			Quest.WriteAsCompleteQuest(curr_quest_id);
			LoadNext();
		}
	}
	
	public void LoadNext()
	{
		if(complete_quest_id_list.Count > 0)
		{
			curr_quest_id = (int)complete_quest_id_list[0];
			complete_quest_id_list.RemoveAt(0);
			Refresh();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void Refresh()
	{
		// Destroying the previous egg first keeps a single egg in the container.
		if(egg != null)
		{
		    Destroy(egg.gameObject);
		}
		egg = Egg.GetEggByQuestId(curr_quest_id);
		KpHelper.SetTransformContanierItem(egg_container, egg.gameObject, 1f);
			
		capture_hint_text.text =  ("CAPTURE_METHOD".Tr() + " : " + Quest.GetQuestName(curr_quest_id));
		capture_hint_text.Commit();
		
		if(KpDB.SoundOn)
		{
			AudioSource.PlayClipAtPoint(celebrate_sound, transform.position);
		}
    }
}
