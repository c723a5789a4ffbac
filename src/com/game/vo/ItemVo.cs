/*
 * getNumStr formats a required count and adds a colour tag when the held num is below need.
 */
namespace com.game.vo
{
	public class ItemVo
	{
		public string getNumStr(int need)
		{
			string text = "{0}";
			if (need > (long)((ulong)this.num))
			{
				text = "[DB0606]{0}[-]";
			}
			// Type 1 shows only the needed count. Other types show held/needed, so num 3 and need
			// 5 give 3/5.
			if (this.itemType == 1)
			{
				return string.Format(text, need);
			}
			return string.Format(text, this.num + "/" + need);
		}

		public uint num;

		public string icon;

		public byte itemType = 1;
	}
}
