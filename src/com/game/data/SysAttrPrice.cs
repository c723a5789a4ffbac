/*
 * Four public fields and no logic; price is unsigned and defaults to zero.
 */
namespace com.game.data
{
	public class SysAttrPrice
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint price;
	}
}
