/*
 * Holds public fields and no logic; reward is jagged, so its rows may differ in length.
 */
namespace com.game.data
{
	public class SysBabelTower
	{
		public uint unikey;

		public uint map;

		public uint layer;

		public uint[] task;

		public uint[][] reward;
	}
}
