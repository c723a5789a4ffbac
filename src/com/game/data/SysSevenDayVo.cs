/*
 * Plain record of public fields; reward is a jagged two-level uint array, and each inner row can
 * have its own length.
 */
namespace com.game.data
{
	public class SysSevenDayVo
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint type;

		public uint subtype;

		public uint level;

		public uint tran;

		public uint condition;

		public uint[][] reward;

		public string dec;
	}
}
