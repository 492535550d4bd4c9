/*
 * Drives the collection scene from a shared saved state and checks the opened view, selecting an
 * uncaptured monster, and selling and taming along with the refusals for each. The TypeWriter's
 * line breaking and the KpProgressBar's animation are checked on their own objects, with time
 * advanced by Engine.Run.
 */
using UnityEngine;
using Xunit;

public class CollectionTests
{
	/// <summary>
	/// 100 gold, three of monster 1 and one of monster 2, one pet collar (battle item 7), and pet
	/// slot 1 holding monster 2.
	/// </summary>
	const string SAVED = "gold=100 monster_1_capture_count=3 monster_2_capture_count=1 battle_item_7_remain_count=1 pet_box_1=2";

	[Fact]
	public void OpenShowsTheFirstMonsterAndPickShowsAnUncapturedOne()
	{
		Play.Start("MapScene", SAVED);
		string output = Play.Run("click collection_button");

		Assert.Contains("AdMob: banner ad", output);
		// With two species captured, the collection bar reads 20%.
		Assert.Equal("20%", Play.Text("CollectionSceneController/collection_bar/value_text"));
		Assert.Equal("Flamepup : Woof! My tail is on fire!", Play.Typed("greet_box"));
		Assert.Equal("battle_type_FIRE", Play.Find("battle_type_icon").GetComponent<tk2dSprite>().sprite_name);
		Assert.Equal("x3", Play.Text("capture_count_text"));
		Assert.True(Play.Find("CollectionSceneController/sell_button").activeInHierarchy);
		Assert.False(Play.Find("image_question").activeSelf);

		// Slot 3 shows a monster that has no capture count in the saved state.
		Play.Run("click monster_slot_3/button");

		Assert.Equal("Capture method : Found in the Hunting Ground.", Play.Typed("greet_box"));
		// An uncaptured monster is drawn as a black silhouette, with a question image, no type
		// icon, hidden sell and tame buttons, and an empty count text.
		Assert.Equal(Color.black, Play.Find("monster_container").GetComponentInChildren<Monster>().GetComponent<tk2dSprite>().color);
		Assert.True(Play.Find("image_question").activeSelf);
		Assert.False(Play.Find("battle_type_icon").activeSelf);
		Assert.False(Play.Find("CollectionSceneController/sell_button").activeSelf);
		Assert.False(Play.Find("tame_button").activeSelf);
		Assert.Equal("", Play.Text("capture_count_text"));
		Assert.True(Play.Find("monster_slot_3/question_mark").activeSelf);
		// The clicked highlight moves from slot 1, the one shown on open, to slot 3.
		Assert.True(Play.Find("monster_slot_3/clicked_sprite").activeSelf);
		Assert.False(Play.Find("monster_slot_1/clicked_sprite").activeSelf);
	}

	[Fact]
	public void SellGivesThePriceUntilOneIsLeft()
	{
		Play.Start("CollectionScene", SAVED);
		string output = Play.Run("click sell_button", "click yn_box/yes_button");

		// 100 gold plus the 300 sell price gives 400, and the count drops from 3 to 2.
		Assert.Equal(400, Play.Saved("gold"));
		Assert.Equal(2, Play.Saved("monster_1_capture_count"));
		Assert.Equal("x2", Play.Text("capture_count_text"));
		Assert.Equal("400", Play.Text("gold_text"));
		Assert.Contains("Sound: cash", output);
		Assert.Equal("Thanks", Play.Text("ok_box/title_text"));

		Play.Run("click ok_box/yes_button", "click sell_button", "click yn_box/yes_button");

		Assert.Equal(1, Play.Saved("monster_1_capture_count"));
		// At one capture left, the count text is empty rather than showing x1.
		Assert.Equal("", Play.Text("capture_count_text"));
	}

