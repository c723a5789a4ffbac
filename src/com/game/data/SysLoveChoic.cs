/*
 * A data row whose fields mix signed int amounts, a name string and a uint icon.
 */
namespace com.game.data
{
	public class SysLoveChoic
	{
		public uint unikey;

		public int id;

		public int monetype;

		public int diam;

		public int reward;

		public string name;

		public uint icon;
	}
}
