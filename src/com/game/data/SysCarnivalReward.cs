/*
 * Holds public fields and no logic; goods is the only array field.
 */
namespace com.game.data
{
	public class SysCarnivalReward
	{
		public uint unikey;

		public uint act;

		public uint stars;

		public uint[] goods;

		public uint model_type;

		public uint model;

		public uint print;
	}
}
