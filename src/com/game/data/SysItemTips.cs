/*
 * Tips record whose show array nests three levels deep.
 */
namespace com.game.data
{
	public class SysItemTips
	{
		public uint unikey;

		public uint id;

		public string tips;

		public uint[][][] show;
	}
}
