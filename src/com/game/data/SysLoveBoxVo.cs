/*
 * A data row of unsigned fields, where diam is the only field that holds a list of values.
 */
namespace com.game.data
{
	public class SysLoveBoxVo
	{
		public uint unikey;

		public uint id;

		public uint condition;

		public uint time;

		public uint[] diam;

		public uint goods;
	}
}
