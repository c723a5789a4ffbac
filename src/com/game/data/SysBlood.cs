/*
 * Holds public fields and no logic: besides unikey there are eight uint scalars, two strings and a
 * jagged attribute array.
 */
namespace com.game.data
{
	public class SysBlood
	{
		public uint unikey;

		public uint level;

		public uint l_level;

		public uint s_level;

		public uint b_exp;

		public uint r_level;

		public uint talent;

		public uint show_exp;

		public string name;

		public string icon;

		public uint soul;

		public uint[][] attribute;
	}
}
