/*
 * Holds public fields and no logic; loop_type and type are bytes, so they hold only 0 through 255.
 */
namespace com.game.data
{
	public class SysDailyTaskVo
	{
		public uint unikey;

		public string name;

		public byte loop_type;

		public uint number;

		public string desc;

		public bool finish;

		public int order;

		public byte type;
	}
}
