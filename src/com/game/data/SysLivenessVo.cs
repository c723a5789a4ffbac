/*
 * Record of icon, icon1, back and jagged reward rows.
 */
namespace com.game.data
{
	public class SysLivenessVo
	{
		public uint unikey;

		public uint icon;

		public uint icon1;

		public string back;

		public uint[][] reward;
	}
}
