/*
 * A data row of signed id, maintype, subtype, priority and job values, with mainid and subid
 * strings.
 */
namespace com.game.data
{
	public class SysReadyLoadVo
	{
		public uint unikey;

		public int id;

		public int maintype;

		public int subtype;

		public string mainid;

		public string subid;

		public int priority;

		public int job;
	}
}
