/*
 * A data row for one id: name, qlty, icon, model values, bone_path, a speed list, and destroy and
 * attribute as jagged rows.
 */
namespace com.game.data
{
	public class SysMount
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint qlty;

		public uint icon;

		public uint goods;

		public uint[][] destroy;

		public uint model;

		public uint print;

		public uint diff;

		public uint size;

		public uint height;

		public string bone_path;

		public uint type;

		public uint[] speed;

		public uint[][] attribute;
	}
}
