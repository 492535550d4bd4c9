/*
 * Plays a skill's animation between an attacking monster and a target. Load records both monsters,
 * their starting positions and the points where magic appears. Play then runs a coroutine that
 * shows each magic object in turn and places or tweens it according to magic_move_type. It calls
 * SimpleShake on the camera for strong skills and shakes the target after each magic unless the
 * skill targets the player. After the sequence, an optional effect is shown, then the callback
 * given to Load runs. Load must precede Play, and OnDestroy puts both monsters back at the
 * positions Load recorded.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

// 스킬 모션을 제어한다.
public class SkillMotionController : MonoBehaviour 
{
    public enum AttackerAction {
       MAGIC, 
       BODY
    }

    public enum MagicMoveType {
       POS_ENEMY, // 적의 위치
       POS_PLAYER, // 플레이어의 위치 
       SPIN_DIAGONAL, // 현재방향 기준 왼쪽대각
       DIAGONAL, // 왼쪽대각
       SPIN_ENEMY, // 적위치
       SPIN_PLAYER, // 자기 위치에서 한 바퀴
       FALL_DOWN, // 위에서 떨어짐
       PLAYER_TO_ENEMY, // 플레이어에서 적에게
       VAMPIRE // 뱀파이어의 동작
    }

    public enum MagicPosition {
        CENTER, // 가운데
        BOTTOM // 대상의 바닥
    }

    public delegate void OnPlayDone();
    /// <summary>
    /// Set by Load and invoked once at the end of _Play, after the effect time has passed.
    /// </summary>
    OnPlayDone on_play_done;
    
    public AttackerAction attacker_action;
    public MagicMoveType magic_move_type;
    public MagicPosition magic_position;

    public GameObject[] magics; // 스킬 매직
    public GameObject effect; // 스킬 이펙트
    public float magic_play_time = 0.3f; // 매직 재생 시간
    public float delay_between_magics = 0.5f; // 매직 간의 딜레이 시간
    /// <summary>
    /// Degrees added per 0.03-second step in _PlayRotate, so ten steps at 50 turn the magic 500
    /// degrees.
    /// </summary>
    public int spin_angle = 50; // 회전 속도
    public float effect_play_time = 0.5f; // 이펙트 재생 시간

    KpMusicPlayer music_player;
    Camera cam;

    Monster player;
    Monster target;
    Vector3 magic_player_pos; // 플레이어의 실제 매직 위치 
    Vector3 magic_target_pos; // 적의 실제 매직 위치
    Vector3 origin_player_pos;
    Vector3 origin_target_pos;

    int attack_dir;
    Skill skill;

    int magic_hit_done_count;
    int curr_magic_idx;

    void Awake()
    {
        music_player = GameObject.FindWithTag("MUSIC_PLAYER").GetComponent<KpMusicPlayer>();
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        skill = GetComponent<Skill>();
    }

    /// <summary>
    /// Restores both monsters in case the object is destroyed mid-motion, while a body lunge or
    /// damage shake has them displaced.
    /// </summary>
    void OnDestroy() {
        if (player != null)
            player.transform.position = origin_player_pos;

        if (target != null)
            target.transform.position = origin_target_pos;
    }
	
    // 스킬 모션을 플레이하는 상대 두 사람을 읽는다.
    public void Load(Monster player, Monster target, OnPlayDone callback) {
        this.player = player;
        on_play_done = callback;
        // These originals are where BODY attacks return the player and where OnDestroy puts both
        // monsters.
        origin_player_pos = player.transform.position;
        origin_target_pos = target.transform.position;
        magic_player_pos = player.gameObject.transform.position;
        // Magic points are 30 units lower on z than the monsters; effect placement reuses them.
        magic_player_pos.z -= 30;
        this.target = target;
        magic_target_pos = target.gameObject.transform.position;
        magic_target_pos.z -= 30;

        // BOTTOM lowers the target point by half the target's height, so a height of 2 moves it
        // down by 1.
        if(magic_position == MagicPosition.BOTTOM) {
            float height = KpHelper.GetAnyHeight(target.gameObject);
            magic_target_pos.y -= height * 0.5f;
        }

        // 1 when the player is left of the target, otherwise -1 (equal x included); it mirrors
        // rotations and offsets.
        attack_dir = magic_player_pos.x < magic_target_pos.x ? 1 : -1;
    }

    // 공격자의 모션을 플레이한다.
    IEnumerator _PlayAttackMotion()
    {
       if(attacker_action == AttackerAction.MAGIC) {
            // Tilts 45 degrees toward the target, then undoes it 0.1 seconds later, for a net
            // rotation of zero.
            player.transform.Rotate(Vector3.back * 45 * attack_dir);
            yield return new WaitForSeconds(0.1f);
            player.transform.Rotate(Vector3.forward * 45 * attack_dir);
       }
       else if(attacker_action == AttackerAction.BODY) {
            print("ATTACK!");
            // The lunge lands 0.5 units short of the target on the player's side and 5 lower on z;
            // target x 3 with attack_dir 1 gives x 2.5.
            Vector3 pos = origin_target_pos.Duplicate();
            pos.x += -0.5f * attack_dir;
            pos.z -= 5;
            player.transform.position = pos;
            yield return new WaitForSeconds(0.3f);
            player.transform.position = origin_player_pos;
       }
    }

    // 디펜서의 모션을 플레이한다.
    IEnumerator _PlayDamageMotion()
    {
        // Waits one frame before shaking.
        yield return null;

        if(!IsSelfTarget()) {
            // Ten alternating 0.3-unit moves at 0.03-second intervals; the even count leaves the
            // target where it started.
            int dir = 1;
            for(int i = 0;i < 10;i++) {
                target.transform.Translate(Vector3.right * dir * 0.3f);
                yield return new WaitForSeconds(0.03f);
                dir *= -1;
            }
        }
    }
 
    IEnumerator _PlayRotate() {
        // Captures which magic this rotation belongs to; rotation stops being applied once _Play
        // advances curr_magic_idx.
        int idx = curr_magic_idx;
        float wait = 0.03f;
        // Number of 0.03-second steps that fit in magic_play_time, truncated to an int.
        int loop = (int)(magic_play_time / wait);

        for(int i = 0;i < loop;i++) {
            if(idx == curr_magic_idx) {
                magics[idx].transform.Rotate(Vector3.forward * spin_angle);
                yield return new WaitForSeconds(wait);
            }
        }
    }

    // 모션을 플레이한다.
    public void Play() {
        // Load must have run first, since the coroutine reads player, target and the magic
        // positions.
        StartCoroutine(_Play());
    }

    IEnumerator _Play()
    {
        // Hides the effect and every magic so that only the current magic shows.
        if(effect != null) {
           effect.SetActive(false);
        }

        for(int i = 0;i < magics.Length;i++) {
           if(magics[i] != null)
              magics[i].SetActive(false);
        }

        curr_magic_idx = 0;
        while (curr_magic_idx < magics.Length)
        {
            // A null entry ends the sequence; later magics are skipped and the effect step
            // follows.
            if (magics[curr_magic_idx] == null)
                break;
            magics[curr_magic_idx].SetActive(true);

            // Plays this object's AudioSource for each magic, and only when sound is on.
            if (GetComponent<AudioSource>() != null && music_player.SoundOn) {
              GetComponent<AudioSource>().Play();
            }
            // The attack motion runs alongside the magic rather than before it.
            StartCoroutine(_PlayAttackMotion());
            
            // Each handler positions magics[curr_magic_idx]; tweened ones take magic_play_time, so
            // they arrive as the wait below ends.
            if (magic_move_type == MagicMoveType.POS_ENEMY)
                PlayPosEnemy();
            else if (magic_move_type == MagicMoveType.POS_PLAYER)
                PlayPosPlayer();
            else if (magic_move_type == MagicMoveType.SPIN_DIAGONAL)
                PlaySpinDiagonal();
            else if (magic_move_type == MagicMoveType.DIAGONAL)
                PlayDiagonal();
            else if (magic_move_type == MagicMoveType.SPIN_ENEMY)
                PlaySpinEnemy();
            else if (magic_move_type == MagicMoveType.SPIN_PLAYER)
                PlaySpinPlayer();
            else if (magic_move_type == MagicMoveType.FALL_DOWN)
                PlayFallDown();
            else if (magic_move_type == MagicMoveType.PLAYER_TO_ENEMY)
                PlayPlayerToEnemy();
            else if(magic_move_type == MagicMoveType.VAMPIRE)
                PlayVampire();

            // Strong skills shake the camera once per magic.
            if (skill.power_rank == Skill.PowerRank.STRONG)
                cam.GetComponent<SimpleShake>().Play();

            yield return new WaitForSeconds(magic_play_time);
            magics[curr_magic_idx].SetActive(false);

            // 디펜서는 매직이 도착할 때 까지 기다림.
            StartCoroutine(_PlayDamageMotion());

            // The delay applies only between magics; three magics at 0.3 play and 0.5 delay take
            // about 0.9 + 1.0 = 1.9 seconds before the effect.
            if(curr_magic_idx < magics.Length - 1)
                yield return new WaitForSeconds(delay_between_magics);

            curr_magic_idx++;
        }//while

        if (effect != null)
        {
            effect.SetActive(true);

            // Self-targeting types show the effect on the player, all others on the target.
            if (IsSelfTarget())
                effect.transform.position = magic_player_pos;
            else
                effect.transform.position = magic_target_pos;

            yield return new WaitForSeconds(effect_play_time);
        }
        
        // Runs only after the effect time, or directly after the magics if there is no effect.
        if(on_play_done != null) {
            print("SkillMotionController :  call on_play_done");
            on_play_done();
        }
    }

    /// <summary>
    /// These three types end at the player, so the damage shake is skipped and the effect is shown
    /// there.
    /// </summary>
    bool IsSelfTarget() {
        return magic_move_type == MagicMoveType.POS_PLAYER
            || magic_move_type == MagicMoveType.SPIN_PLAYER
            || magic_move_type == MagicMoveType.VAMPIRE;
    }

    // 적위치에서 재생
    void PlayPosEnemy()
    {
        magics[curr_magic_idx].transform.position = magic_target_pos;
    }

    // 플레이어 위치에서 재생
    void PlayPosPlayer()
    {
        magics[curr_magic_idx].transform.position = magic_player_pos;
    }

    // 대각선 재생
    void PlayDiagonal()
    {
        // Starts 8 units behind the target on the attacker's side and 5 above; target x 10 with
        // attack_dir 1 starts at x 2.
        KpHelper.SetPos(magics[curr_magic_idx],
            magic_target_pos.x - 8 * attack_dir,
            magic_target_pos.y + 5);
        HOTween.To(magics[curr_magic_idx].transform, magic_play_time,
           new TweenParms().Prop("position", magic_target_pos));
    }

    // 대각선-스핀 재생
    void PlaySpinDiagonal()
    {
        KpHelper.SetPos(magics[curr_magic_idx],
            magic_target_pos.x - 8 * attack_dir,
            magic_target_pos.y + 5);
        // Same path as PlayDiagonal, with the magic spinning during flight.
        StartCoroutine(_PlayRotate());

        HOTween.To(magics[curr_magic_idx].transform, magic_play_time,
           new TweenParms().Prop("position", magic_target_pos));
    }

    void PlaySpinEnemy()
    {
        magics[curr_magic_idx].transform.position = magic_target_pos;
        StartCoroutine(_PlayRotate());
    }

    void PlaySpinPlayer()
    {
        magics[curr_magic_idx].transform.position = magic_player_pos;
        StartCoroutine(_PlayRotate());
    }

    void PlayFallDown()
    {
        // Starts 5 units straight above the target and drops onto it.
        KpHelper.SetPos(magics[curr_magic_idx],
            magic_target_pos.x,
            magic_target_pos.y + 5);
        HOTween.To(magics[curr_magic_idx].transform, magic_play_time,
           new TweenParms().Prop("position", magic_target_pos));
    }

    void PlayPlayerToEnemy()
    {
        magics[curr_magic_idx].transform.position = magic_player_pos;
        HOTween.To(magics[curr_magic_idx].transform, magic_play_time,
           new TweenParms().Prop("position", magic_target_pos));
    }

    void PlayVampire()
    {
        // Travels from the target back to the player, the reverse of PLAYER_TO_ENEMY.
        magics[curr_magic_idx].transform.position = magic_target_pos;
        HOTween.To(magics[curr_magic_idx].transform, magic_play_time,
           new TweenParms().Prop("position", magic_player_pos));
    }

}
