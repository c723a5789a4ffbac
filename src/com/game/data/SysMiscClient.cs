/*
 * A data row that holds character as string[][] rows and num as uint[][] rows.
 */
namespace com.game.data
{
	public class SysMiscClient
	{
		public uint unikey;

		public string[][] character;

		public uint[][] num;
	}
}
