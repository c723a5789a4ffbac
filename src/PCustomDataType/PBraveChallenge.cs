/*
 * Gathers a name, sex, stage, reward state, challenge counters, two nested lists, job, level and
 * fight point into one record. read and write walk the fields in the same order. The nested lists
 * are handed to PKvt and PKeyValue, which place their own count-prefixed blocks in the middle of
 * this record, so a new field must go at the same place in both methods.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class PBraveChallenge : BaseProto
	{
		public string name = string.Empty;
		public int sex;
		public byte stage;
		public uint rewardState;
		public uint challengeCount;
		public uint challengeMax;
		public List<PKvt> pet = new List<PKvt>();
		public List<PKeyValue> reward = new List<PKeyValue>();
		public byte job;
		public uint lvl;
		public ulong fightPoint;
		
		public PBraveChallenge()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			name = proto_util.readString(msdata);
			// sex is signed but goes out through writeUInt. The cast keeps the bits, so -1 is sent
			// as 4294967295 and is read back with readInt.
			sex = proto_util.readInt(msdata);
			stage = proto_util.readUByte(msdata);
			rewardState = proto_util.readUInt(msdata);
			challengeCount = proto_util.readUInt(msdata);
			challengeMax = proto_util.readUInt(msdata);
			// These calls append to pet and reward, so calling read twice on one instance doubles
			// the entries instead of replacing them.
			PKvt.readLoop(msdata, pet);
			PKeyValue.readLoop(msdata, reward);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUInt(msdata);
			fightPoint = proto_util.readULong(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, (uint)sex);
			proto_util.writeUByte(msdata, stage);
			proto_util.writeUInt(msdata, rewardState);
			proto_util.writeUInt(msdata, challengeCount);
			proto_util.writeUInt(msdata, challengeMax);
			PKvt.writeLoop(msdata, pet);
			PKeyValue.writeLoop(msdata, reward);
			proto_util.writeUByte(msdata, job);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeULong(msdata, fightPoint);
		}
		
		public static void readLoop( MemoryStream msdata, List<PBraveChallenge> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PBraveChallenge _v = new PBraveChallenge();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PBraveChallenge> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PBraveChallenge _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
