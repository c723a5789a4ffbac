/*
 * Holds public fields and no logic; formula is jagged while target, cost and limit are flat uint
 * arrays, and each is null until assigned.
 */
namespace com.game.data
{
	public class SysCombineVo
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint subtype;

		public string subtype_name;

		public uint job;

		public uint lvl_limit;

		public uint[] target;

		public uint target_quality;

		public string target_name;

		public uint[][] formula;

		public uint[] cost;

		public uint chance;

		public uint[] limit;
	}
}
