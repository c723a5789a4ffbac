/*
 * A data row of id, type, condition, a diam list and desc.
 */
namespace com.game.data
{
	public class SysRedPacket
	{
		public uint unikey;

		public uint id;

		public uint type;

		public uint condition;

		public uint[] diam;

		public string desc;
	}
}
