/*
 * Record of drop_show plus price and price_show arrays.
 */
namespace com.game.data
{
	public class SysGiftConsume
	{
		public uint unikey;

		public uint key;

		public uint drop_show;

		public uint[] price;

		public uint[] price_show;
	}
}
