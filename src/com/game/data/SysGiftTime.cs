/*
 * Plain record of time, task_id and reward_show values.
 */
namespace com.game.data
{
	public class SysGiftTime
	{
		public uint unikey;

		public uint key;

		public uint time;

		public uint task_id;

		public uint reward_show;
	}
}
