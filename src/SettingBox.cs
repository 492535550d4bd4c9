/*
 * Settings panel that toggles the stored music and sound flags, closes itself, or asks for
 * confirmation before quitting the application. All four buttons share OnButtonClick, which is
 * subscribed in OnEnable and removed in OnDisable. Each flag change is followed by Refresh so
 * icons and labels track the stored flags.
 */
using UnityEngine;

public class SettingBox : MonoBehaviour 
{
	public GameObject icon_music;
	public GameObject icon_music_mute;
	public GameObject icon_sound;
	public GameObject icon_sound_mute;

	public tk2dUIItem music_button;
	public tk2dUIItem sound_button;
	public tk2dUIItem close_button;
	public tk2dUIItem quit_button;

	public tk2dTextMesh music_text;
	public tk2dTextMesh sound_text;

	public KpMessageBox yn_box;

	KpMusicPlayer music_player;
	
	void Awake()
	{
		// Needs an object tagged MUSIC_PLAYER with a KpMusicPlayer component in the scene when
		// this panel wakes.
		music_player = GameObject.FindWithTag("MUSIC_PLAYER").GetComponent<KpMusicPlayer>();
	}
	
	void OnEnable()
	{
		music_button.OnClickUIItem += OnButtonClick;
		sound_button.OnClickUIItem += OnButtonClick;
		close_button.OnClickUIItem += OnButtonClick;
		quit_button.OnClickUIItem += OnButtonClick;
	}
	
	void OnDisable()
	{
		music_button.OnClickUIItem -= OnButtonClick;
		sound_button.OnClickUIItem -= OnButtonClick;
		close_button.OnClickUIItem -= OnButtonClick;
		quit_button.OnClickUIItem -= OnButtonClick;
	}
	
	void Start()
	{
		Refresh();
	}
	
	void OnButtonClick(tk2dUIItem item)
	{
		if(item == music_button)
		{
			KpDB.MusicOn = !KpDB.MusicOn;
			Refresh();
			// Playback follows the new flag: on resumes the last track, off stops everything.
			if(KpDB.MusicOn)
			{
				music_player.PlayLastMusic();
			}
			else
			{
				music_player.StopAll();
			}
		}
		else if(item == sound_button)
		{
			KpDB.SoundOn = !KpDB.SoundOn;
		    Refresh();
		}
		else if(item == close_button)
		{
			Destroy(gameObject);
		}
		else if(item == quit_button)
		{
			KpMessageBox.Show(yn_box, "QUIT".Tr(), "ARE_YOU_SURE_QUIT".Tr(), Quit);
		}
    }
	
	void Quit()
	{
		Application.Quit();
	}
	
	public void Refresh()
	{
		bool music_on = KpDB.MusicOn;
		bool sound_on = KpDB.SoundOn;
		// Every element shows the opposite of its flag: with music on, the mute icon is active and
		// the label reads OFF.
		icon_music.SetActive(!music_on);
		icon_music_mute.SetActive(music_on);
		
		icon_sound.SetActive(!sound_on);
		icon_sound_mute.SetActive(sound_on);
		
		music_text.text = music_on ? "OFF" : "ON";
		music_text.Commit();
		
		sound_text.text = sound_on ? "OFF" : "ON";
		sound_text.Commit();
	}
}
