/*
 * Plain record of public fields with no methods; every value is a uint or a uint array except
 * name.
 */
namespace com.game.data
{
	public class SysSubjobGoods
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint subtype;

		public string name;

		public uint item_show;

		public uint sub_lvl;

		public uint time;

		public uint vp;

		public uint sub_exp;

		public uint value;

		public uint[] drop1;

		/// <summary>
		/// goods1 to goods3 each pair with the goodsnum field that has the same suffix, and
		/// exgoods1 and exgoods2 pair with exgoodsnum1 and exgoodsnum2. Nothing here enforces that
		/// the two halves of a pair are set together.
		/// </summary>
		public uint goods1;

		public uint goodsnum1;

		public uint goods2;

		public uint goodsnum2;

		public uint goods3;

		public uint goodsnum3;

		public uint grade;

		public uint color;

		public uint exgoods1;

		public uint exgoodsnum1;

		/// <summary>
		/// drop1 to drop4 and drop_show1 to drop_show4 are separate arrays; any of them stays null
		/// until assigned.
		/// </summary>
		public uint[] drop2;

		public uint exgoods2;

		public uint exgoodsnum2;

		public uint[] drop3;

		public uint[] drop4;

		public uint[] drop_show1;

		public uint[] drop_show2;

		public uint[] drop_show3;

		public uint[] drop_show4;
	}
}
