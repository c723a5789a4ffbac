/*
 * King record in which task and task_reward are separate uint arrays, and nothing enforces that
 * their lengths match.
 */
namespace com.game.data
{
	public class SysKing
	{
		public uint unikey;

		public uint id;

		public string name;

		public string icon;

		public uint[] task;

		public uint[] task_reward;

		public uint challenge_reward;

		public uint final_reward;

		public uint[] worship_reward;

		public uint title;
	}
}
