/*
 * A data row of an id, with right as jagged uint rows.
 */
namespace com.game.data
{
	public class SysQuizReward
	{
		public uint unikey;

		public uint id;

		public uint[][] right;
	}
}
