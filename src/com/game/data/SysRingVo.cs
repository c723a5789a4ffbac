/*
 * A data row for one id, with base, special, grow and cost uint lists.
 */
namespace com.game.data
{
	public class SysRingVo
	{
		public uint unikey;

		public uint id;

		public uint[] base_attr;

		public uint[] base_grow;

		public uint[] special_attr;

		public uint[] special_grow;

		public uint[] cost;
	}
}
