/*
 * A data row for one level: name, gold_miner_cd, award as jagged rows, and value_levelup.
 */
namespace com.game.data
{
	public class SysMiningGold
	{
		public uint unikey;

		public uint level;

		public string name;

		public uint gold_miner_cd;

		public uint[][] award;

		public uint value_levelup;
	}
}
