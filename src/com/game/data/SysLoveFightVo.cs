/*
 * Four unsigned fields (unikey, level, monster and point) and no behaviour.
 */
namespace com.game.data
{
	public class SysLoveFightVo
	{
		public uint unikey;

		public uint level;

		public uint monster;

		public uint point;
	}
}
