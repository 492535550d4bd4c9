/*
 * Presents one bag entry through a single interface by forwarding to whichever Item or Egg
 * component shares its GameObject. Awake caches both lookups, and every property and Use check
 * item first, so an object carrying both behaves as an Item.
 */
using UnityEngine;

public class BagItem : MonoBehaviour 
{
	public enum BagItemType 
	{
		ITEM,
		EGG,
		EQUIPMENT,
		UNKNOWN
	};
	
	[HideInInspector]
	public Item item;
	[HideInInspector]
	public Egg egg;
	
	void Awake()
	{
		item = GetComponent<Item>();
		egg = GetComponent<Egg>();
	}
	
	/// <summary>
	/// Only ITEM, EGG or UNKNOWN come back from here.
	/// </summary>
	public BagItemType bag_item_type
	{
		get
		{
			if(item != null)
			{
				return BagItemType.ITEM;
			}
			else if(egg != null)
			{
				return BagItemType.EGG;
			}
			return BagItemType.UNKNOWN;    
		}
	}
	
	public string bag_item_name
	{
		get
		{
			if(item != null)
			{
				return item.item_name;
			}
			else if(egg != null)
			{
				return egg.egg_name;
			}
			return string.Empty;     
		}
	}
	
	public string desc
	{
		get
		{
			if(item != null)
			{
				return item.desc;
			}
			else if(egg != null)
			{
				return egg.desc;
			}
			return string.Empty;     
		}
	}
	
	public int remain_count
	{
		get
		{
			if(item != null)
			{
				return item.remain_count;
			}
			else if(egg != null)
			{
				return egg.remain_count;
			}
			// -1 marks an object with neither component, and setting the count on such an object
			// changes nothing.
			return -1;     
		}
		
		set
		{
			if(item != null)
			{
				item.remain_count = value;
			}
			else if(egg != null)
			{
				egg.remain_count = value;
			}
		}
	}
	
	public int sell_price
	{
		get
		{
			if(item != null)
			{
				return item.sell_price;
			}
			else if(egg != null)
			{
				return egg.sell_price;
			}
			return -1;     
		}
	}
	
	public void Use()
	{
		if(item != null)
		{
			item.Use();
		}
		else if(egg != null)
		{
			egg.Use();
		}
	}
}
