/*
 * A data row for each id and level, with consume and skill lists and attribute rows.
 */
namespace com.game.data
{
	public class SysPetAwaken
	{
		public uint unikey;

		public uint id;

		public uint level;

		public uint[] consume;

		public uint[] skill;

		public uint[][] attribute;
	}
}