	[Fact]
	public void TameUsesACollarAndFillsTheFirstEmptySlot()
	{
		Play.Start("CollectionScene", SAVED);
		string output = Play.Run("click tame_button", "click yn_box/yes_button");

		// The collar is used up, slot 1 keeps monster 2, and monster 1 goes into slot 2, the first
		// empty slot.
		Assert.Equal(0, Play.Saved("battle_item_7_remain_count"));
		Assert.Equal(2, Play.Saved("pet_box_1"));
		Assert.Equal(1, Play.Saved("pet_box_2"));
		Assert.Equal("Flamepup", Play.Text("ok_box/title_text"));
		Assert.Equal("is now your pet!", Play.Typed("ok_box"));
		Assert.Contains("Sound: use_item", output);
	}

	/// <summary>
	/// Each row hits one refusal: selling the last capture, taming a monster already in a slot,
	/// taming with all three slots full, and taming without a collar.
	/// </summary>
	[Theory]
	[InlineData("monster_1_capture_count=1", "sell_button", "Sorry", "You cannot sell your last one of a monster.")]
	[InlineData("monster_1_capture_count=2 pet_box_3=1", "tame_button", "Tame", "This monster is already your pet.")]
	[InlineData("monster_1_capture_count=2 pet_box_1=2 pet_box_2=3 pet_box_3=4 battle_item_7_remain_count=1", "tame_button", "Sorry", "Your pet box is full.")]
	[InlineData("monster_1_capture_count=2", "tame_button", "Sorry", "You need a pet collar to tame a monster.")]
	public void RefusalsShowAnOkBoxInsteadOfTheConfirmation(string saved, string button, string title, string message)
	{
		Play.Start("CollectionScene", saved);
		Play.Run("click " + button);

		// On a refusal the yes/no confirmation stays hidden and only the ok box appears.
		Assert.False(Play.Find("yn_box").activeSelf);
		Assert.Equal(title, Play.Text("ok_box/title_text"));
		Assert.Equal(message, Play.Typed("ok_box"));
	}

	/// <summary>
	/// Under ko-KR the text breaks after each space that follows a ten-letter word, while en-US
	/// keeps it on one line; in both languages a backquote becomes a line break.
	/// </summary>
	[Theory]
	[InlineData("en-US", "aaaaaaaaaa bbbbbbbbbb cccccccccc", "aaaaaaaaaa bbbbbbbbbb cccccccccc")]
	[InlineData("ko-KR", "aaaaaaaaaa bbbbbbbbbb cccccccccc", "aaaaaaaaaa \nbbbbbbbbbb \ncccccccccc")]
	[InlineData("en-US", "first`second", "first\nsecond")]
	public void TypeWriterWrapsLinesForTheLanguageAndBreaksAtBackquotes(string culture, string message, string typed)
	{
		Play.Start("AgitScene", "", culture);
		TypeWriter type_writer = new GameObject("type_writer").AddComponent<TypeWriter>();
		type_writer.text_mesh = type_writer.gameObject.AddComponent<tk2dTextMesh>();
		type_writer.Play(message);

		// After one delay, two characters are shown.
		Engine.Run(type_writer.type_writer_delay);
		Assert.Equal(typed.Substring(0, 2), type_writer.text_mesh.text);
		// Running the delay once per typed character is enough for the whole text to be shown.
		Engine.Run(type_writer.type_writer_delay * typed.Length);
		Assert.Equal(typed, type_writer.text_mesh.text);
	}

	[Theory]
	[InlineData(0f, 0.5f)]
	[InlineData(1f, 0.2f)]
	public void ProgressBarAnimationStepsTowardsItsValueAndEndsOnIt(float from, float to)
	{
		Play.Start("AgitScene");
		KpProgressBar bar = Play.Find("collection_bar").GetComponent<KpProgressBar>();
		tk2dUIProgressBar progress_bar = bar.GetComponent<tk2dUIProgressBar>();
		progress_bar.Value = from;
		bar.SetValue(to, 1, true);

		// At 0.1 seconds the value must lie strictly between the start and the target, at least
		// 0.03 from each, so the bar has moved but not yet finished.
		Engine.Run(0.1f);
		Assert.InRange(progress_bar.Value, System.Math.Min(from, to) + 0.03f, System.Math.Max(from, to) - 0.03f);
		Engine.Run(1f);
		// Another second later the bar ends exactly on the target value.
		Assert.Equal(to, progress_bar.Value);
	}
}
