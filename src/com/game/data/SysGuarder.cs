/*
 * Guarder record in which grow_attribute nests three levels deep while attribute nests two.
 */
namespace com.game.data
{
	public class SysGuarder
	{
		public uint unikey;

		public uint id;

		public uint type;

		public string name;

		public uint resource;

		public uint[][][] grow_attribute;

		public uint[] skill;

		public uint[] map_type;

		public uint[] size;

		public uint item;

		public uint[][] attribute;
	}
}
