/*
 * Holds public fields and no logic; every field except name and the att array is a uint scalar.
 */
namespace com.game.data
{
	public class SysCampfire
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint icon;

		public uint obj;

		public uint[] att;

		public uint last;

		public uint limit;

		public uint currency;

		public uint price;
	}
}
