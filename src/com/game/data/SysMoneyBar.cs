/*
 * A small data row: an id and a trans value, both uint.
 */
namespace com.game.data
{
	public class SysMoneyBar
	{
		public uint unikey;

		public uint id;

		public uint trans;
	}
}
