/*
 * Record with goods, num, price_type, price and next, all as uints.
 */
namespace com.game.data
{
	public class SysGiftTaierxianli
	{
		public uint unikey;

		public uint key;

		public uint goods;

		public uint num;

		public uint price_type;

		public uint price;

		public uint next;
	}
}
