/*
 * A data row keyed by a byte rank, with reward held as jagged uint rows.
 */
namespace com.game.data
{
	public class SysLoveFightRankVo
	{
		public uint unikey;

		public byte rank;

		public uint[][] reward;
	}
}
