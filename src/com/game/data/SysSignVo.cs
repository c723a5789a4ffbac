/*
 * Plain record of public fields, with no methods at all.
 */
namespace com.game.data
{
	public class SysSignVo
	{
		public uint unikey;

		public int day;

		public int time;

		public int vip;

		public string goods;
	}
}
