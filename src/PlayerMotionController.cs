/*
 * Plays the player's battle feedback: sounds go through the scene's music player, found by tag,
 * and visual effects go through shake, fade-out and blink components added at wake. The Play
 * methods set the effect parameters every time before starting, because the attack and damage
 * motions all share one SimpleShake instance.
 */
using UnityEngine;

public class PlayerMotionController : MonoBehaviour {

    private KpMusicPlayer music_player;
    private tk2dSprite sprite;

    private SimpleFadeOut fade_out_anim;
    private SimpleShake shake_anim;
    private Blinkable blink_anim;

    private void Awake ()
    {
        music_player = GameObject.FindWithTag ( "MUSIC_PLAYER" ).GetComponent<KpMusicPlayer> ( );

        // Shake Anim			
        gameObject.AddComponent<SimpleShake> ( );
        shake_anim = GetComponent<SimpleShake> ( );
        // Each effect is added with play_on_awake off, so it runs only when a Play method starts
        // it.
        shake_anim.play_on_awake = false;

        // Fade Out anim
        gameObject.AddComponent<SimpleFadeOut> ( );
        fade_out_anim = GetComponent<SimpleFadeOut> ( );
        fade_out_anim.play_on_awake = false;

        // Blink Anim
        gameObject.AddComponent<Blinkable> ( );
        blink_anim = GetComponent<Blinkable> ( );
        blink_anim.play_on_awake = false;

    }

    public void PlayWin ()
    {
        music_player.PlaySound ( "win" );
    }
    public void PlayLose ()
    {
        music_player.PlaySound ( "lose" );
        fade_out_anim.del_alpha = 0.03f;
        fade_out_anim.Play ( );
    }
    public void PlayMagicAttack ()
    {
        shake_anim.shake_count = 2;
        shake_anim.shake_delay = 0.1f;
        shake_anim.shake_width = 0.3f;
        shake_anim.Play ( );
    }
    public void PlayBodyAttack ()
    {
        shake_anim.shake_count = 2;
        shake_anim.shake_delay = 0.1f;
        shake_anim.shake_width = 0.3f;
        shake_anim.Play ( );
    }
    public void PlayDamage ()
    {
        print ( "dam" );
        // Damage uses ten fast, narrow shakes, while both attack motions use two slower, wider
        // ones.
        shake_anim.shake_count = 10;
        shake_anim.shake_delay = 0.03f;
        shake_anim.shake_width = 0.07f;
        shake_anim.Play ( );
    }
}
