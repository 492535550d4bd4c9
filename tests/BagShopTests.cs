/*
 * Most tests here start a scene through the Play host from a key=value saved-state string, run
 * click commands, and check saved values, shown texts, typed messages and logged sounds. Together
 * they cover the navigation bar's scene loading, using and selling bag items and eggs, item sell
 * prices, and the shop's gold, gem and paid purchases.
 */
using UnityEngine;
using Xunit;

public class BagShopTests
{
	[Fact]
	public void NavigationButtonsLoadTheirScenesButNotTheLoadedOne()
	{
		Play.Start("MapScene", "notice_id=1");
		// Each lower-cased button name loads the scene of the same name with "Scene" appended, for
		// example map_button loads MapScene.
		foreach (string scene in new[] { "Collection", "Shop", "Agit", "Map" }) {
			Play.Run("click " + scene.ToLower() + "_button");
			Assert.Equal(scene + "Scene", Application.loadedLevelName);
		}
		// The loop ended on Map, so this click targets the loaded scene; finding the same bar
		// object afterwards shows that the scene was not reloaded.
		GameObject bar = Play.Find("GlobalNavigationBar");
		Play.Run("click map_button");
		Assert.Same(bar, Play.Find("GlobalNavigationBar"));
	}

	[Fact]
	public void UsingAnItemFromTheBagHealsThePet()
	{
		// Two small potions (item 1), with pet slot 1 holding monster 2 at 10 HP.
		Play.Start("AgitScene", "battle_item_1_remain_count=2 pet_box_1=2 monster_2_curr_hp=10");
		int uses = 0;
		// Counts calls of the bar's use callback, so the test can check that it fires once per
		// use.
		Play.Find("GlobalNavigationBar").GetComponent<GlobalNavigationBar>().on_bag_item_use = () => ++uses;
		Play.Run("click bag_button");

		Assert.Equal("Small HP Potion", Play.Text("bag(Clone)/name_text"));
		Assert.Equal("x2", Play.Text("bag(Clone)/count_text"));

		Play.Run("click use_button");

		// One potion is spent (2 to 1), the pet goes from 10 to 40 HP, the callback runs once and
		// the bag closes.
		Assert.Equal(1, Play.Saved("battle_item_1_remain_count"));
		Assert.Equal(40, Play.Saved("monster_2_curr_hp"));
		Assert.Equal(1, uses);
		Assert.Null(Play.Find("bag(Clone)"));
	}

	[Theory]
	[InlineData(Item.SMALL_HP_ITEM_ID, 10)]
	[InlineData(Item.LARGE_HP_ITEM_ID, 90)]
	public void ItemSellPriceIsATenthOfItsPriceInGold(int item_id, int sell_price)
	{
		// A sell price of 10 for the small potion means a gold price of 100, and 90 for the large
		// one means 900.
		Assert.Equal(sell_price, Item.GetItem(item_id).sell_price);
	}

	[Fact]
	public void AnEggHatchesWhenUsedAndGivesItsPriceWhenSold()
	{
		Play.Start("AgitScene", "egg_5_remain_count=2 gold=10");
		// Opens the bag, uses (hatches) the first egg, then reopens the bag to see the remaining
		// one.
		Play.Run("click bag_button", "click use_button", "click bag_button");

		Assert.Equal(1, Play.Saved("monster_10_capture_count"));
		Assert.Equal("Sky Egg", Play.Text("bag(Clone)/name_text"));
		Assert.Equal("x1", Play.Text("bag(Clone)/count_text"));

		Play.Run("click sell_button");

		Assert.Equal(0, Play.Saved("egg_5_remain_count"));
		// 10 starting gold plus the egg's 500 gives 510.
		Assert.Equal(510, Play.Saved("gold"));
		Assert.Equal("510", Play.Text("gold_text"));
	}

	[Fact]
	public void BagItemWithNeitherItemNorEggIsUnknown()
	{
		BagItem bag_item = new GameObject("entry").AddComponent<BagItem>();
		bag_item.remain_count = 5;
		// Calling Use on an entry that was given neither an item nor an egg leaves it unknown, and
		// the 5 set above is not what it then reports.
		bag_item.Use();

		Assert.Equal(BagItem.BagItemType.UNKNOWN, bag_item.bag_item_type);
		Assert.Equal(-1, bag_item.remain_count);
		Assert.Equal(-1, bag_item.sell_price);
		Assert.Equal("", bag_item.bag_item_name);
	}

	[Fact]
	public void BuyingForGoldChargesThePriceAndGivesTheProduct()
	{
		Play.Start("ShopScene", "gold=600");
		string output = Play.Run("click gold_product/button", "click yn_box/yes_button");

		// 600 minus the 500 price leaves 100 gold.
		Assert.Equal(100, Play.Saved("gold"));
		Assert.Equal(10, Play.Saved("stamina"));
		Assert.Equal("10", Play.Text("stamina_text"));
		Assert.Equal("Thank you for your purchase!", Play.Typed("ok_box"));
		Assert.Contains("Sound: ProductBox", output);

		Play.Run("click ProductBox/close_button");
		Assert.Null(Play.Find("ProductBox"));
	}

	[Fact]
	public void ShopRefusesTooLittleGoldOrGemsAndGivesMoneyProductsOnlyWhenPaid()
	{
		// 499 gold is one short of the 500 that the gold product costs.
		Play.Start("ShopScene", "gold=499 gem=9");
		Play.Run("click gold_product/button");
		Assert.Equal("You do not have enough gold.", Play.Typed("ok_box"));
		Play.Run("click ok_box/yes_button", "click gem_product/button");
		Assert.Equal("You do not have enough gems.", Play.Typed("ok_box"));

		Play.Run("click dollar_product/button", "click yn_box/yes_button");
		// Without a paid answer from the store, the dollar product gives nothing, so gems stay at
		// 9.
		Assert.Equal(9, Play.Saved("gem"));

		// Makes the store report purchases as paid; the finally resets it so later tests see
		// unpaid purchases again.
		Store.AnswerPaidForTest(true);
		try {
			Play.Run("click dollar_product/button", "click yn_box/yes_button");
		} finally {
			Store.AnswerPaidForTest(false);
		}
		// 9 gems plus the product's 55 gives 64, and the gold is untouched.
		Assert.Equal(64, Play.Saved("gem"));
		Assert.Equal(499, Play.Saved("gold"));
	}
}
