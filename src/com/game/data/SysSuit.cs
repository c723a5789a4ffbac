/*
 * Plain record of public fields; attribute is a jagged two-level uint array.
 */
namespace com.game.data
{
	public class SysSuit
	{
		public uint unikey;

		public uint id;

		public uint grade;

		public uint pos;

		public uint suit;

		public string name;

		/// <summary>
		/// goods1 to goods3 each sit beside a goodsnum field with the same suffix.
		/// </summary>
		public uint goods1;

		public uint goodsnum1;

		public uint goods2;

		public uint goodsnum2;

		public uint goods3;

		public uint goodsnum3;

		public uint[][] attribute;
	}
}
