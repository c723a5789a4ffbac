/*
 * A three-field data row holding unikey, lvl and lvl_add, with no behaviour.
 */
namespace com.game.data
{
	public class SysLoveBeliefLvl
	{
		public uint unikey;

		public int lvl;

		public int lvl_add;
	}
}
