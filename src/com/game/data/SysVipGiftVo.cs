/*
 * Public-field record; show_angle is the only int array here.
 */
namespace com.game.data
{
	public class SysVipGiftVo
	{
		public uint unikey;

		public uint level;

		public uint[] reward;

		public uint[] model;

		public uint model_type;

		public int[] show_angle;

		public uint model_size;

		public int model_height;
	}
}
