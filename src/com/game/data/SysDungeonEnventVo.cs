/*
 * Plain record of key, type, a num array and a name, with no behavior.
 */
namespace com.game.data
{
	public class SysDungeonEnventVo
	{
		public uint unikey;

		public uint key;

		public uint type;

		public uint[] num;

		public string name;
	}
}
