/*
 * Activates its object and shows the sprite named after the type, e.g. battle_type_WATER.
 */
using UnityEngine;

public class BattleTypeIcon : MonoBehaviour
{
	// 속성 아이콘을 보인다.
	public void SetIcon(Monster.BattleType battle_type)
	{
		gameObject.SetActive(true);
		GetComponent<tk2dSprite>().SetSprite("battle_type_" + battle_type);
	}
}
