/*
 * Record of a mon_id array and goods_name text.
 */
namespace com.game.data
{
	public class SysKillerCollectionVo
	{
		public uint unikey;

		public uint id;

		public uint[] mon_id;

		public string goods_name;
	}
}
