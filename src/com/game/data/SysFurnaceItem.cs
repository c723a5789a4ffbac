/*
 * Record tying item_id, furnace_num and job to a uint array.
 */
namespace com.game.data
{
	public class SysFurnaceItem
	{
		public uint unikey;

		public int item_id;

		public int furnace_num;

		public int job;

		public uint[] skill_other2;
	}
}
