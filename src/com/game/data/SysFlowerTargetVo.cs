/*
 * Record holding att and att_sum as raw strings, plus charm.
 */
namespace com.game.data
{
	public class SysFlowerTargetVo
	{
		public uint unikey;

		public int id;

		public string att;

		public string att_sum;

		public int charm;
	}
}
