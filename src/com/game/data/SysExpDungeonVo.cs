/*
 * Record whose reward uses ulong, unlike the uint arrays beside it.
 */
namespace com.game.data
{
	public class SysExpDungeonVo
	{
		public uint unikey;

		public uint id;

		public uint[] prize;

		public uint item;

		public uint num;

		public uint[] level;

		public string floor;

		public ulong[] reward;
	}
}
