/*
 * Gives the bottom navigation bar its behaviour: the bag button opens a copy of the bag, and the
 * other four buttons change scene. Awake looks up the shared level loader and information bar by
 * tag, and OnEnable wires the five buttons to one click handler. A bag item use is passed on to
 * the on_bag_item_use listener without the item. Refresh redraws the collection progress bar from
 * the saved capture count.
 */
using UnityEngine;

public class GlobalNavigationBar : MonoBehaviour {

	public delegate void OnBagItemUse();
	public OnBagItemUse on_bag_item_use;

	public tk2dUIItem collection_button;
	public tk2dUIItem bag_button;
	public tk2dUIItem shop_button;
	public tk2dUIItem map_button;
	public tk2dUIItem agit_button;

	public KpProgressBar collection_bar;

	public Bag bag;

	private KpLevelLoader level_loader;
	private GlobalInformationBar global_info_bar;

	void Awake()
	{
		level_loader = GameObject.FindWithTag("LEVEL_LOADER").GetComponent<KpLevelLoader>();
		global_info_bar = GameObject.FindWithTag("GIB").GetComponent<GlobalInformationBar>();
	}

	void Start()
	{
		Refresh();
	}

	void OnEnable()
	{
		collection_button.OnClickUIItem += OnButtonClick;
		bag_button.OnClickUIItem += OnButtonClick;
		shop_button.OnClickUIItem += OnButtonClick;
		map_button.OnClickUIItem += OnButtonClick;
		agit_button.OnClickUIItem += OnButtonClick;
	}

	void OnDisable()
	{
		collection_button.OnClickUIItem -= OnButtonClick;
		bag_button.OnClickUIItem -= OnButtonClick;
		shop_button.OnClickUIItem -= OnButtonClick;
		map_button.OnClickUIItem -= OnButtonClick;
		agit_button.OnClickUIItem -= OnButtonClick;
	}

	void OnButtonClick(tk2dUIItem item)
	{
		if (item == bag_button) {
			// Each click opens a new copy of the bag prefab, so every press adds another bag to
			// the scene.
			Bag b = GameObject.Instantiate(bag.gameObject).GetComponent<Bag>();
			b.transform.position = new Vector3(0f, -0.15f, -70f);

			if (global_info_bar != null) {
				b.global_info_bar = global_info_bar;
			}
			// Routes item use through OnBagUse, so a listener on this bar hears about it without
			// the item being passed on.
			b.on_item_use = OnBagUse;
		} else {
			string scene_name = string.Empty;

			if (item == collection_button) {
				scene_name = "CollectionScene";
			} else if (item == shop_button) {
				scene_name = "ShopScene";
			} else if (item == map_button) {
				scene_name = "MapScene";
			} else if (item == agit_button) {
				scene_name = "AgitScene";
			}

			// Pressing the button for the scene that is already loaded does nothing, so the scene
			// is not reloaded.
			if (scene_name != Application.loadedLevelName) {
				level_loader.LoadLevel(scene_name);
			}
		}
	}

	/// <summary>
	/// The used item is ignored; listeners only learn that some item was used.
	/// </summary>
	void OnBagUse(Item item)
	{
		if (on_bag_item_use != null) {
			on_bag_item_use();
		}
	}

	public void Refresh()
	{
		RefreshCollectionBar();
	}

	private void RefreshCollectionBar()
	{
		int curr_val = GameDB.ReadTotalMonsterCaptureCount();
		// The goal is the sum of normal and special monsters, so capturing every monster of both
		// kinds fills the bar.
		int max_val = GameInfo.TOTAL_NORMAL_MONSTER_COUNT + GameInfo.TOTAL_SPECIAL_MONSTER_COUNT;

		collection_bar.SetValue(curr_val, max_val, false);
		collection_bar.SetPercentText(curr_val, max_val);
	}

}
