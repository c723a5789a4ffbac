/*
 * Pairs a signed guide_type with a guide_to string.
 */
namespace com.game.data
{
	public class SysGuideProduct
	{
		public uint unikey;

		public int guide_type;

		public string guide_to;
	}
}
