/*
 * A data row for each level and star_att, with attribute as jagged uint rows.
 */
namespace com.game.data
{
	public class SysPetAtt
	{
		public uint unikey;

		public uint level;

		public uint star_att;

		public uint[][] attribute;
	}
}
