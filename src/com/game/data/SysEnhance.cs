/*
 * Enhance record with two goods/goodsnum pairs kept as separate fields rather than as an array.
 */
namespace com.game.data
{
	public class SysEnhance
	{
		public uint unikey;

		public int star;

		public uint pos;

		public uint chance;

		public uint pro_exp;

		public uint pro_full;

		public uint goods1;

		public uint goodsnum1;

		public uint goods2;

		public uint goodsnum2;

		public uint lvl;

		public uint[][] attribute;
	}
}
