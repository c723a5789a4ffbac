/*
 * Five public fields and no logic; both strings default to null.
 */
namespace com.game.data
{
	public class SysActivity
	{
		public uint unikey;

		public uint id;

		public string name;

		public uint subtype;

		public string desc;
	}
}
