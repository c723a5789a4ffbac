/*
 * Holds public fields and no logic; time is kept as a string, rank_reward is jagged and the show
 * arrays are flat.
 */
namespace com.game.data
{
	public class SysBossFight
	{
		public uint unikey;

		public uint monster;

		public uint group;

		public uint floor;

		public uint enter;

		public uint score;

		public uint map;

		public string name;

		/// <summary>
		/// This array is signed, so its entries may be negative, unlike the other arrays here.
		/// </summary>
		public int[] coordinate;

		public string time;

		public uint[][] rank_reward;

		public uint[] show_reward;

		public uint[] show_reward2;

		public uint[] show_reward3;

		public uint[] rank_show;

		public uint showsize;

		public uint towards;

		public string boss_place;
	}
}
