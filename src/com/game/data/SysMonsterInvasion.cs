/*
 * A data row that mixes single uint fields and a name with a show list, born as jagged rows and
 * refresh as a flat list.
 */
namespace com.game.data
{
	public class SysMonsterInvasion
	{
		public uint unikey;

		public uint map;

		public uint model;

		public uint print;

		public uint radio;

		public uint num;

		public string name;

		public uint copy;

		public uint monster;

		public uint[] show;

		public uint[][] born;

		public uint power;

		public uint[] refresh;

		public uint time;
	}
}
