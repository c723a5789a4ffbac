/*
 * A data row with apt_radio and vip_lock_cost as jagged rows, plus rebirth_cd, rename_cd, pet_num,
 * att and increase.
 */
namespace com.game.data
{
	public class SysPetOther
	{
		public uint unikey;

		public uint id;

		public uint[][] apt_radio;

		public uint rebirth_cd;

		public uint rename_cd;

		public uint[][] vip_lock_cost;

		public uint pet_num;

		public uint att;

		public uint increase;
	}
}
