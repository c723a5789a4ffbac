/*
 * Plain data holder whose value field is a string.
 */
namespace com.game.data
{
	public class SysVipDroitVo
	{
		public uint unikey;

		public int type;

		public int vip;

		public string value;
	}
}
