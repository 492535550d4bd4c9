/*
 * Puts a Monster into this object's KpSlot and sets its look from its capture state and health.
 * Load must run before Refresh, because Refresh reads the stored monster and its sprite. Refresh
 * can be called again later to redraw the slot after the monster's state changes.
 */
using UnityEngine;

public class MonsterSlot : MonoBehaviour {

	public GameObject dead_mark;
	public GameObject question_mark;
	public GameObject quest_monster_indicator;

	[HideInInspector]
	public KpSlot slot;

	private Monster monster;
	private tk2dSprite sprite;

	void Awake()
	{
		slot = GetComponent<KpSlot>();
	}

	public void Load(Monster mon)
	{
		monster = mon;
		monster.tag = "Untagged";

		// Fetched again so slot is set even if Load runs before Awake has.
		slot = GetComponent<KpSlot>();
		slot.Load(monster.gameObject);

		sprite = monster.GetComponent<tk2dSprite>();

		if (quest_monster_indicator != null) {
			quest_monster_indicator.SetActive(monster.quest_id != 0);
		}

		Refresh();
	}

	public void Refresh()
	{
		SimpleFloat floating = monster.gameObject.GetComponent<SimpleFloat>();

		// The float component is added only once, so repeated Refresh calls reuse it.
		if (floating == null) {
			monster.gameObject.AddComponent<SimpleFloat>();
			floating = monster.gameObject.GetComponent<SimpleFloat>();
			floating.move = 30;
			floating.speed = 0.001f;
		}

		if (monster.capture_count > 0) {
			question_mark.SetActive(false);

			// In the collection scene, a captured monster's float and colour are left unchanged,
			// whatever its health.
			if (!Application.loadedLevelName.Equals("CollectionScene")) {
				if (monster.curr_hp <= 0) {
					floating.move = 0;
					sprite.color = Color.gray;
				} else {
					floating.move = 30;
					floating.speed = 0.001f;
					sprite.color = Color.white;
				}
				if (dead_mark != null) {
					dead_mark.SetActive(monster.curr_hp <= 0);
				}
			}
		} else {
			// An uncaptured monster is a still black shape with a question mark.
			floating.move = 0;
			sprite.color = Color.black;
			question_mark.SetActive(true);
			if (dead_mark != null) {
				dead_mark.SetActive(false);
			}
		}
	}

}
