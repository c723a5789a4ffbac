/*
 * One skill action row held as plain public fields: effect ids, bullet settings, check timing and
 * damage offsets. Naming mixes snake_case and PascalCase (bullet_x next to BulletWidth), so each
 * field must be spelled exactly as declared. Effects come as int or uint arrays, and process_eff
 * and call_monster are jagged int rows.
 */
namespace com.game.data
{
	public class SysSkillActionVo
	{
		public uint unikey;

		public int id;

		public bool penetrate;

		public bool immune_control;

		public string name;

		public int action_id;

		public int[] movement;

		public uint[] use_eff;

		public bool use_eff_can_switch;

		public bool use_eff_need_follow;

		public int environ_eff;

		public int[] warn_eff;

		public int[][] process_eff;

		public int[][] call_monster;

		public uint[] tar_eff;

		public int buff_eff;

		public int bullet_x;

		public int bullet_y;

		public int impact_style;

		public bool is_att;

		public string shake;

		public int bullet_speed;

		public bool IsBullet;

		public int BulletType;

		public int check_delay;

		public int check_time;

		public int CheckInterval;

		public int bullet_centre;

		public int BulletWidth;

		public int BulletHeight;

		public int bullet_last;

		public int BulletTravelDistance;

		public uint[] DamageOffset;

		public int[] SpecialData;
	}
}
