/*
 * Plain data holder made only of uint fields.
 */
namespace com.game.data
{
	public class SysSubjobRandom
	{
		public uint unikey;

		public uint value;

		public uint type;

		public uint vp;
	}
}
