/*
 * A data row for each pos that holds seven goods/goodsnum pairs (goods1 with goodsnum1 up to
 * goods7 with goodsnum7) and an exgoods pair. These are separate fields rather than an array.
 */
namespace com.game.data
{
	public class SysPolishPrice
	{
		public uint unikey;

		public uint pos;

		public uint goods1;

		public uint goodsnum1;

		public uint goods2;

		public uint goodsnum2;

		public uint goods3;

		public uint goodsnum3;

		public uint goods4;

		public uint goodsnum4;

		public uint goods5;

		public uint goodsnum5;

		public uint goods6;

		public uint goodsnum6;

		public uint goods7;

		public uint goodsnum7;

		public uint exgoods;

		public uint exgoodsnum;
	}
}
