/*
 * Type record holding type, a display name and a numeric icon.
 */
namespace com.game.data
{
	public class SysExchangeCrystalTypeVo
	{
		public uint unikey;

		public uint type;

		public string name;

		public uint icon;
	}
}
