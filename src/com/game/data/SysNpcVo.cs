/*
 * A data row for one npcId on a mapid: name, half-image atlas and sprite, model values, flags such
 * as function_show and map_show, function text and icon, and npc_voice as jagged uint rows.
 */
namespace com.game.data
{
	public class SysNpcVo
	{
		public uint unikey;

		public string name;

		public int npcId;

		public uint mapid;

		public int halfImgAtlas;

		public string halfImgSprite;

		public int model;

		public int print;

		public bool is_job;

		public byte model_url;

		public int[] change;

		public int towards;

		public bool function_show;

		public string function;

		public int enter_num;

		public int title;

		public uint model_ratio;

		public bool map_show;

		public string fixspeak;

		public string function_name;

		public string function_icon;

		public uint show_name;

		public uint[][] npc_voice;
	}
}
