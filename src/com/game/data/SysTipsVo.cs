/*
 * Plain record of public fields, with interval kept as a string.
 */
namespace com.game.data
{
	public class SysTipsVo
	{
		public uint unikey;

		public int lvl;

		public string interval;

		public string content;

		public string tips;
	}
}
