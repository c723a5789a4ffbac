/*
 * Plain record; dungeon and robot_pet are uint arrays.
 */
namespace com.game.data
{
	public class SysWildbossAiVo
	{
		public uint unikey;

		public uint[] dungeon;

		public uint robot;

		public uint[] robot_pet;
	}
}
