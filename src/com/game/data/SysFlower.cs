/*
 * Flower record in which receive is signed, unlike cost and give.
 */
namespace com.game.data
{
	public class SysFlower
	{
		public uint unikey;

		public uint flower_id;

		public uint cost;

		public uint give;

		public int receive;
	}
}
