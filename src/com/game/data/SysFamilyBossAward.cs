/*
 * Award record whose rank and sever_optime are uint arrays with no fixed length.
 */
namespace com.game.data
{
	public class SysFamilyBossAward
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint[] rank;

		public uint award_limit;

		public uint[] sever_optime;

		public uint award_dropid;
	}
}
