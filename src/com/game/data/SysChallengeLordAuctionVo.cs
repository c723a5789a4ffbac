/*
 * Holds public fields and no logic; score, server_day and item are uint arrays, and every other
 * field is a uint scalar.
 */
namespace com.game.data
{
	public class SysChallengeLordAuctionVo
	{
		public uint unikey;

		public uint type;

		public uint[] score;

		public uint[] server_day;

		public uint[] item;

		public uint sort;

		public uint opening_bid;

		public uint premium;

		public uint price;

		public uint guild_tax;

		public uint server_tax;

		public uint price_tax;
	}
}
