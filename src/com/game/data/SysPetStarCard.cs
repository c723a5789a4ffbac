/*
 * A data row for each pet_id, with signed star_lvl, recycle and progress.
 */
namespace com.game.data
{
	public class SysPetStarCard
	{
		public uint unikey;

		public uint pet_id;

		public int star_lvl;

		public int recycle;

		public int progress;
	}
}
