/*
 * Plays the map scene through Play's command driver and checks its settings box, notice box,
 * translated and saved-number labels, and screen capturer. Each test checks saved player state,
 * object activity, label text and console output. Play.Start wipes saved state and reloads the
 * scene, so the only thing a test can leak into the next is a static field such as Engine.quit.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	[Fact]
	public void SettingsFlipMusicAndSoundCloseAndQuit()
	{
		Play.Start("MapScene", "notice_id=1");
		string output = Play.Run("click music_button");

		Assert.Equal(0, Play.Saved("music_on"));
		Assert.True(Play.Find("icon_music").activeSelf);
		Assert.False(Play.Find("icon_music_mute").activeSelf);
		Assert.Equal("ON", Play.Text("music_text"));
		Assert.Contains("Sound stopped: KpMusicPlayer", output);

		// A second music click puts music_on back to 1 and prints the music sound, then a sound
		// click saves sound_on as 0.
		output = Play.Run("click music_button", "click sound_button");

		Assert.Contains("Sound: music", output);
		Assert.Equal(1, Play.Saved("music_on"));
		Assert.Equal(0, Play.Saved("sound_on"));
		Assert.True(Play.Find("icon_sound").activeSelf);
		Assert.Equal("ON", Play.Text("sound_text"));

		Play.Run("click quit_button", "click SettingBox/yn_box/yes_button");
		Assert.True(Engine.quit);
		// Engine.quit is static and outlives this test, so it is cleared before the box is closed.
		Engine.quit = false;

		Play.Run("click SettingBox/close_button");
		Assert.Null(Play.Find("SettingBox"));
	}

	[Fact]
	public void NoticeShowsUntilDoNotShowAgain()
	{
		Play.Start("MapScene");

		Assert.True(Play.Find("notice_box").activeInHierarchy);
		Assert.Equal("Notice", Play.Text("notice_msg_box/title_text"));
		Assert.StartsWith("Welcome, tamer!", Play.Typed("notice_msg_box"));

		Play.Run("click notice_msg_box/no_button");

		Assert.Equal(GameInfo.CURR_NOTICE_ID, Play.Saved("notice_id"));
		Assert.False(Play.Find("notice_box").activeSelf);

		// Loading through Run keeps saved state, unlike Start, so the stored notice id keeps the
		// box hidden on reload.
		Play.Run("load MapScene");
		Assert.False(Play.Find("notice_box").activeSelf);
	}

	[Theory]
	[InlineData("en-US", "", "Map", "0")]
	[InlineData("ko-KR", "successive_visit_count_for_quest_5=7", "지도", "7")]
	public void LabelsShowTheirTranslationAndSavedNumber(string culture, string saved, string translated, string number)
	{
		Play.Start("MapScene", saved, culture);

		Assert.Equal(translated, Play.Text("SimpleTranslate"));
		Assert.Equal(number, Play.Text("SimpleReadIntFromDB"));
	}

	[Fact]
	public void ScreenCapturerWritesABlankShotOnceEnabled()
	{
		Play.Start("MapScene");
		Play.Run("click capture_button");
		Assert.Empty(Directory.GetFiles(".", "Capture_*"));

		// Capturing writes a file only once the capturer is enabled. The single shot must begin
		// with the PNG signature, and it is deleted so the next run starts with none.
		Play.Run("enable DevScreenCapturer", "click capture_button");

		string shot = Directory.GetFiles(".", "Capture_*").Single();
		Assert.True(Play.Find("capture_button").activeSelf);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(shot).Take(4));
		File.Delete(shot);
	}
}
