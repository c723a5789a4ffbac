/*
 * A data row of six unsigned fields: unikey, id, reward, num, type and cost.
 */
namespace com.game.data
{
	public class SysLoveWishingVo
	{
		public uint unikey;

		public uint id;

		public uint reward;

		public uint num;

		public uint type;

		public uint cost;
	}
}
