/*
 * Decodes message 135_6: a list of PRobot entries and then an unsigned enterCount, read in that
 * fixed order from one stream.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class WildLeaderMirrorMsg_135_6 : BaseProto
	{
		public List<PCustomDataType.PRobot> list = new List<PCustomDataType.PRobot>();
		public uint enterCount;
		
		public WildLeaderMirrorMsg_135_6()
		{
		}
		
		/// <summary>
		/// 135*256 + 6 = 34566.
		/// </summary>
		public static int getCode()
		{
			return 34566;
		}

		public void read(MemoryStream msdata)
		{
			// The robot list comes first in the stream, so enterCount is read only after readLoop
			// has taken every entry.
			PCustomDataType.PRobot.readLoop(msdata, this.list);
			this.enterCount = proto_util.readUInt(msdata);
		}
	}
}
