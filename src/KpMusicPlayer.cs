using UnityEngine;

/// <summary>
/// Plays the scene's music from its AudioSource while music is on, and named sounds from
/// Resources/Sounds while sound is on.
/// </summary>
public class KpMusicPlayer : MonoBehaviour
{
	AudioSource music;

	public bool SoundOn
	{
		get { return KpDB.SoundOn; }
	}

	void Awake()
	{
		music = GetComponent<AudioSource>();
	}

	void Start()
	{
		PlayLastMusic();
	}

	public void PlaySound(string sound_name)
	{
		if (KpDB.SoundOn) {
			AudioSource.PlayClipAtPoint(Resources.Load("Sounds/" + sound_name) as AudioClip, transform.position);
		}
	}

	public void PlayLastMusic()
	{
		if (KpDB.MusicOn) {
			music.Play();
		}
	}

	public void StopAll()
	{
		music.Stop();
	}
}
