/*
 * Plain record that maps an id to a single fight_point value.
 */
namespace com.game.data
{
	public class SysFightPoint
	{
		public uint unikey;

		public uint id;

		public uint fight_point;
	}
}
