/*
 * Data holder whose drop_list is jagged, so its inner arrays may differ in length.
 */
namespace com.game.data
{
	public class SysDrop
	{
		public uint unikey;

		public int ID;

		public bool MatchDrop;

		public uint[][] drop_list;
	}
}
