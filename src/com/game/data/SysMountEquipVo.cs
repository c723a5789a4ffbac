/*
 * A data row for each grade and pos, with normal and special goods lists and target rows.
 */
namespace com.game.data
{
	public class SysMountEquipVo
	{
		public uint unikey;

		public uint grade;

		public uint pos;

		public string name;

		public uint icon;

		public uint[] goods;

		public uint[][] target;

		public uint[] goods_special;

		public uint[][] target_special;
	}
}
