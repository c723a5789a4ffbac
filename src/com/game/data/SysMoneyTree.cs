/*
 * A data row with award and cost1 as uint lists, plus cd and discount.
 */
namespace com.game.data
{
	public class SysMoneyTree
	{
		public uint unikey;

		public uint id;

		public uint[] award;

		public uint cd;

		public uint[] cost1;

		public uint discount;
	}
}
