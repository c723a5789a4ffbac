/*
 * Task record of desc, type and a condition array.
 */
namespace com.game.data
{
	public class SysKingTask
	{
		public uint unikey;

		public uint id;

		public string desc;

		public uint type;

		public uint[] condition;
	}
}
