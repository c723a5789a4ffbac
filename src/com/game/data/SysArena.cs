/*
 * Holds public fields and no logic; the rank and robot_pet arrays default to null.
 */
namespace com.game.data
{
	public class SysArena
	{
		public uint unikey;

		public uint id;

		public uint[] rank;

		public uint robot;

		public uint[] robot_pet;
	}
}
