/*
 * Job record with many side-by-side arrays such as model, head, Hairstyle, Haircolor, Face and
 * weapon, and nothing here checks that they share a length.
 */
namespace com.game.data
{
	public class SysJob
	{
		public uint unikey;

		public uint job;

		public uint lvl;

		public uint role_lvl;

		public uint blood;

		public uint task_id;

		public string anniu_desc;

		public string name;

		public uint[] model;

		public uint[] head;

		public uint[] Hairstyle;

		public uint[] Haircolor;

		public uint[] Face;

		public uint[] weapon;

		public string[] string1;

		public string[] string2;

		/// <summary>
		/// task is jagged like attribute below, so each inner array may differ in length.
		/// </summary>
		public uint[][] task;

		public uint[] skill_show;

		public uint[] movie;

		public string[] icon;

		public string[] desc;

		public uint[][] attribute;
	}
}
