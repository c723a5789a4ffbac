/*
 * Plain record of guide_id, type, name and desc.
 */
namespace com.game.data
{
	public class SysFestival
	{
		public uint unikey;

		public uint guide_id;

		public uint type;

		public string name;

		public string desc;
	}
}
