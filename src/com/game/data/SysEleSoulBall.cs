/*
 * Soul ball record whose soul array and scalar fields have no validation.
 */
namespace com.game.data
{
	public class SysEleSoulBall
	{
		public uint unikey;

		public uint type;

		public uint level;

		public uint[] soul;

		public string name;

		public string icon;

		public uint effect;
	}
}
