/*
 * Serializes a zone post: its id, a list of forwarded posts, a birthday value, content, icon, job,
 * name, role and server ids, sex and time. These are followed by like, comment, picture and
 * forward lists, each of the record lists paired with a separate total. Nested records go through
 * the readLoop and writeLoop of PZoneMomentForwardInfo, PZoneMomentRole and PZoneMomentComment,
 * while pictures are plain strings. read and write must keep the same sequence, because nothing on
 * the wire marks field boundaries.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PZoneMoment : BaseProto
	{
		public uint id;
		public List<PZoneMomentForwardInfo> forwardMoment = new List<PZoneMomentForwardInfo>();
		public uint birthday;
		public string content = string.Empty;
		public string customIcon = string.Empty;
		public byte job;
		public string name = string.Empty;
		public uint roleId;
		public ushort servId;
		public uint sex;
		public uint time;
		public List<PZoneMomentRole> like = new List<PZoneMomentRole>();
		public uint likeNum;
		public List<PZoneMomentComment> comments = new List<PZoneMomentComment>();
		public uint commentNum;
		public List<string> pictures = new List<string>();
		public List<PZoneMomentForwardInfo> forwards = new List<PZoneMomentForwardInfo>();
		public uint forwardNum;
		
		public PZoneMoment()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			// forwardMoment is decoded before every scalar field except id; when it is empty, only
			// its count is consumed here.
			PZoneMomentForwardInfo.readLoop(msdata, forwardMoment);
			birthday = proto_util.readUInt(msdata);
			content = proto_util.readString(msdata);
			customIcon = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			roleId = proto_util.readUInt(msdata);
			servId = proto_util.readUShort(msdata);
			sex = proto_util.readUInt(msdata);
			time = proto_util.readUInt(msdata);
			PZoneMomentRole.readLoop(msdata, like);
			// likeNum is its own field, separate from the length of like, so the two values are
			// independent.
			likeNum = proto_util.readUInt(msdata);
			PZoneMomentComment.readLoop(msdata, comments);
			commentNum = proto_util.readUInt(msdata);
			// The picture count is read as a ushort, not through a readLoop helper, and that many
			// strings follow; a count of 3 reads three strings.
			ushort picturesCount = proto_util.readUShort(msdata);
			for (int i = 0; i < picturesCount; i++)
			{
				pictures.Add(proto_util.readString(msdata));
			}
			PZoneMomentForwardInfo.readLoop(msdata, forwards);
			forwardNum = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			PZoneMomentForwardInfo.writeLoop(msdata, forwardMoment);
			proto_util.writeUInt(msdata, birthday);
			proto_util.writeString(msdata, content);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, roleId);
			proto_util.writeUShort(msdata, servId);
			proto_util.writeUInt(msdata, sex);
			proto_util.writeUInt(msdata, time);
			PZoneMomentRole.writeLoop(msdata, like);
			proto_util.writeUInt(msdata, likeNum);
			PZoneMomentComment.writeLoop(msdata, comments);
			proto_util.writeUInt(msdata, commentNum);
			// Pictures are written at the same point where read takes them, between commentNum and
			// the forwards list.
			proto_util.writeLoopString(msdata, pictures);
			PZoneMomentForwardInfo.writeLoop(msdata, forwards);
			proto_util.writeUInt(msdata, forwardNum);
		}
		
		public static void readLoop( MemoryStream msdata, List<PZoneMoment> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PZoneMoment _v = new PZoneMoment();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PZoneMoment> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PZoneMoment _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
