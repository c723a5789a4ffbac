/*
 * A data row keyed by a phone_mode string, with signed bord, skill and joystick.
 */
namespace com.game.data
{
	public class SysPhoneAdaptor
	{
		public uint unikey;

		public int id;

		public string phone_mode;

		public int bord;

		public int skill;

		public int joystick;
	}
}
