/*
 * Holds public fields and no logic; goods is jagged, condition, gotype and task_limit are flat
 * uint arrays, and desc and vip_show are strings.
 */
namespace com.game.data
{
	public class SysChapterTargetVo
	{
		public uint unikey;

		public uint id;

		public uint chapter;

		public string desc;

		public uint type;

		public uint sort;

		public uint[] condition;

		public uint progress;

		public uint lvl;

		public uint[][] goods;

		public uint[] gotype;

		public uint[] task_limit;

		public string vip_show;
	}
}
