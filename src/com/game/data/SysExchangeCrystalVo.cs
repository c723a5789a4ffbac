/*
 * Exchange record whose formula, target and limit are flat uint arrays that may be null.
 */
namespace com.game.data
{
	public class SysExchangeCrystalVo
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint job;

		public uint part;

		public string name;

		public uint[] formula;

		public uint[] target;

		public uint[] limit;

		public uint lvl_limit;
	}
}
