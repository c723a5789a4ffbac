/*
 * A data row for one bookid and bookgrid, with card, model, zoom and quality values, plus approach
 * and attribute as jagged rows.
 */
namespace com.game.data
{
	public class SysMonsterBookBase
	{
		public uint unikey;

		public uint bookid;

		public uint bookgrid;

		public uint exp;

		public uint type;

		public uint card;

		public uint card_zoom;

		public uint model;

		public uint model_zoom;

		public uint quality;

		public uint[][] approach;

		public uint[][] attribute;
	}
}
