/*
 * Trailer record in which show_type is a byte, so it holds 0 to 255. show_angle is a jagged int
 * array, so its values may be negative.
 */
namespace com.game.data
{
	public class SysFunctionTrailerVo
	{
		public uint unikey;

		public uint id;

		public uint type;

		public int lvl;

		public uint condition;

		public uint[] reward;

		public string title;

		public string explain;

		public string show_id;

		public byte show_type;

		public uint[] model_ratio;

		public int[][] show_angle;

		public string tips_id;

		public int[] model_height;

		public string icon;

		public string path;

		public int guide;
	}
}
