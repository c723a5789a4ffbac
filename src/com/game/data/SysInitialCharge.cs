/*
 * Charge record in which model1_id is jagged, and mode_offset is a jagged int array, so its
 * offsets may be negative.
 */
namespace com.game.data
{
	public class SysInitialCharge
	{
		public uint unikey;

		public int id;

		public int type;

		public int day;

		public int title;

		public uint[] goods;

		public int title1;

		public int model1_type;

		public uint[][] model1_id;

		public uint[] model1_ratio;

		public uint[] show_angle1;

		public int[][] mode_offset;

		public uint model_height1;

		public string[] show_icon;
	}
}
