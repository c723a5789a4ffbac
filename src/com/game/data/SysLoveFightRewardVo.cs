/*
 * A data row holding a byte id, a uint point and reward as jagged uint rows.
 */
namespace com.game.data
{
	public class SysLoveFightRewardVo
	{
		public uint unikey;

		public byte id;

		public uint point;

		public uint[][] reward;
	}
}
