/*
 * Holds public fields and no logic; every scalar field is uint, and name is the only string.
 */
namespace com.game.data
{
	public class SysBloodSoul
	{
		public uint unikey;

		public uint id;

		public uint type;

		public string name;

		public uint icon;

		public uint model;

		public uint print;

		public uint radio;

		public uint towards;

		public uint[][] attribute;
	}
}
