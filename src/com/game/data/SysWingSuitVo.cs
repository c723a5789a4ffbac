/*
 * Public-field data holder; attribute is a jagged uint array.
 */
namespace com.game.data
{
	public class SysWingSuitVo
	{
		public uint unikey;

		public uint level;

		public uint count;

		public uint[][] attribute;
	}
}
