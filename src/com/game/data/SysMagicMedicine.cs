/*
 * A data row that carries only an id and attribute as jagged uint rows.
 */
namespace com.game.data
{
	public class SysMagicMedicine
	{
		public uint unikey;

		public uint id;

		public uint[][] attribute;
	}
}
