/*
 * Plain record of public fields with no behaviour; all values are uint except name, other and
 * attribute.
 */
namespace com.game.data
{
	public class SysWardrobe
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint icon;

		public uint model;

		public uint print;

		public uint head_model;

		public uint head_print;

		public uint hair;

		public uint hair_print;

		public uint quality;

		public uint role;

		public uint sex;

		public uint type;

		public uint goods;

		public uint show;

		public uint[] other;

		/// <summary>
		/// attribute is jagged, so each row can hold a different number of entries.
		/// </summary>
		public uint[][] attribute;
	}
}
