/*
 * Three public fields and no logic; exchange is a uint array and is null by default.
 */
namespace com.game.data
{
	public class SysBloodEquipEchange
	{
		public uint unikey;

		public uint id;

		public uint[] exchange;
	}
}
