/*
 * Four public fields and no logic; the rank and reward arrays stay null until assigned.
 */
namespace com.game.data
{
	public class SysBabelTowerReward
	{
		public uint unikey;

		public uint id;

		public uint[] rank;

		public uint[][] reward;
	}
}
