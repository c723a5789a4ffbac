/*
 * Five public fields and no logic; lvl is a byte, so it is limited to 0 through 255.
 */
namespace com.game.data
{
	public class SysCityVo
	{
		public uint unikey;

		public uint id;

		public byte lvl;

		public string name;

		public uint[] sub;
	}
}
