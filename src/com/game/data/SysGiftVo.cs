/*
 * Gift record in which goods is a three-level jagged array and words is a two-level string array,
 * so each inner level may be null or ragged.
 */
namespace com.game.data
{
	public class SysGiftVo
	{
		public uint unikey;

		public int id;

		public int type;

		public uint[][][] goods;

		public uint mode_type;

		public uint[] model;

		public string[] show_icon;

		public string[][] words;

		public uint model_ratio;

		public uint[] show_angle;

		public int model_hight;

		public string words_outside;

		public uint power_num;

		public uint price;

		public uint frequency;

		public uint show_price;

		public string show_ads;
	}
}
