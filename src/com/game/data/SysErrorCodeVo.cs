/*
 * Pairs a signed id with its desc text and holds nothing else.
 */
namespace com.game.data
{
	public class SysErrorCodeVo
	{
		public uint unikey;

		public int id;

		public string desc;
	}
}
