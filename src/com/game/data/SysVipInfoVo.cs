/*
 * Plain record of public fields with no methods.
 */
namespace com.game.data
{
	public class SysVipInfoVo
	{
		public uint unikey;

		public int id;

		public int vip;

		public string describe;

		public int exp;

		public string reward;

		public int diam_bonus;
	}
}
