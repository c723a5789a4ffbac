/*
 * Public-field data holder with no behaviour.
 */
namespace com.game.data
{
	public class SysSubcontractVo
	{
		public uint unikey;

		public uint id;

		public string url;

		public string re_url;

		public uint priority;

		public uint is_tan;

		public uint no_down;
	}
}
