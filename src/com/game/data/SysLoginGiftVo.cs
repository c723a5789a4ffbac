/*
 * One data row of plain public fields; reward is a jagged uint array and model a flat one.
 */
namespace com.game.data
{
	public class SysLoginGiftVo
	{
		public uint unikey;

		public uint id;

		public uint[][] reward;

		public uint[] model;

		public uint model_type;
	}
}
