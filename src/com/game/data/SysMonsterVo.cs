/*
 * One monster row held as plain public fields: model and display settings, combat stats, AI and
 * search ranges, skills, drops and speech text. Numbers are signed ints except hp, which is a
 * ulong, and a few uint fields. Several lists stay as raw strings, such as skill_ids, drop,
 * buff_resist and the speak fields. Nothing is computed here.
 */
namespace com.game.data
{
	public class SysMonsterVo
	{
		public uint unikey;

		public int id;

		public int res;

		/// <summary>
		/// model_url is a byte, so it holds only 0 to 255.
		/// </summary>
		public byte model_url;

		public int print;

		public int weapon;

		public int is_action_replace;

		public int icon;

		public int lvl;

		public string name;

		public string desc;

		public int element;

		public int quality;

		public bool must_kill;

		public int type;

		public byte special_type;

		public bool attack_long;

		public int damage_cal;

		public int camp;

		public int sex;

		public uint[][] ai_list;

		/// <summary>
		/// hp is a ulong, so it can hold a value such as 5,000,000,000 that would overflow the int
		/// stat fields below; mixing it with those fields needs a conversion.
		/// </summary>
		public ulong hp;

		public int att_p_min;

		public int att_p_max;

		public int att_m_min;

		public int att_m_max;

		public int def_p;

		public int def_m;

		public int def_re;

		public int hit;

		public int dodge;

		public int crit;

		public int flex;

		public int hurt_re_p;

		public int hurt_re_m;

		public int hurt_p;

		public int hurt_m;

		public int hurt_final;

		public int def_fire_wall;

		public int def_thunder;

		public int def_ice_frost;

		public int hurt_add_p;

		public int hurt_add_m;

		public int hurt_re_fire_wall;

		public int hurt_re_thunder;

		public int hurt_re_ice_frost;

		public int stiff_opp;

		public int stiff_time;

		/// <summary>
		/// speed is an int array rather than one value, while ai_list above and shield_def below
		/// are jagged.
		/// </summary>
		public int[] speed;

		public int angry_speed;

		public int angry_last;

		public bool active;

		public int searchLength;

		public int searchStop;

		public int attackAccuracy;

		public int attackMovePro;

		public int cruise_range;

		public int sight_range;

		public int track_range;

		public int ai;

		public string skill_ids;

		public int unconvent_skill;

		public string drop;

		public string goods_normal;

		public string goods_normal_unbind;

		public int sound_dead;

		public uint expire;

		public int born_effect;

		public int born_show;

		public string shake_screen;

		public int born_type;

		public int death_type;

		public int born_show_time;

		public int hp_count;

		public int hurt_resist;

		public string idle_speak;

		public string fight_speak;

		public string death_speak;

		public int hurt_down_resist;

		public int Floating_Resist;

		public int move_ratio;

		public string buff_resist;

		public int[][] shield_def;

		public bool blood_effect;

		public string boom;

		public int model_radio;

		public uint towards;

		public uint fixed_injury;

		public uint recover_after_battle;

		public uint max_damaged;

		public uint[] shader;
	}
}
