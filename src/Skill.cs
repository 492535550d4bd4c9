/*
 * Represents a battle skill loaded by id from a "Skills/Skill" prefab. Load must come first: it
 * stores the caster and target, then ResetRandomPower rolls a power factor and fixes
 * current_apply_hp, current_apply_mp and power_rank from it, and then the SkillMotionController is
 * loaded. Play starts that motion. When the motion reports done, OnSkillMotionPlayDone passes this
 * skill to the callback given to Load.
 */
using UnityEngine;

public class Skill : MonoBehaviour {
    [HideInInspector]
    public PowerRank power_rank;
    [HideInInspector]
    public int skill_id;
    public Monster.BattleType battle_type;
    public int basic_cost_hp;
    public int basic_cost_mp;
    public int basic_apply_hp;
    public int basic_apply_mp;
    
    public string skill_name {
        get { return Language.Get ( "SKILL_" + skill_id ); }
    }

    public int current_cost_hp
    {
        get { return basic_cost_hp; }
    }
    public int current_cost_mp
    {
        get { return basic_cost_mp; }
    }

    private static readonly int RANDOM_POWER_MIN_PERCENT = 50;
    private static readonly int RANDOM_POWER_MAX_PERCENT = 120;

    private static float MON_BATTLE_WEIGHT_WIN  = 1.3f;
    private static float MON_BATTLE_WEIGHT_NORM = 0.9f;
    private static float MON_BATTLE_WEIGHT_LOSE = 0.45f;
    private static float SKILL_BATTLE_WEIGHT_WIN = 1.3f;
    private static float SKILL_BATTLE_WEIGHT_NORM = 1.0f;

    private float random_power;
    private Monster player;
    private Monster target;
    /// <summary>
    /// A negative basic_apply_hp means damage. Its size is scaled by how the caster's type fares
    /// against the target's, then by how the skill's own type fares, then by random_power; the
    /// caster's attack is added, the target's defence is subtracted, and the sign is restored. For
    /// example, -20 with a winning caster type and a neutral skill type gives 26, times 0.9 gives
    /// 23, plus attack 10 and minus defence 5 gives 28, returned as -28. A positive value only gets
    /// random_power and the caster's attack.
    /// </summary>
    public int random_current_apply_hp
    {
        get
        {            
            int hp = Mathf.Abs(basic_apply_hp);
            
            if (basic_apply_hp < 0)
            {
                // Needs player and target to be set; Load does this before ResetRandomPower reads
                // the value.
                float weight = Monster.battle_type_attack_weight_chart[(int)player.battle_type, (int)target.battle_type];
                if (weight > 0) hp = Mathf.RoundToInt (hp * MON_BATTLE_WEIGHT_WIN);
                else if(weight == 0) hp = Mathf.RoundToInt (hp * MON_BATTLE_WEIGHT_NORM);
                else if(weight < 0) hp = Mathf.RoundToInt (hp * MON_BATTLE_WEIGHT_LOSE);

                weight = Monster.battle_type_attack_weight_chart[(int)battle_type, (int)target.battle_type];
                if (weight > 0) hp = Mathf.RoundToInt (hp * SKILL_BATTLE_WEIGHT_WIN);
                else hp = Mathf.RoundToInt (hp * SKILL_BATTLE_WEIGHT_NORM);
            }

            hp = Mathf.RoundToInt ( hp * random_power );

            hp += player.curr_attack;
            if ( basic_apply_hp < 0 )
                hp -= target.curr_defence;

            if ( basic_apply_hp < 0 )
                hp *= -1;
            return hp;
        }
    }

    /// <summary>
    /// Follows the same steps as the HP value, using basic_apply_mp.
    /// </summary>
    public int random_current_apply_mp
    {
        get
        {            
            int mp = Mathf.Abs(basic_apply_mp);
            
            if (basic_apply_mp < 0)
            {
                float weight = Monster.battle_type_attack_weight_chart[(int)player.battle_type, (int)target.battle_type];
                if (weight > 0) mp = Mathf.RoundToInt (mp * MON_BATTLE_WEIGHT_WIN);
                else if(weight == 0) mp = Mathf.RoundToInt (mp * MON_BATTLE_WEIGHT_NORM);
                else if(weight < 0) mp = Mathf.RoundToInt (mp * MON_BATTLE_WEIGHT_LOSE);
                
                weight = Monster.battle_type_attack_weight_chart[(int)battle_type, (int)target.battle_type];
                if (weight > 0) mp = Mathf.RoundToInt (mp * SKILL_BATTLE_WEIGHT_WIN);
                else mp = Mathf.RoundToInt (mp * SKILL_BATTLE_WEIGHT_NORM);
            }
            
            mp = Mathf.RoundToInt ( mp * random_power );

            mp += player.curr_attack;
            if ( basic_apply_mp < 0 )
                mp -= target.curr_defence;

            if ( basic_apply_mp < 0 )
                mp *= -1;
            return mp;
        }
    }

    private SkillMotionController skill_motion;

    public int current_apply_hp;
    public int current_apply_mp;

    private void Awake ()
    {
        skill_motion = GetComponent<SkillMotionController> ( );
    }

    public void ResetRandomPower ()
    {
        // Range with int bounds excludes the upper bound, so this yields 85 to 100 percent, that
        // is, 0.85 to 1.00.
        random_power = UnityEngine.Random.Range ( 85, 101 ) * 0.01f;

        // Both results are computed once here and cached, so later reads of current_apply_hp and
        // current_apply_mp reflect the same roll.
        current_apply_hp = random_current_apply_hp;
        current_apply_mp = random_current_apply_mp;

        if ( random_power >= 0.9f )
        {
            power_rank = PowerRank.STRONG;
        }
        else if ( random_power >= 0.75f )
        {
            power_rank = PowerRank.NORMAL;
        }
        else
        {
            power_rank = PowerRank.WEAK;
        }
    }

    public delegate void OnPlayDone ( Skill skill );
    private OnPlayDone on_play_done;
    
    public void Load ( Monster player, Monster target, OnPlayDone callback )
    {
        this.player = player;
        this.target = target;
        on_play_done = callback;

        ResetRandomPower ( );

        skill_motion.Load ( player, target, OnSkillMotionPlayDone );
    }

    public void Play ()
    {
        skill_motion.Play ( );
    }

    private void OnSkillMotionPlayDone ()
    {
        print ( "Skill : OnSkillMotionPlayDone" );

        // The callback is optional; a null one is skipped.
        if ( on_play_done != null )
            on_play_done ( this );
    }

    public enum PowerRank
    {
        WEAK = 0, NORMAL , STRONG,
    }
    
    public static Skill GetSkill ( int skill_id )
    {
        // Returns null when no prefab exists at that path, and the prefab must carry a Skill
        // component.
        Object skill_load = Resources.Load( "Skills/Skill" + skill_id );
        
        if ( skill_load != null )
        {
            Skill skill = ( Instantiate( skill_load ) as GameObject ).GetComponent<Skill> ( );
            skill.skill_id = skill_id;
            return skill;
        }
        return null;
    }
}
