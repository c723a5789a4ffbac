/*
 * A data row of signed id, type, skill and qinmi values, with goods rows.
 */
namespace com.game.data
{
	public class SysPartnerSkillVo
	{
		public uint unikey;

		public int id;

		public int type;

		public int skill;

		public int qinmi;

		public uint[][] goods;
	}
}
