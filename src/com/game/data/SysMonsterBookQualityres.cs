/*
 * A data row of type, quality_res, effect, an icon string and attribute as jagged rows.
 */
namespace com.game.data
{
	public class SysMonsterBookQualityres
	{
		public uint unikey;

		public uint type;

		public uint quality_res;

		public uint effect;

		public string icon;

		public uint[][] attribute;
	}
}
