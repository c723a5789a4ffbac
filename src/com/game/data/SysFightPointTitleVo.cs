/*
 * Title record with paired goods/goodsnum and reward/rewardnum fields. score is signed while the
 * other numbers are unsigned, and medicine and attribute are jagged arrays.
 */
namespace com.game.data
{
	public class SysFightPointTitleVo
	{
		public uint unikey;

		public uint level;

		public uint grade;

		public int score;

		public string name_level;

		public string name_grade;

		public uint title;

		public uint floor;

		public uint goods1;

		public uint goodsnum1;

		public uint goods2;

		public uint goodsnum2;

		public uint reward1;

		public uint rewardnum1;

		public uint reward2;

		public uint rewardnum2;

		public uint[][] medicine;

		public uint[][] attribute;
	}
}
