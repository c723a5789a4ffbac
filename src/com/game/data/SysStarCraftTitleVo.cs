/*
 * Plain record of three-value public fields, with no logic.
 */
namespace com.game.data
{
	public class SysStarCraftTitleVo
	{
		public uint unikey;

		public uint id;

		public string name;

		public string desc;
	}
}
