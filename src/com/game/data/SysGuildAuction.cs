/*
 * Auction record whose score, rotation, server_day and item fields are uint arrays of any length.
 */
namespace com.game.data
{
	public class SysGuildAuction
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint award_condition;

		public uint[] score;

		public uint[] rotation;

		public uint[] server_day;

		public uint award_show;

		public uint[] item;
	}
}
