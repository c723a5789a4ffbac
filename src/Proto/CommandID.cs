namespace Proto
{
	/// <summary>
	/// Command codes of module 29 used by the Taier pass. Each code is module * 256 + message.
	/// </summary>
	public class CommandID
	{
		public const uint _29_120 = 29 * 256 + 120;
		public const uint _29_121 = 29 * 256 + 121;
		public const uint _29_122 = 29 * 256 + 122;
		public const uint _29_123 = 29 * 256 + 123;
		public const uint _29_124 = 29 * 256 + 124;
		public const uint _29_125 = 29 * 256 + 125;
		public const uint _29_126 = 29 * 256 + 126;
	}
}
