/*
 * Plain record pairing type and lvl with a show array, with no logic.
 */
namespace com.game.data
{
	public class SysDigger
	{
		public uint unikey;

		public uint type;

		public uint lvl;

		public uint[] show;
	}
}
