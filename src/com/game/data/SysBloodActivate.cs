/*
 * Four public fields and no logic; name defaults to null.
 */
namespace com.game.data
{
	public class SysBloodActivate
	{
		public uint unikey;

		public uint pos;

		public uint id;

		public string name;
	}
}
