/*
 * Plain data holder: public fields only, no behaviour.
 */
namespace com.game.data
{
	public class SysRumor
	{
		public uint unikey;

		public int id;

		public int type;

		public string title;

		public string format;

		public string link;

		public int beizhu;

		public uint[] pos;
	}
}
