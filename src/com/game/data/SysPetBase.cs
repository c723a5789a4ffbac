/*
 * A data row for one id: name, icon and model values, star as jagged rows with star_max,
 * awaken_max and lvl_max, two skill lists and attribute rows. The fields fly, height, kind and
 * recycle are signed.
 */
namespace com.game.data
{
	public class SysPetBase
	{
		public uint unikey;

		public uint id;

		public string name;

		public int fly;

		public uint head_icon;

		public uint model;

		public uint print;

		public uint model_radio;

		public int height;

		public uint[][] star;

		public uint star_max;

		public uint awaken_max;

		public uint lvl_max;

		public int kind;

		public int recycle;

		public uint att_type;

		public uint type;

		public uint quality;

		public uint[] skill2;

		public uint[] skill;

		public string doc;

		public uint exchange;

		public uint[][] attribute;
	}
}
