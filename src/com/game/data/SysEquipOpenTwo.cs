/*
 * Minimal record holding unikey plus a signed id and lvl.
 */
namespace com.game.data
{
	public class SysEquipOpenTwo
	{
		public uint unikey;

		public int id;

		public int lvl;
	}
}
