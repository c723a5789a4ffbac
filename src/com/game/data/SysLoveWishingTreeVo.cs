/*
 * A data row for one lvl, with exp, reward and attribute as jagged rows.
 */
namespace com.game.data
{
	public class SysLoveWishingTreeVo
	{
		public uint unikey;

		public uint lvl;

		public uint exp;

		public uint reward;

		public uint[][] attribute;
	}
}
