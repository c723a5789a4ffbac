/*
 * Boss record in which start_hour and start_min are separate uints, and speed and inspire_award
 * are jagged arrays whose rows may differ in length.
 */
namespace com.game.data
{
	public class SysFamilyBoss
	{
		public uint unikey;

		public uint id;

		public string monster_name;

		public uint monster_scale1;

		public uint monster_scale2;

		public uint start_hour;

		public uint start_min;

		public uint last_time;

		public uint[] award_show;

		public uint[][] speed;

		public uint[] inspire_cost;

		public uint inspire_effect;

		public uint[][] inspire_award;
	}
}
