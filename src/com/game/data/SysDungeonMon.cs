/*
 * Plain record holding map_id and a list stored as one string that nothing here parses.
 */
namespace com.game.data
{
	public class SysDungeonMon
	{
		public uint unikey;

		public int map_id;

		public string list;
	}
}
