/*
 * Head record in which need is a uint array and spec and order are signed.
 */
namespace com.game.data
{
	public class SysHeadVo
	{
		public uint unikey;

		public uint id;

		public uint print;

		public uint type;

		public uint[] need;

		public string desc;

		public int spec;

		public int order;
	}
}
