/*
 * Star record in which select_attr and attribute are both jagged uint arrays.
 */
namespace com.game.data
{
	public class SysEquipStarVo
	{
		public uint unikey;

		public uint id;

		public uint star;

		public uint select;

		public uint[] icon;

		public uint[][] select_attr;

		public uint[][] attribute;
	}
}
