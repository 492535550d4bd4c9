/*
 * Backs a battle item loaded by id from a Resources prefab. GetItem instantiates "Items/Item" plus
 * the id and stamps item_id, which then keys the localized name, the description and the stored
 * remaining count. Use spends one of that count and applies the item to the monster found by
 * GameDB.PetId, either reviving it or adding the item's hp and mp.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public const int SMALL_HP_ITEM_ID = 1;
    public const int MID_HP_ITEM_ID = 2;
    public const int LARGE_HP_ITEM_ID = 3;
    public const int SMALL_MP_ITEM_ID = 4;
    public const int LARGE_MP_ITEM_ID = 5;
    public const int REVIVE_ITEM_ID = 6;
    public const int PET_COLLAR_ITEM_ID = 7;
    
    [HideInInspector]
    public int item_id;

    public enum PayType
    {
        GOLD,
        GEM,
    }
    public PayType pay_type;
    public int price;
    public int hp;
    public int mp;
    public int pet_collar;
    public bool is_revive_item;

    public string item_name
    {
        get{ return Language.Get("BATTLE_ITEM_" + item_id); }
    }
    public string desc
    {
        get{ return Language.Get("BATTLE_ITEM_" + item_id + "_DESC"); }
    }
    
    public int remain_count {
        get { return GameDB.ReadItemRemainCount ( item_id ); }
        set {
            print ("use" + value);
            KpDB.Write ( "battle_item_" + item_id + "_remain_count", value );
        }
    }
    /// <summary>
    /// Refunds a tenth of the price, truncated toward zero; gem prices are first scaled by 300. For
    /// example, a gold price of 250 sells for 25, and a gem price of 3 sells for 90.
    /// </summary>
    public int sell_price
    {
        get
        {
            int result = 0;

            if (pay_type == PayType.GOLD)
            {
                result = (int)(price * 0.1f);
            }
            if (pay_type == PayType.GEM)
            {
                result = (int)(price * 300 * 0.1f);
            }

            return result;
        }
    }

    public void Use ()
    {
        // Reads the stored count and writes it back one lower through the setter.
        remain_count--;

        Monster monster = Monster.GetMonster ( GameDB.PetId );

        if ( is_revive_item )
        {
            monster.Revive ( );
        }
        else
        {
            monster.curr_hp += hp;
            monster.curr_mp += mp;
        }

        Destroy ( monster.gameObject );
    }
    
    public static Item GetItem ( int item_id )
    {
        Object item_load = Resources.Load( "Items/Item" + item_id );
        
        if ( item_load != null )
        {
            Item item = ( Instantiate( item_load ) as GameObject ).GetComponent<Item> ( );
            item.item_id = item_id;
            return item;
        }
        // Returned when no prefab exists at that path.
        return null;
    }
}
