/*
 * Three public fields and no logic; id and order are signed ints.
 */
namespace com.game.data
{
	public class SysAutoEjectUi
	{
		public uint unikey;

		public int id;

		public int order;
	}
}
