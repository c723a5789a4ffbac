/*
 * Four public fields and no logic; type_desc defaults to null.
 */
namespace com.game.data
{
	public class SysCombineTypeVo
	{
		public uint unikey;

		public uint type;

		public uint type_icon;

		public string type_desc;
	}
}
