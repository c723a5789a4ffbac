/*
 * A data row that links a count to attribute as jagged uint rows.
 */
namespace com.game.data
{
	public class SysMountSuitVo
	{
		public uint unikey;

		public uint count;

		public uint[][] attribute;
	}
}
