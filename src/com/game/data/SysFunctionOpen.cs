/*
 * Function record holding an id, three text fields and a tips_item array.
 */
namespace com.game.data
{
	public class SysFunctionOpen
	{
		public uint unikey;

		public int id;

		public string function_name;

		public string desc;

		public string tips_desc;

		public uint[] tips_item;
	}
}
