/*
 * Player data with an NPC id, entry counts capped at five by default, invasion state, end time and
 * a boss flag.
 */
namespace com.game.vo
{
	public class NpcVo : PlayerVo
	{
		public uint NpcId;

		public uint currEnterNum;

		public uint enterNumMax = 5u;

		public bool isInvasionNpc = false;

		public byte Invasionstate;

		public uint endTime;

		public bool isBoss = true;
	}
}
