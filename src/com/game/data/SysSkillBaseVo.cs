/*
 * One skill row held as plain public fields: identity and text, the pre/next/evolve chain, costs,
 * targeting and damage shape, cooldowns, warnings, special effects, buffs and sounds. Lists come
 * as flat or jagged int, uint and ushort arrays, while evo_relation stays a string.
 * PassiveSkillController reads active, spcID and spc_condition to build passive actions.
 */
namespace com.game.data
{
	public class SysSkillBaseVo
	{
		public uint unikey;

		public int id;

		public string name;

		public string desc1;

		public string desc;

		public int icon;

		public int position;

		public uint skill_group;

		public uint score;

		public uint book;

		public int change_towards;

		public bool can_follow;

		public bool can_move;

		public uint continue_use_times;

		public int color;

		public int lvl;

		public uint[][] consume;

		public int job;

		/// <summary>
		/// PassiveSkillController skips every skill with active set and turns each of the others
		/// into a passive action.
		/// </summary>
		public bool active;

		public int pre;

		public int next;

		public int evolve;

		public string evo_relation;

		public int skill_lvl;

		public int type;

		public int subtype;

		public uint skillpro;

		public uint is_show;

		public uint transfer;

		public ushort[] special_data;

		public int damage_times;

		public int target_type;

		public int harm_ratio;

		public int target_dir;

		public int cover_width;

		public int cover_height;

		public int Floating_Value;

		public int Floating_Time;

		public int stiff_pro;

		public int destroy_shield;

		public int back_dis;

		public int mon_spacing;

		public int target_num;

		public int need_type;

		public int need_value;

		public int att_type;

		public int key;

		public uint[][] value;

		public uint star;

		public ulong vs_special;

		public int data_per;

		public int blood_per;

		public int data_fixed;

		public uint extra_fight_point;

		public uint cd_public_team;

		public int cd_public;

		public int cd;

		public bool need_slow_speed;

		public int warn_time;

		public bool can_break;

		public int warn_prolong_time;

		public int warn_eff;

		public int release_delay;

		/// <summary>
		/// An spcID of 48 gives a PassiveSkillUseSkillAction, whatever spc_condition holds.
		/// </summary>
		public int spcID;

		public int[] spcArg;

		public int buff_condition;

		public int buff_target;

		/// <summary>
		/// In PassiveSkillController, 3 or 4 gives a use-skill action, 1 an HP-change action, 2 a
		/// suck-HP action, and any other value an add-buff action.
		/// </summary>
		public uint spc_condition;

		public int[][] buff_id;

		public uint[][] sound_id;

		public uint[] sound_hit;

		public int hit_type;

		public uint shake;

		public bool need_keep;

		public int scale;

		public int shield_ratio;

		public bool is_normal_attack;

		public int[] goods_need;

		public int moveSkillType;

		public int[] moveSkillParam;

		public int[] callMonster;

		public uint[] other;

		public uint[] other2;
	}
}
