/*
 * Record holding a type and three signed values.
 */
namespace com.game.data
{
	public class SysGuildPosition
	{
		public uint unikey;

		public int type;

		public int personal;

		public int family;

		public int reward;
	}
}
