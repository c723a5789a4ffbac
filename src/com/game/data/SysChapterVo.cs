/*
 * Holds public fields and no logic; reward, reward_name and reward_desc are separate arrays, and
 * nothing in this type keeps their lengths equal.
 */
namespace com.game.data
{
	public class SysChapterVo
	{
		public uint unikey;

		public uint chapter;

		public uint task_start;

		public uint task_end;

		public uint reward_type;

		public uint[] reward;

		public string[] reward_name;

		public string[] reward_desc;

		public uint[] movie;

		public string name;

		public string map;

		public uint map_id;

		public uint monster;

		public string task_desc;

		public string task_icon;

		public string changejobicon;
	}
}
