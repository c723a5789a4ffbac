/*
 * A data row of an id and a ui string.
 */
namespace com.game.data
{
	public class SysPreLoadVo
	{
		public uint unikey;

		public uint id;

		public string ui;
	}
}
