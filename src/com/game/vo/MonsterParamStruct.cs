/*
 * Wraps a single monster id.
 */
namespace com.game.vo
{
	public class MonsterParamStruct
	{
		public uint MonsterId;
	}
}
