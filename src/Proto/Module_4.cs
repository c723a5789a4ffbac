/*
 * Builds module 4 requests, each a fresh MemoryStream holding module byte 4, a request id byte,
 * then the method's arguments in signature order. The three constants are message codes that
 * follow the module*256+id scheme the message classes use; for example, 4*256+58 = 1082 for 4_58.
 * The methods keep no state, so callers may build requests in any order and own each returned
 * stream.
 */
using PCustomDataType;
using System.Collections.Generic;
using System.IO;

//协议模块
namespace Proto
{
    public class Module_4
    {
        public const uint MAP_PHASE = 1082; // 4_58
        /// <summary>
        /// Each value must stay equal to 4*256 plus the id in its comment: 4_63 gives 1024+63 =
        /// 1087 and 4_64 gives 1088.
        /// </summary>
        public const uint MAP_DUNGEON_FORENOTICE = 1087; // 4_63
        public const uint MAP_NPC_UPDATE = 1088; // 4_64

        public Module_4()
        {

        }

		/// <summary>
		/// Four uints go out in order: mapId, x, y, npcId. All four use the same writer, so
		/// mixed-up arguments compile and are sent without any error.
		/// </summary>
		public static MemoryStream write_4_1(uint mapId, uint x, uint y, uint npcId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUInt(_stream, mapId);
			proto_util.writeUInt(_stream, x);
			proto_util.writeUInt(_stream, y);
			proto_util.writeUInt(_stream, npcId);
			return _stream;
		}

		/// <summary>
		/// The type is a uint and the id a ulong, followed by the PPath list through
		/// PPath.writeLoop, which lays out every path entry.
		/// </summary>
		public static MemoryStream write_4_2(uint type, ulong id, List<PCustomDataType.PPath> paths)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUInt(_stream, type);
			proto_util.writeULong(_stream, id);
			PCustomDataType.PPath.writeLoop(_stream, paths);
			return _stream;
		}

		/// <summary>
		/// The coordinates here are ushorts, narrower than the uint x and y of write_4_1 and the
		/// int values of write_4_13. The isSave value trails as a bool.
		/// </summary>
		public static MemoryStream write_4_3(ushort x, ushort y, bool isSave)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUShort(_stream, x);
			proto_util.writeUShort(_stream, y);
			proto_util.writeBool(_stream, isSave);
			return _stream;
		}

		/// <summary>
		/// Two lists close the body: drops through PGoodsSimple.writeLoop, then petHps through
		/// PKeyValue64.writeLoop. The lists must stay in this order, after monsterId, kind, x and
		/// y.
		/// </summary>
		public static MemoryStream write_4_4(uint monsterId, byte kind, ushort x, ushort y, List<PCustomDataType.PGoodsSimple> drops, List<PCustomDataType.PKeyValue64> petHps)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUInt(_stream, monsterId);
			proto_util.writeUByte(_stream, kind);
			proto_util.writeUShort(_stream, x);
			proto_util.writeUShort(_stream, y);
			PCustomDataType.PGoodsSimple.writeLoop(_stream, drops);
			PCustomDataType.PKeyValue64.writeLoop(_stream, petHps);
			return _stream;
		}

		public static MemoryStream write_4_5(ulong roleId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeULong(_stream, roleId);
			return _stream;
		}

		public static MemoryStream write_4_6(ulong petId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 6);
			proto_util.writeULong(_stream, petId);
			return _stream;
		}

		/// <summary>
		/// The body is roleId, then taskId, then the isHelp bool, using the same ulong role id type
		/// as write_4_5.
		/// </summary>
		public static MemoryStream write_4_7(ulong roleId, uint taskId, bool isHelp)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 7);
			proto_util.writeULong(_stream, roleId);
			proto_util.writeUInt(_stream, taskId);
			proto_util.writeBool(_stream, isHelp);
			return _stream;
		}

		public static MemoryStream write_4_8(uint dropId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 8);
			proto_util.writeUInt(_stream, dropId);
			return _stream;
		}

		/// <summary>
		/// write_4_9 and write_4_10 both send one mapId uint and differ only in their request id
		/// byte.
		/// </summary>
		public static MemoryStream write_4_9(uint mapId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 9);
			proto_util.writeUInt(_stream, mapId);
			return _stream;
		}

		public static MemoryStream write_4_10(uint mapId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 10);
			proto_util.writeUInt(_stream, mapId);
			return _stream;
		}

		public static MemoryStream write_4_11()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 11);
			return _stream;
		}

		/// <summary>
		/// The id is a ulong while type and state are uints, and dir sits between them as a single
		/// byte.
		/// </summary>
		public static MemoryStream write_4_12(ulong id, uint type, byte dir, uint state)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 12);
			proto_util.writeULong(_stream, id);
			proto_util.writeUInt(_stream, type);
			proto_util.writeUByte(_stream, dir);
			proto_util.writeUInt(_stream, state);
			return _stream;
		}

		/// <summary>
		/// In the default unchecked context, the int-to-uint casts keep the bit pattern, so
		/// negative values survive. For example, vx = -3 is sent as 4294967293, which reads back as
		/// -3 when taken as a signed int.
		/// </summary>
		public static MemoryStream write_4_13(int vx, int vy, int x, int y)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 13);
			proto_util.writeUInt(_stream, (uint)vx);
			proto_util.writeUInt(_stream, (uint)vy);
			proto_util.writeUInt(_stream, (uint)x);
			proto_util.writeUInt(_stream, (uint)y);
			return _stream;
		}

		public static MemoryStream write_4_15(uint buffId)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 15);
			proto_util.writeUInt(_stream, buffId);
			return _stream;
		}

		public static MemoryStream write_4_32()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 32);
			return _stream;
		}

		/// <summary>
		/// The body is mapId then instance, both uints; the order must hold because both use the
		/// same writer.
		/// </summary>
		public static MemoryStream write_4_33(uint mapId, uint instance)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 4);
			proto_util.writeUByte(_stream, 33);
			proto_util.writeUInt(_stream, mapId);
			proto_util.writeUInt(_stream, instance);
			return _stream;
		}
	}
}
