/*
 * Holds public fields and no logic, pairing numeric codes with text fields such as type_desc and
 * subtype_desc.
 */
namespace com.game.data
{
	public class SysAuctionVo
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint type;

		public string type_desc;

		public uint subtype;

		public string subtype_desc;

		public uint filter;

		public string filter_desc;

		public uint jobs;

		public uint sell_limit;

		public uint system_sell;

		public uint opening_bid;

		public uint premium;

		public uint price;

		public uint server_tax;

		public uint[] time;

		public uint[] number;

		/// <summary>
		/// This is the only signed field here, so unlike the rest it can hold a negative value.
		/// </summary>
		public int subtype_icon;
	}
}
