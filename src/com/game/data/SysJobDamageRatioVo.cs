/*
 * Record holding only a signed ratio beside unikey.
 */
namespace com.game.data
{
	public class SysJobDamageRatioVo
	{
		public uint unikey;

		public int ratio;
	}
}
