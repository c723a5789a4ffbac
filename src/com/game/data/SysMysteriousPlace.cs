/*
 * A data row with prize rows, title_id and angle lists, getnew and resource_id.
 */
namespace com.game.data
{
	public class SysMysteriousPlace
	{
		public uint unikey;

		public uint id;

		public uint model;

		public uint[][] prize;

		public uint[] title_id;

		public uint getnew;

		public uint[] angle;

		public uint resource_id;
	}
}
