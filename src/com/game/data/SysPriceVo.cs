/*
 * A data row of a signed money value with diam and gold lists.
 */
namespace com.game.data
{
	public class SysPriceVo
	{
		public uint unikey;

		public int money;

		public uint[] diam;

		public uint[] gold;
	}
}
