/*
 * Growth record of level, exp and jagged attribute rows.
 */
namespace com.game.data
{
	public class SysFurnaceGrow
	{
		public uint unikey;

		public int level;

		public int exp;

		public uint[][] attribute;
	}
}
