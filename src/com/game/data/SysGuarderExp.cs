/*
 * Plain record of id, level and exp.
 */
namespace com.game.data
{
	public class SysGuarderExp
	{
		public uint unikey;

		public uint id;

		public uint level;

		public uint exp;
	}
}
