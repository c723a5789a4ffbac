/*
 * Holds public fields and no logic, pairing two uint id fields with two name strings and a buff
 * array.
 */
namespace com.game.data
{
	public class SysBuffAttrVo
	{
		public uint unikey;

		public uint buff_attr_id;

		public string buff_attr_name;

		public uint resist_attr_id;

		public string resist_attr_name;

		public uint[] buff;
	}
}
