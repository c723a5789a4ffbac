/*
 * Record holding att, att_sum and relationship as strings, plus intimate.
 */
namespace com.game.data
{
	public class SysIntimateTargetVo
	{
		public uint unikey;

		public int id;

		public string att;

		public string att_sum;

		public int intimate;

		public string relationship;
	}
}
