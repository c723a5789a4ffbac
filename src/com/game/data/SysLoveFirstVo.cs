/*
 * A minimal data row: an id, its desc text and unikey.
 */
namespace com.game.data
{
	public class SysLoveFirstVo
	{
		public uint unikey;

		public uint id;

		public string desc;
	}
}
