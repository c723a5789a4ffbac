/*
 * Guide record whose condition is kept as a string that nothing in the class parses.
 */
namespace com.game.data
{
	public class SysGuideVo
	{
		public uint unikey;

		public int guideID;

		public int trigger_type;

		public string condition;

		public int guide_type;

		public string guide_describe;

		public string talk;
	}
}
