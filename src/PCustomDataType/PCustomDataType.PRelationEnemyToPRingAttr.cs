/*
 * Converts a set of flat record classes to and from a positional binary stream through the
 * proto_util read and write helpers, and builds copies of them. Each class reads its fields in the
 * same fixed order its write method writes them, with no field tags, so the two methods must stay
 * in step. Nested lists go through the element type's static readLoop or writeLoop, which put a
 * 16-bit count before the elements. This lets PResource, PResourceRob, PResourceRobItemState,
 * PReturnLandingActivity and PReturnLandingActivityReward embed other records or PGoodsSimple
 * lists. DeepCopy reuses the same write and read pair, so a field left out of them is also left
 * out of copies.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
	/// <summary>
	/// Record with scalar and string fields only; the string fields start as string.Empty, so a
	/// newly constructed instance never holds null strings until read or user code replaces them.
	/// </summary>
	[System.Serializable]
	public class PRelationEnemy : BaseProto
	{		
		public ulong roleId;
		public string name = string.Empty;
		public byte job;
		public ushort lvl;
		public string guildName = string.Empty;
		public uint hate;
		public uint killTime;
		public byte isOnline;
		public uint fightpoint;
		public string customIcon = string.Empty;
		
		public PRelationEnemy(){ }
		
		/// <summary>
		/// Fills the fields strictly in stream order, starting at the stream's current position and
		/// leaving it just past the last string, so a caller can read the next record directly
		/// after. Swapping any two lines here without the matching change in write shifts every
		/// later field.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			roleId = proto_util.readULong(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			guildName = proto_util.readString(msdata);
			hate = proto_util.readUInt(msdata);
			killTime = proto_util.readUInt(msdata);
			isOnline = proto_util.readUByte(msdata);
			fightpoint = proto_util.readUInt(msdata);
			customIcon = proto_util.readString(msdata);
		}
		 
		/// <summary>
		/// Writes the same ten fields in exactly the order read consumes them; the widths follow
		/// from the helper used per field, such as writeUByte for job and isOnline.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			proto_util.writeULong(msdata,roleId);
			proto_util.writeString(msdata,name);
			proto_util.writeUByte(msdata,job);
			proto_util.writeUShort(msdata,lvl);
			proto_util.writeString(msdata,guildName);
			proto_util.writeUInt(msdata,hate);
			proto_util.writeUInt(msdata,killTime);
			proto_util.writeUByte(msdata,isOnline);
			proto_util.writeUInt(msdata,fightpoint);
			proto_util.writeString(msdata,customIcon);
		}
		
		/// <summary>
		/// Reads the element count, then calls read that many times on new instances and appends
		/// them to p. p is never cleared, so passing a list that already holds items keeps them and
		/// adds the decoded ones after.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PRelationEnemy> p)
		{
			// The count is read as a signed short and reinterpreted as unsigned, so a stored value
			// of -1 becomes 65535 and the loop tries to read 65535 elements; a stored 0 reads
			// nothing and leaves p unchanged.
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PRelationEnemy v = new PRelationEnemy();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		/// <summary>
		/// Writes p.Count as a signed short and then each element in list order. A count of 40000
		/// is written as -25536 and readLoop's ushort cast turns it back into 40000, so counts up
		/// to 65535 round-trip; larger counts do not fit the 16-bit header.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PRelationEnemy> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		/// <summary>
		/// MemberwiseClone copies every field value; this type holds only value types and immutable
		/// strings, so the copy cannot alter the original.
		/// </summary>
		public PRelationEnemy ShallowCopy()
		{
			return (PRelationEnemy)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Serializes this instance into a fresh MemoryStream and decodes it into a new object, so
		/// the result is equal field for field but shares no mutable state.
		/// </summary>
		public PRelationEnemy DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			// Rewinds to the start; write leaves the position at the end, and read would otherwise
			// start with nothing left to consume.
			data.Position = 0;
			PRelationEnemy v = new PRelationEnemy();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PResource : BaseProto
	{		
		public byte resId;
		public ushort lvl;
		public uint exp;
		public byte state;
		public uint restTime;
		public List<PResourceStar> starList = new List<PResourceStar>();
		
		public PResource(){ }
		
		/// <summary>
		/// Reads the five scalars and then the star list; because PResourceStar.readLoop appends,
		/// calling read twice on one instance leaves starList holding both sets of stars.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			resId = proto_util.readUByte(msdata);
			lvl = proto_util.readUShort(msdata);
			exp = proto_util.readUInt(msdata);
			state = proto_util.readUByte(msdata);
			restTime = proto_util.readUInt(msdata);
			// The nested list is last in the layout, so its count header comes right after
			// restTime.
			PResourceStar.readLoop(msdata, starList);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,resId);
			proto_util.writeUShort(msdata,lvl);
			proto_util.writeUInt(msdata,exp);
			proto_util.writeUByte(msdata,state);
			proto_util.writeUInt(msdata,restTime);
			PResourceStar.writeLoop(msdata, starList);
		}
		
		public static void readLoop(MemoryStream msdata, List<PResource> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PResource v = new PResource();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PResource> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		/// <summary>
		/// The clone and the original refer to the same starList object, so adding or removing
		/// stars through either is seen by both; use DeepCopy for an independent list.
		/// </summary>
		public PResource ShallowCopy()
		{
			return (PResource)this.MemberwiseClone();
		}
		
		/// <summary>
		/// The new instance starts with its own empty starList, which read fills, so the copied
		/// stars are new PResourceStar objects.
		/// </summary>
		public PResource DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PResource v = new PResource();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PResourceRob : BaseProto
	{		
		public byte id;
		public byte count;
		public List<PResourceRobItem> needResource = new List<PResourceRobItem>();
		public List<PGoodsSimple> reward = new List<PGoodsSimple>();
		
		public PResourceRob(){ }
		
		/// <summary>
		/// Two counted lists follow the two byte fields back to back; each carries its own count,
		/// so the reader knows where needResource ends and reward begins.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			count = proto_util.readUByte(msdata);
			PResourceRobItem.readLoop(msdata, needResource);
			PGoodsSimple.readLoop(msdata, reward);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,id);
			proto_util.writeUByte(msdata,count);
			PResourceRobItem.writeLoop(msdata, needResource);
			PGoodsSimple.writeLoop(msdata, reward);
		}
		
		public static void readLoop(MemoryStream msdata, List<PResourceRob> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PResourceRob v = new PResourceRob();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PResourceRob> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		/// <summary>
		/// needResource and reward are shared with the original, as MemberwiseClone copies list
		/// references, not list contents.
		/// </summary>
		public PResourceRob ShallowCopy()
		{
			return (PResourceRob)this.MemberwiseClone();
		}
		
		public PResourceRob DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PResourceRob v = new PResourceRob();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PResourceRobItem : BaseProto
	{		
		public uint id;
		public byte num;
		public List<uint> list = new List<uint>();
		
		public PResourceRobItem(){ }
		
		/// <summary>
		/// The uint list is decoded by proto_util.readLoopUInt rather than a record readLoop, so
		/// its on-stream form is whatever that helper and writeLoopUInt agree on.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			num = proto_util.readUByte(msdata);
			proto_util.readLoopUInt(msdata, list);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,num);
			proto_util.writeLoopUInt(msdata, list);
		}
		
		public static void readLoop(MemoryStream msdata, List<PResourceRobItem> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PResourceRobItem v = new PResourceRobItem();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PResourceRobItem> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PResourceRobItem ShallowCopy()
		{
			return (PResourceRobItem)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Goes through write and read, so the copy gets its own list of uint values instead of
		/// sharing list with the original.
		/// </summary>
		public PResourceRobItem DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PResourceRobItem v = new PResourceRobItem();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PResourceRobItemState : BaseProto
	{		
		public byte id;
		public byte type;
		public List<PResourceRobItemStateInfo> state = new List<PResourceRobItemStateInfo>();
		
		public PResourceRobItemState(){ }
		
		/// <summary>
		/// Reads id and type, then appends the PResourceRobItemStateInfo entries to state, which
		/// must be non-null; it is initialized at declaration for that reason.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			type = proto_util.readUByte(msdata);
			PResourceRobItemStateInfo.readLoop(msdata, state);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,id);
			proto_util.writeUByte(msdata,type);
			PResourceRobItemStateInfo.writeLoop(msdata, state);
		}
		
		public static void readLoop(MemoryStream msdata, List<PResourceRobItemState> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PResourceRobItemState v = new PResourceRobItemState();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PResourceRobItemState> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		/// <summary>
		/// Only the state list reference is copied, so entries edited through the copy also change
		/// in the original.
		/// </summary>
		public PResourceRobItemState ShallowCopy()
		{
			return (PResourceRobItemState)this.MemberwiseClone();
		}
		
		public PResourceRobItemState DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PResourceRobItemState v = new PResourceRobItemState();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PResourceRobItemStateInfo : BaseProto
	{		
		public uint id;
		public byte cur;
		public byte sum;
		
		public PResourceRobItemStateInfo(){ }
		
		/// <summary>
		/// A fixed-size record: one uint field followed by two byte fields, with no nested lists;
		/// cur and sum each range 0 to 255.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			cur = proto_util.readUByte(msdata);
			sum = proto_util.readUByte(msdata);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeUByte(msdata,cur);
			proto_util.writeUByte(msdata,sum);
		}
		
		public static void readLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PResourceRobItemStateInfo v = new PResourceRobItemStateInfo();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PResourceRobItemStateInfo> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PResourceRobItemStateInfo ShallowCopy()
		{
			return (PResourceRobItemStateInfo)this.MemberwiseClone();
		}
		
		public PResourceRobItemStateInfo DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PResourceRobItemStateInfo v = new PResourceRobItemStateInfo();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PResourceStar : BaseProto
	{		
		public byte type;
		public byte star;
		
		public PResourceStar(){ }
		
		/// <summary>
		/// The smallest record here, two byte fields; PResource reads a counted list of these as
		/// its final field.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			star = proto_util.readUByte(msdata);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,type);
			proto_util.writeUByte(msdata,star);
		}
		
		public static void readLoop(MemoryStream msdata, List<PResourceStar> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PResourceStar v = new PResourceStar();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PResourceStar> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PResourceStar ShallowCopy()
		{
			return (PResourceStar)this.MemberwiseClone();
		}
		
		public PResourceStar DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PResourceStar v = new PResourceStar();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PReturnLandingActivity : BaseProto
	{		
		public uint id;
		public string title = string.Empty;
		public string desc = string.Empty;
		public uint startTime;
		public uint endTime;
		public uint leaveTime;
		public ushort leaveLvl;
		public List<PReturnLandingActivityReward> list = new List<PReturnLandingActivityReward>();
		
		public PReturnLandingActivity(){ }
		
		/// <summary>
		/// The two strings sit between id and the time fields, so their encoded lengths decide
		/// where startTime begins; the reward list closes the record.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUInt(msdata);
			title = proto_util.readString(msdata);
			desc = proto_util.readString(msdata);
			startTime = proto_util.readUInt(msdata);
			endTime = proto_util.readUInt(msdata);
			leaveTime = proto_util.readUInt(msdata);
			leaveLvl = proto_util.readUShort(msdata);
			PReturnLandingActivityReward.readLoop(msdata, list);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUInt(msdata,id);
			proto_util.writeString(msdata,title);
			proto_util.writeString(msdata,desc);
			proto_util.writeUInt(msdata,startTime);
			proto_util.writeUInt(msdata,endTime);
			proto_util.writeUInt(msdata,leaveTime);
			proto_util.writeUShort(msdata,leaveLvl);
			PReturnLandingActivityReward.writeLoop(msdata, list);
		}
		
		public static void readLoop(MemoryStream msdata, List<PReturnLandingActivity> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PReturnLandingActivity v = new PReturnLandingActivity();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PReturnLandingActivity> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PReturnLandingActivity ShallowCopy()
		{
			return (PReturnLandingActivity)this.MemberwiseClone();
		}
		
		/// <summary>
		/// The rebuilt object gets new PReturnLandingActivityReward instances, each with its own
		/// goods lists, since DeepCopy recurses through the nested write and read.
		/// </summary>
		public PReturnLandingActivity DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PReturnLandingActivity v = new PReturnLandingActivity();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PReturnLandingActivityReward : BaseProto
	{		
		public byte day;
		public byte landStatus;
		public List<PGoodsSimple> landingReward = new List<PGoodsSimple>();
		public byte payStatus;
		public List<PGoodsSimple> payReward = new List<PGoodsSimple>();
		
		public PReturnLandingActivityReward(){ }
		
		/// <summary>
		/// Scalars and lists are interleaved: day, landStatus, the landing goods list, payStatus,
		/// then the pay goods list. payStatus therefore starts right after the last landing reward,
		/// and misreading that list misplaces payStatus.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			day = proto_util.readUByte(msdata);
			landStatus = proto_util.readUByte(msdata);
			PGoodsSimple.readLoop(msdata, landingReward);
			payStatus = proto_util.readUByte(msdata);
			PGoodsSimple.readLoop(msdata, payReward);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,day);
			proto_util.writeUByte(msdata,landStatus);
			PGoodsSimple.writeLoop(msdata, landingReward);
			proto_util.writeUByte(msdata,payStatus);
			PGoodsSimple.writeLoop(msdata, payReward);
		}
		
		public static void readLoop(MemoryStream msdata, List<PReturnLandingActivityReward> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PReturnLandingActivityReward v = new PReturnLandingActivityReward();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PReturnLandingActivityReward> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		/// <summary>
		/// MemberwiseClone shares both landingReward and payReward with the original.
		/// </summary>
		public PReturnLandingActivityReward ShallowCopy()
		{
			return (PReturnLandingActivityReward)this.MemberwiseClone();
		}
		
		public PReturnLandingActivityReward DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PReturnLandingActivityReward v = new PReturnLandingActivityReward();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PReturnLandingActivityUpdate : BaseProto
	{		
		/// <summary>
		/// id is a ushort here, unlike the uint id of PReturnLandingActivity, so it is written with
		/// the two-byte helper and cannot hold values above 65535.
		/// </summary>
		public ushort id;
		public byte day;
		public byte landStatus;
		public byte payStatus;
		
		public PReturnLandingActivityUpdate(){ }
		
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUShort(msdata);
			day = proto_util.readUByte(msdata);
			landStatus = proto_util.readUByte(msdata);
			payStatus = proto_util.readUByte(msdata);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUShort(msdata,id);
			proto_util.writeUByte(msdata,day);
			proto_util.writeUByte(msdata,landStatus);
			proto_util.writeUByte(msdata,payStatus);
		}
		
		public static void readLoop(MemoryStream msdata, List<PReturnLandingActivityUpdate> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PReturnLandingActivityUpdate v = new PReturnLandingActivityUpdate();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PReturnLandingActivityUpdate> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PReturnLandingActivityUpdate ShallowCopy()
		{
			return (PReturnLandingActivityUpdate)this.MemberwiseClone();
		}
		
		public PReturnLandingActivityUpdate DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PReturnLandingActivityUpdate v = new PReturnLandingActivityUpdate();
			v.read(data);
			return v;
		}
	}
	
	/// <summary>
	/// Same read, write, loop and copy pattern as the other records, but declared without the
	/// BaseProto base class.
	/// </summary>
	[System.Serializable]
	public class PRewardFind
	{		
		public byte id;
		public byte remain;
		public byte already;
		
		public PRewardFind(){ }
		
		public void read(MemoryStream msdata)
		{
			id = proto_util.readUByte(msdata);
			remain = proto_util.readUByte(msdata);
			already = proto_util.readUByte(msdata);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,id);
			proto_util.writeUByte(msdata,remain);
			proto_util.writeUByte(msdata,already);
		}
		
		public static void readLoop(MemoryStream msdata, List<PRewardFind> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PRewardFind v = new PRewardFind();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		public static void writeLoop(MemoryStream msdata, List<PRewardFind> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PRewardFind ShallowCopy()
		{
			return (PRewardFind)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Copies through a write and read round trip even though all three fields are bytes,
		/// giving the same result a ShallowCopy would.
		/// </summary>
		public PRewardFind DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PRewardFind v = new PRewardFind();
			v.read(data);
			return v;
		}
	}
	
	[System.Serializable]
	public class PRingAttr : BaseProto
	{		
		public byte type;
		public uint percVal;
		public uint fixedVal;
		
		public PRingAttr(){ }
		
		/// <summary>
		/// Reads one byte for type followed by the two uint values, in the order write emits them.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			type = proto_util.readUByte(msdata);
			percVal = proto_util.readUInt(msdata);
			fixedVal = proto_util.readUInt(msdata);
		}
		 
		public void write(MemoryStream msdata)
		{
			proto_util.writeUByte(msdata,type);
			proto_util.writeUInt(msdata,percVal);
			proto_util.writeUInt(msdata,fixedVal);
		}
		
		public static void readLoop(MemoryStream msdata, List<PRingAttr> p)
		{
			ushort len = (ushort)proto_util.readShort(msdata);
			for(int i = 0; i < len; i++)
			{
				PRingAttr v = new PRingAttr();
				v.read(msdata);
				p.Add(v);
			}
		}
		
		/// <summary>
		/// Writes the count header and then each attribute; an empty list produces only the header,
		/// which readLoop turns back into zero elements.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PRingAttr> p)
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach(var v in p)
				v.write(msdata);
		}
		
		public PRingAttr ShallowCopy()
		{
			return (PRingAttr)this.MemberwiseClone();
		}
		
		/// <summary>
		/// With only value-type fields, this returns an independent object just as ShallowCopy
		/// would, at the extra cost of a stream round trip.
		/// </summary>
		public PRingAttr DeepCopy()
		{
			MemoryStream data = new MemoryStream();
			write(data);
			data.Position = 0;
			PRingAttr v = new PRingAttr();
			v.read(data);
			return v;
		}
	}
	
}
