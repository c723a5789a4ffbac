/*
 * Holds public fields and no logic; score_coe is three levels deep, embrave and embrave_award are
 * jagged, and embrave_desc is the only string.
 */
namespace com.game.data
{
	public class SysChallengeLordVo
	{
		public uint unikey;

		public uint id;

		public uint challenge_cd;

		public uint[][][] score_coe;

		public uint score_ins;

		public uint score_success;

		public uint score_fail;

		public uint rob_cd;

		public uint pro_cd;

		public uint tuesday;

		public uint thursday;

		public uint saturday;

		public uint[][] embrave;

		public uint embrave_times;

		public uint[][] embrave_award;

		public string embrave_desc;
	}
}
