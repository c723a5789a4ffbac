/*
 * Four public fields and no logic; cost is a uint array and is null by default.
 */
namespace com.game.data
{
	public class SysBingoVo
	{
		public uint unikey;

		public uint id;

		public uint[] cost;

		public uint guide_id;
	}
}
