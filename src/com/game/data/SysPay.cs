/*
 * A data row of signed payment values (money, diamond, bonus, doublebonus, pay_mode) plus a name.
 */
namespace com.game.data
{
	public class SysPay
	{
		public uint unikey;

		public int type;

		public string name;

		public int money;

		public int diamond;

		public int icon;

		public int hot;

		public int doublebonus;

		public int bonus;

		public int pay_mode;
	}
}
