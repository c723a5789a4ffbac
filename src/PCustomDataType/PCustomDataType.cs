/*
 * Plain data records that serialize themselves to and from a MemoryStream using proto_util
 * primitives in a fixed field order, with no field tags or lengths apart from list counts. Each
 * class pairs a read and a write that walk the same fields in the same sequence. Lists of records
 * travel through static readLoop/writeLoop helpers that put a short count in front of the
 * elements. Composite records such as PElf, PEquip and PEquipAppraiseList nest by calling the
 * element type's readLoop/writeLoop, so a child's layout sits inline inside its parent's. Every
 * class also offers ShallowCopy through MemberwiseClone, and DeepCopy, which writes the record to
 * a fresh stream and reads it back.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Carries two nested lists whose elements are written inline between its scalar fields, so its
	/// layout depends on PElfEquip and PElfSoul keeping their own field orders.
	/// </summary>
	[System.Serializable]
	public class PElf : BaseProto
	{
		public uint id;
		public uint elfId;
		public uint pos;
		public byte star;
		public uint lvl;
		public uint exp;
		public byte soulNum;
		public byte state;
		public byte isAdventure;
		public List<PElfEquip> equipList = new List<PElfEquip>();	// 身上装备
		public List<PElfSoul> list = new List<PElfSoul>();	// 身上残魂
		
		public PElf()
		{
		}
		
		/// <summary>
		/// Fills this instance by consuming fields in exactly the order write emits them. Lists are
		/// appended to rather than cleared, so reading into an instance that already holds entries
		/// leaves the old entries in front of the new ones; DeepCopy avoids this by reading into a
		/// new instance.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			elfId = proto_util.readUInt(msdata);
			pos = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
			lvl = proto_util.readUInt(msdata);
			exp = proto_util.readUInt(msdata);
			soulNum = proto_util.readUByte(msdata);
			state = proto_util.readUByte(msdata);
			// Consumes a short count followed by that many PElfEquip records, then the PElfSoul
			// list in the same form.
			PElfEquip.readLoop(msdata, equipList);
			PElfSoul.readLoop(msdata, list);
			// isAdventure comes after both lists on the wire even though it is declared before
			// them. It must stay last in both read and write, or every later byte would be
			// misread.
			isAdventure = proto_util.readUByte(msdata);
		}
		
		/// <summary>
		/// Mirrors read field for field. A new field must go at the same position in both methods
		/// because the stream has no tags to match fields by name.
		/// </summary>
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, elfId);
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUByte(msdata, star);
			proto_util.writeUInt(msdata, lvl);
			proto_util.writeUInt(msdata, exp);
			proto_util.writeUByte(msdata, soulNum);
			proto_util.writeUByte(msdata, state);
			PElfEquip.writeLoop(msdata, equipList);
			PElfSoul.writeLoop(msdata, list);
			proto_util.writeUByte(msdata, isAdventure);
		}
		
		/// <summary>
		/// Reads a 16-bit count, then parses that many records back to back, each starting where
		/// the previous one stopped. A count of 0 or below runs the loop zero times and adds
		/// nothing. Example: a count of 2 appends two new PElf instances to p in stream order.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PElf> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PElf _v = new PElf();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// Writes the list size as a short, then each record in list order. The cast keeps only 16
		/// bits, so only sizes up to 32767 are written as they are.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PElf> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PElf _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// MemberwiseClone copies the scalar fields, but the copy shares the same equipList and
		/// list objects, so adding to one copy's lists changes the other's.
		/// </summary>
		public PElf ShallowCopy()
		{
			return (PElf)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Round-trips through a new stream, so the result gets new lists and new element objects.
		/// Only fields that write covers carry over into the copy.
		/// </summary>
		public PElf DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			// write leaves the position at the end of the data. Without rewinding, read would
			// start past it.
			stream.Position = 0;
			PElf ret = new PElf();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Record mixing two strings with a PKeyValue list. Unlike PElf, its read and write follow the
	/// declaration order exactly.
	/// </summary>
	[System.Serializable]
	public class PElfAdventureRob : BaseProto
	{
		public ulong roleId;
		public byte id;
		public string name = string.Empty;
		public byte job;
		public string customIcon = string.Empty;
		public uint fightPoint;
		public List<PKeyValue> reward = new List<PKeyValue>();	// id-数量
		public byte beRob;
		
		public PElfAdventureRob()
		{
		}
		
		public void read( MemoryStream msdata )
		{
			// roleId is the first value on the wire and the only unsigned long here, read with
			// readULong.
			roleId = proto_util.readULong(msdata);
			id = proto_util.readUByte(msdata);
			name = proto_util.readString(msdata);
			job = proto_util.readUByte(msdata);
			customIcon = proto_util.readString(msdata);
			fightPoint = proto_util.readUInt(msdata);
			// reward is stored as a short count plus that many PKeyValue records, and beRob is
			// read only after all of them are consumed.
			PKeyValue.readLoop(msdata, reward);
			beRob = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeULong(msdata, roleId);
			proto_util.writeUByte(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUByte(msdata, job);
			proto_util.writeString(msdata, customIcon);
			proto_util.writeUInt(msdata, fightPoint);
			PKeyValue.writeLoop(msdata, reward);
			proto_util.writeUByte(msdata, beRob);
		}
		
		/// <summary>
		/// Same counted-list pattern as the other records: a short count, then that many records
		/// parsed in sequence; a count of 0 or below leaves p unchanged.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PElfAdventureRob> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PElfAdventureRob _v = new PElfAdventureRob();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PElfAdventureRob> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PElfAdventureRob _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the reward list with the original, while its strings and scalars are
		/// copied by value or by immutable reference.
		/// </summary>
		public PElfAdventureRob ShallowCopy()
		{
			return (PElfAdventureRob)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Gives the copy its own reward list and PKeyValue objects by serializing and parsing
		/// again.
		/// </summary>
		public PElfAdventureRob DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PElfAdventureRob ret = new PElfAdventureRob();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Flat record of value-type fields only, so ShallowCopy and DeepCopy both produce a fully
	/// independent copy here.
	/// </summary>
	[System.Serializable]
	public class PElfAdventureTask : BaseProto
	{
		public byte id;
		public uint taskId;
		public uint time;
		public byte beRob;
		public byte isReward;
		
		public PElfAdventureTask()
		{
		}
		
		/// <summary>
		/// Reads id, taskId, time, beRob and isReward in declaration order. write must use the same
		/// order.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUByte(msdata);
			taskId = proto_util.readUInt(msdata);
			time = proto_util.readUInt(msdata);
			beRob = proto_util.readUByte(msdata);
			isReward = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, id);
			proto_util.writeUInt(msdata, taskId);
			proto_util.writeUInt(msdata, time);
			proto_util.writeUByte(msdata, beRob);
			proto_util.writeUByte(msdata, isReward);
		}
		
		/// <summary>
		/// Example: a leading count of 3 makes three PElfAdventureTask instances, each reading its
		/// five fields in turn.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PElfAdventureTask> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PElfAdventureTask _v = new PElfAdventureTask();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PElfAdventureTask> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PElfAdventureTask _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// No reference-type fields, so this clone is already independent of the original.
		/// </summary>
		public PElfAdventureTask ShallowCopy()
		{
			return (PElfAdventureTask)this.MemberwiseClone();
		}
		
		public PElfAdventureTask DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PElfAdventureTask ret = new PElfAdventureTask();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Element type of PElf.equipList. It has no count of its own; its three fields are read in
	/// declaration order.
	/// </summary>
	[System.Serializable]
	public class PElfEquip : BaseProto
	{
		public uint id;
		public byte pos;
		public byte star;
		
		public PElfEquip()
		{
		}
		
		/// <summary>
		/// id is read as a uint, then pos and star as single unsigned bytes.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			pos = proto_util.readUByte(msdata);
			star = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUByte(msdata, star);
		}
		
		/// <summary>
		/// Called from PElf.read to rebuild equipList from a short count and that many three-field
		/// entries.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PElfEquip> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PElfEquip _v = new PElfEquip();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PElfEquip> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PElfEquip _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PElfEquip ShallowCopy()
		{
			return (PElfEquip)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Round-trip copy; for this value-only record the result equals ShallowCopy.
		/// </summary>
		public PElfEquip DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PElfEquip ret = new PElfEquip();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Element type of PElf.list. Its five fields repeat, in the same order and widths, the first
	/// five fields of PElf (id, elfId, pos, star, lvl), but it stops there.
	/// </summary>
	[System.Serializable]
	public class PElfSoul : BaseProto
	{
		public uint id;
		public uint elfId;
		public uint pos;
		public byte star;
		public uint lvl;
		
		public PElfSoul()
		{
		}
		
		/// <summary>
		/// star is the only byte-wide field; the other four go through readUInt.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			elfId = proto_util.readUInt(msdata);
			pos = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
			lvl = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeUInt(msdata, elfId);
			proto_util.writeUInt(msdata, pos);
			proto_util.writeUByte(msdata, star);
			proto_util.writeUInt(msdata, lvl);
		}
		
		/// <summary>
		/// Called from PElf.read after the equip list, so the two lists are told apart only by
		/// their position in the stream.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PElfSoul> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PElfSoul _v = new PElfSoul();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PElfSoul> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PElfSoul _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PElfSoul ShallowCopy()
		{
			return (PElfSoul)this.MemberwiseClone();
		}
		
		public PElfSoul DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PElfSoul ret = new PElfSoul();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Declares no base class, unlike most records here, yet follows the same read/write/loop/copy
	/// pattern.
	/// </summary>
	[System.Serializable]
	public class PEquip
	{
		public byte pos;
		public byte transLvl;
		public byte transExp;
		public uint fightPoint;
		public byte wingLvl;
		public List<PKeyValue> wingAttr = new List<PKeyValue>(); // 铸印属性
		public List<PEquipAppraise> appraiseAttr = new List<PEquipAppraise>();	// 鉴定属性
		public List<uint> ringStrenAttr = new List<uint>(); // 强化戒指基础属性
		public byte elemType;	// 灵性属性
		public List<PKeyValue> prefix = new List<PKeyValue>();	// 装备附加属性
		public List<PPolish> polishAttrs = new List<PPolish>(); // 附魔属性
		public List<PPolish> polishingAttrs = new List<PPolish>(); // 附魔准备属性
		
		public PEquip()
		{
		}
		
		/// <summary>
		/// Five scalars come first, then six lists with the scalar elemType placed between them.
		/// The order of lists and scalars must match write exactly.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUByte(msdata);
			transLvl = proto_util.readUByte(msdata);
			transExp = proto_util.readUByte(msdata);
			fightPoint = proto_util.readUInt(msdata);
			wingLvl = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, wingAttr);
			PEquipAppraise.readLoop(msdata, appraiseAttr);
			// ringStrenAttr holds plain uints, so it goes through proto_util's uint list helper
			// rather than a record readLoop.
			proto_util.readLoopUInt(msdata, ringStrenAttr);
			elemType = proto_util.readUByte(msdata);
			PKeyValue.readLoop(msdata, prefix);
			// The two PPolish lists are read back to back with nothing between them, so only their
			// order decides which list gets which entries.
			PPolish.readLoop(msdata, polishAttrs);
			PPolish.readLoop(msdata, polishingAttrs);
		}
		
		/// <summary>
		/// Writes the same sequence read expects, including elemType between the uint list and
		/// prefix.
		/// </summary>
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUByte(msdata, transLvl);
			proto_util.writeUByte(msdata, transExp);
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUByte(msdata, wingLvl);
			PKeyValue.writeLoop(msdata, wingAttr);
			PEquipAppraise.writeLoop(msdata, appraiseAttr);
			proto_util.writeLoopUInt(msdata, ringStrenAttr);
			proto_util.writeUByte(msdata, elemType);
			PKeyValue.writeLoop(msdata, prefix);
			PPolish.writeLoop(msdata, polishAttrs);
			PPolish.writeLoop(msdata, polishingAttrs);
		}
		
		public static void readLoop( MemoryStream msdata, List<PEquip> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquip _v = new PEquip();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquip> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquip _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares all six list objects with the original; use DeepCopy when either side
		/// will edit its lists.
		/// </summary>
		public PEquip ShallowCopy()
		{
			return (PEquip)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Gives the copy its own six lists and their elements by writing them out and reading them
		/// back.
		/// </summary>
		public PEquip DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquip ret = new PEquip();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Element of PEquip.appraiseAttr and of PEquipAppraiseArray. isPerc is the only bool field
	/// among these records and goes through readBool/writeBool.
	/// </summary>
	[System.Serializable]
	public class PEquipAppraise : BaseProto
	{
		public byte type;
		public bool isPerc;
		public uint val;
		public byte color;
		
		public PEquipAppraise()
		{
		}
		
		/// <summary>
		/// Reads type, isPerc, val and color in declaration order.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			type = proto_util.readUByte(msdata);
			isPerc = proto_util.readBool(msdata);
			val = proto_util.readUInt(msdata);
			color = proto_util.readUByte(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeBool(msdata, isPerc);
			proto_util.writeUInt(msdata, val);
			proto_util.writeUByte(msdata, color);
		}
		
		/// <summary>
		/// Used by PEquip.read and by PEquipAppraiseArray.read; both rely on the same short-count
		/// prefix.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PEquipAppraise> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquipAppraise _v = new PEquipAppraise();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquipAppraise> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquipAppraise _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PEquipAppraise ShallowCopy()
		{
			return (PEquipAppraise)this.MemberwiseClone();
		}
		
		public PEquipAppraise DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquipAppraise ret = new PEquipAppraise();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Wraps one list of PEquipAppraise so that PEquipAppraiseList can hold a list of such lists.
	/// </summary>
	[System.Serializable]
	public class PEquipAppraiseArray : BaseProto
	{
		public List<PEquipAppraise> list = new List<PEquipAppraise>();
		
		public PEquipAppraiseArray()
		{
		}
		
		/// <summary>
		/// The whole record is one counted list: a short count, then that many PEquipAppraise
		/// entries, with no other fields.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			PEquipAppraise.readLoop(msdata, list);
		}
		
		public void write( MemoryStream msdata )
		{
			PEquipAppraise.writeLoop(msdata, list);
		}
		
		/// <summary>
		/// Each element read here itself starts with its own inner count, so the stream holds
		/// counts nested two levels deep.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PEquipAppraiseArray> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquipAppraiseArray _v = new PEquipAppraiseArray();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquipAppraiseArray> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquipAppraiseArray _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PEquipAppraiseArray ShallowCopy()
		{
			return (PEquipAppraiseArray)this.MemberwiseClone();
		}
		
		/// <summary>
		/// The copy gets a new inner list with new PEquipAppraise objects.
		/// </summary>
		public PEquipAppraiseArray DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquipAppraiseArray ret = new PEquipAppraiseArray();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Holds an id and a list of lists. Example: attr with two arrays of 1 and 3 entries is written
	/// as id, count 2, then count 1 with one entry, then count 3 with three entries.
	/// </summary>
	[System.Serializable]
	public class PEquipAppraiseList : BaseProto
	{
		public uint id;
		public List<PEquipAppraiseArray> attr = new List<PEquipAppraiseArray>();
		
		public PEquipAppraiseList()
		{
		}
		
		/// <summary>
		/// id must be read before the nested lists because write emits it first.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			PEquipAppraiseArray.readLoop(msdata, attr);
		}
		
		/// <summary>
		/// Writes the outer count through PEquipAppraiseArray.writeLoop; each array then writes its
		/// own inner count.
		/// </summary>
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			PEquipAppraiseArray.writeLoop(msdata, attr);
		}
		
		public static void readLoop( MemoryStream msdata, List<PEquipAppraiseList> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquipAppraiseList _v = new PEquipAppraiseList();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquipAppraiseList> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquipAppraiseList _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PEquipAppraiseList ShallowCopy()
		{
			return (PEquipAppraiseList)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Round-trips the nested structure, so no inner list is shared with the original.
		/// </summary>
		public PEquipAppraiseList DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquipAppraiseList ret = new PEquipAppraiseList();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Pairs an id with a list of plain uints handled by proto_util's uint list helpers.
	/// </summary>
	[System.Serializable]
	public class PEquipAttrs : BaseProto
	{
		public uint id;
		public List<uint> attrs = new List<uint>();
		
		public PEquipAttrs()
		{
		}
		
		/// <summary>
		/// The uint list follows id directly, with no separator.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUInt(msdata);
			proto_util.readLoopUInt(msdata, attrs);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, id);
			proto_util.writeLoopUInt(msdata, attrs);
		}
		
		public static void readLoop( MemoryStream msdata, List<PEquipAttrs> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquipAttrs _v = new PEquipAttrs();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquipAttrs> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquipAttrs _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares the attrs list with the original.
		/// </summary>
		public PEquipAttrs ShallowCopy()
		{
			return (PEquipAttrs)this.MemberwiseClone();
		}
		
		public PEquipAttrs DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquipAttrs ret = new PEquipAttrs();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Two-field record; markId is the only field read with readUShort in this record.
	/// </summary>
	[System.Serializable]
	public class PEquipMark : BaseProto
	{
		public uint equipId;
		public ushort markId;
		
		public PEquipMark()
		{
		}
		
		/// <summary>
		/// equipId (uint) is read before markId (ushort); swapping them would change both values'
		/// widths on the wire.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			equipId = proto_util.readUInt(msdata);
			markId = proto_util.readUShort(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, equipId);
			proto_util.writeUShort(msdata, markId);
		}
		
		/// <summary>
		/// Parses a short count, then that many equipId/markId pairs.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PEquipMark> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquipMark _v = new PEquipMark();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquipMark> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquipMark _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PEquipMark ShallowCopy()
		{
			return (PEquipMark)this.MemberwiseClone();
		}
		
		public PEquipMark DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquipMark ret = new PEquipMark();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Declares no base class. Nine scalar fields of mixed widths come before three lists, and each
	/// width must match between read and write.
	/// </summary>
	[System.Serializable]
	public class PEquipPos
	{
		public byte pos;
		public ushort stren;
		public byte strenRate;
		public uint strenBless;
		public byte grade;
		public ushort refine;
		public uint refineExp;
		public byte luck;
		public uint luckExp;
		public List<PKeyValue> prefix = new List<PKeyValue>();	// 词条属性
		public List<uint> gemList = new List<uint>();	// 宝石列
		public List<PMarks> marks = new List<PMarks>();	// 铭文属性
		
		public PEquipPos()
		{
		}
		
		/// <summary>
		/// stren and refine are read as unsigned shorts, strenBless, refineExp and luckExp as
		/// uints, and the rest as bytes, in the order shown.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			pos = proto_util.readUByte(msdata);
			stren = proto_util.readUShort(msdata);
			strenRate = proto_util.readUByte(msdata);
			strenBless = proto_util.readUInt(msdata);
			grade = proto_util.readUByte(msdata);
			refine = proto_util.readUShort(msdata);
			refineExp = proto_util.readUInt(msdata);
			luck = proto_util.readUByte(msdata);
			luckExp = proto_util.readUInt(msdata);
			// The three lists come last, in the order prefix, gemList, marks. gemList holds plain
			// uints through the uint list helper.
			PKeyValue.readLoop(msdata, prefix);
			proto_util.readLoopUInt(msdata, gemList);
			PMarks.readLoop(msdata, marks);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, pos);
			proto_util.writeUShort(msdata, stren);
			proto_util.writeUByte(msdata, strenRate);
			proto_util.writeUInt(msdata, strenBless);
			proto_util.writeUByte(msdata, grade);
			proto_util.writeUShort(msdata, refine);
			proto_util.writeUInt(msdata, refineExp);
			proto_util.writeUByte(msdata, luck);
			proto_util.writeUInt(msdata, luckExp);
			PKeyValue.writeLoop(msdata, prefix);
			proto_util.writeLoopUInt(msdata, gemList);
			PMarks.writeLoop(msdata, marks);
		}
		
		public static void readLoop( MemoryStream msdata, List<PEquipPos> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PEquipPos _v = new PEquipPos();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PEquipPos> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PEquipPos _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares prefix, gemList and marks with the original.
		/// </summary>
		public PEquipPos ShallowCopy()
		{
			return (PEquipPos)this.MemberwiseClone();
		}
		
		public PEquipPos DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PEquipPos ret = new PEquipPos();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// The name string sits between id and countdown, and costList is a counted list of
	/// PGoodsSimple at the end.
	/// </summary>
	[System.Serializable]
	public class PExchange : BaseProto
	{
		public ushort id;
		public string name = string.Empty;
		public uint countdown;
		public uint goodsId;
		public ushort num;
		public byte type;
		public ushort sum;
		public ushort count;
		public List<PGoodsSimple> costList = new List<PGoodsSimple>();
		
		public PExchange()
		{
		}
		
		/// <summary>
		/// id, num, sum and count are read as unsigned shorts, countdown and goodsId as uints, and
		/// type as a byte, in the order shown.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			id = proto_util.readUShort(msdata);
			name = proto_util.readString(msdata);
			countdown = proto_util.readUInt(msdata);
			goodsId = proto_util.readUInt(msdata);
			num = proto_util.readUShort(msdata);
			type = proto_util.readUByte(msdata);
			sum = proto_util.readUShort(msdata);
			count = proto_util.readUShort(msdata);
			// costList is read last as a short count plus that many PGoodsSimple records.
			PGoodsSimple.readLoop(msdata, costList);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, id);
			proto_util.writeString(msdata, name);
			proto_util.writeUInt(msdata, countdown);
			proto_util.writeUInt(msdata, goodsId);
			proto_util.writeUShort(msdata, num);
			proto_util.writeUByte(msdata, type);
			proto_util.writeUShort(msdata, sum);
			proto_util.writeUShort(msdata, count);
			PGoodsSimple.writeLoop(msdata, costList);
		}
		
		public static void readLoop( MemoryStream msdata, List<PExchange> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PExchange _v = new PExchange();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PExchange> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PExchange _v in p)
			{
				_v.write(msdata);
			}
		}
		
		/// <summary>
		/// The clone shares costList with the original.
		/// </summary>
		public PExchange ShallowCopy()
		{
			return (PExchange)this.MemberwiseClone();
		}
		
		public PExchange DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PExchange ret = new PExchange();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Flat record of three bytes and a uint with no lists, so both copy methods give an
	/// independent copy.
	/// </summary>
	[System.Serializable]
	public class PExchangeSkillInfo : BaseProto
	{
		public byte type;
		public byte giftCount;
		public byte giftCountMax;
		public uint consume;
		
		public PExchangeSkillInfo()
		{
		}
		
		/// <summary>
		/// Reads type, giftCount, giftCountMax and consume in declaration order.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			type = proto_util.readUByte(msdata);
			giftCount = proto_util.readUByte(msdata);
			giftCountMax = proto_util.readUByte(msdata);
			consume = proto_util.readUInt(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUByte(msdata, type);
			proto_util.writeUByte(msdata, giftCount);
			proto_util.writeUByte(msdata, giftCountMax);
			proto_util.writeUInt(msdata, consume);
		}
		
		/// <summary>
		/// Example: a count of 1 yields a single record built from the next four fields.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PExchangeSkillInfo> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PExchangeSkillInfo _v = new PExchangeSkillInfo();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		public static void writeLoop( MemoryStream msdata, List<PExchangeSkillInfo> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PExchangeSkillInfo _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PExchangeSkillInfo ShallowCopy()
		{
			return (PExchangeSkillInfo)this.MemberwiseClone();
		}
		
		public PExchangeSkillInfo DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PExchangeSkillInfo ret = new PExchangeSkillInfo();
			ret.read(stream);
			return ret;
		}
	}
}

namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	/// <summary>
	/// Declares no base class. damage is the only unsigned long field and sits between the name
	/// string and memberNum.
	/// </summary>
	[System.Serializable]
	public class PFamilyBossRank
	{
		public ushort rank;
		public string name = string.Empty;
		public ulong damage;
		public ushort memberNum;
		
		public PFamilyBossRank()
		{
		}
		
		/// <summary>
		/// Reads rank, name, damage and memberNum in declaration order, the same order write uses.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			rank = proto_util.readUShort(msdata);
			name = proto_util.readString(msdata);
			damage = proto_util.readULong(msdata);
			memberNum = proto_util.readUShort(msdata);
		}
		
		public void write( MemoryStream msdata )
		{
			proto_util.writeUShort(msdata, rank);
			proto_util.writeString(msdata, name);
			proto_util.writeULong(msdata, damage);
			proto_util.writeUShort(msdata, memberNum);
		}
		
		/// <summary>
		/// Rebuilds a list from a short count plus that many four-field entries; a count of 0 or
		/// below adds nothing.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<PFamilyBossRank> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				PFamilyBossRank _v = new PFamilyBossRank();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// Writes the count as a short followed by each entry in list order.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<PFamilyBossRank> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (PFamilyBossRank _v in p)
			{
				_v.write(msdata);
			}
		}
		
		public PFamilyBossRank ShallowCopy()
		{
			return (PFamilyBossRank)this.MemberwiseClone();
		}
		
		/// <summary>
		/// Round-trips through a stream; with only value fields and a string, the result matches
		/// ShallowCopy.
		/// </summary>
		public PFamilyBossRank DeepCopy()
		{
			MemoryStream stream = new MemoryStream();
			this.write(stream);
			stream.Position = 0;
			PFamilyBossRank ret = new PFamilyBossRank();
			ret.read(stream);
			return ret;
		}
	}
}
