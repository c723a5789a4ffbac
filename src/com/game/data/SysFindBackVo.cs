/*
 * Record in which cost_diam_bind is a string but cost_diam is a uint.
 */
namespace com.game.data
{
	public class SysFindBackVo
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint[][] reward;

		public string cost_diam_bind;

		public uint cost_diam;

		public uint lvl;

		public uint times;
	}
}
