/*
 * Plain record of public fields; reward is a jagged uint array.
 */
namespace com.game.data
{
	public class SysSweep
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint[][] reward;

		/// <summary>
		/// The two cost fields are separate uints; nothing here ties one to the other.
		/// </summary>
		public uint cost_diam_bind;

		public uint cost_diam_bind_multy;

		public uint lvl;

		public uint times;

		public uint type;

		public uint guide_id;
	}
}
