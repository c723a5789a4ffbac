/*
 * A data row that pairs desc text and a byte type with jagged reward rows and intimate.
 */
namespace com.game.data
{
	public class SysLoveRewardVo
	{
		public uint unikey;

		public uint id;

		public string desc;

		public byte type;

		public uint[][] reward;

		public uint intimate;
	}
}
