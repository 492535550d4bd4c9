using UnityEngine;

/// <summary>
/// Key-value store over PlayerPrefs; a bool is kept as 1 or 0.
/// </summary>
public static class KpDB
{
	public static void Write(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void Write(string key, bool value)
	{
		Write(key, value ? 1 : 0);
	}

	public static int ReadInt(string key, int default_value)
	{
		return PlayerPrefs.GetInt(key, default_value);
	}

	public static bool ReadBool(string key, bool default_value)
	{
		return ReadInt(key, default_value ? 1 : 0) != 0;
	}

	// 마지막으로 "다시 보지 않기"를 누른 공지 아이디
	public static int NoticeId
	{
		get { return ReadInt("notice_id", 0); }
		set { Write("notice_id", value); }
	}

	public static bool SoundOn
	{
		get { return ReadBool("sound_on", true); }
		set { Write("sound_on", value); }
	}

	public static bool MusicOn
	{
		get { return ReadBool("music_on", true); }
		set { Write("music_on", value); }
	}
}
