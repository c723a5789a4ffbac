/*
 * Plain data holder; target is a jagged two-level uint array.
 */
namespace com.game.data
{
	public class SysSpecialTaskVo
	{
		public uint unikey;

		public string text;

		public string name;

		public uint icon;

		public string action;

		public uint effect;

		public uint[][] target;
	}
}
