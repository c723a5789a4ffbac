/*
 * Serializes one family of outgoing messages into new MemoryStreams. Every static method writes
 * the byte 5, then the number after the underscore in its name, then each parameter in signature
 * order. Each parameter uses the proto_util writer that matches its type: UByte for byte, UShort
 * for ushort, UInt for uint, Bool for bool, String for string, and LoopUInt for a uint list. The
 * methods share no state and can be called in any order, and the returned stream belongs to the
 * caller. Three constants sit beside the writers and line up numerically with write_5_40 through
 * write_5_42.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;
namespace Proto
{
    public class Module_5
    {
        /// <summary>
        /// 1320 equals 5 * 256 + 40, combining the two leading bytes that write_5_40 emits.
        /// RESPONSE_5_41 (1321) and RESPONSE_5_42 (1322) follow the same arithmetic with 41 and 42.
        /// </summary>
        public const uint RESPONSE_5_40 = 1320; // 5_40
        public const uint RESPONSE_5_41 = 1321; // 5_41
        public const uint RESPONSE_5_42 = 1322; // 5_42
        public Module_5()
        {
        }
        /// <summary>
        /// The repos byte is the whole payload. write_5_17 has the same single-byte layout and
        /// differs only in its second byte, 17.
        /// </summary>
        public static System.IO.MemoryStream write_5_1(byte repos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 1);
            proto_util.writeUByte(stream, repos);
            return stream;
        }
        /// <summary>
        /// The uint id precedes the name string, so a reader of this message has to take the fields
        /// in that order.
        /// </summary>
        public static System.IO.MemoryStream write_5_3(uint id,string name)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 3);
            proto_util.writeUInt(stream, id);
            proto_util.writeString(stream, name);
            return stream;
        }
        /// <summary>
        /// write_5_4 and write_5_5 lay out the same uint-then-ushort pair, so only the second byte
        /// (4 or 5) tells count apart from num.
        /// </summary>
        public static System.IO.MemoryStream write_5_4(uint id,ushort count)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 4);
            proto_util.writeUInt(stream, id);
            proto_util.writeUShort(stream, count);
            return stream;
        }
        public static System.IO.MemoryStream write_5_5(uint id,ushort num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 5);
            proto_util.writeUInt(stream, id);
            proto_util.writeUShort(stream, num);
            return stream;
        }
        /// <summary>
        /// The @ prefix lets set serve as a parameter name and does not affect the emitted bytes.
        /// Field order is id, repos, set.
        /// </summary>
        public static System.IO.MemoryStream write_5_6(uint id,byte repos,byte @set)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 6);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUByte(stream, @set);
            return stream;
        }
        /// <summary>
        /// This uses the same id-then-set order as write_5_6, but without the repos byte between
        /// them.
        /// </summary>
        public static System.IO.MemoryStream write_5_7(uint id,byte @set)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 7);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, @set);
            return stream;
        }
        /// <summary>
        /// isBind is the last field and goes through writeBool, unlike the byte-typed flags used
        /// elsewhere in this class.
        /// </summary>
        public static System.IO.MemoryStream write_5_8(uint goodsId,ushort num,bool isBind)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 8);
            proto_util.writeUInt(stream, goodsId);
            proto_util.writeUShort(stream, num);
            proto_util.writeBool(stream, isBind);
            return stream;
        }
        /// <summary>
        /// write_5_9, write_5_11 and write_5_18 each carry a single type byte. When copying one to
        /// make another, the second byte must change, because the payloads are otherwise identical.
        /// </summary>
        public static System.IO.MemoryStream write_5_9(byte type)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 9);
            proto_util.writeUByte(stream, type);
            return stream;
        }
        /// <summary>
        /// type and pos are both single bytes, written before the uint goodsId.
        /// </summary>
        public static System.IO.MemoryStream write_5_10(byte type,byte pos,uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 10);
            proto_util.writeUByte(stream, type);
            proto_util.writeUByte(stream, pos);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }
        public static System.IO.MemoryStream write_5_11(byte type)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 11);
            proto_util.writeUByte(stream, type);
            return stream;
        }
        /// <summary>
        /// The payload is goodsId then num. write_5_8 has these same two fields plus a trailing
        /// bool.
        /// </summary>
        public static System.IO.MemoryStream write_5_12(uint goodsId,ushort num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 12);
            proto_util.writeUInt(stream, goodsId);
            proto_util.writeUShort(stream, num);
            return stream;
        }
        public static System.IO.MemoryStream write_5_13()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 13);
            return stream;
        }
        /// <summary>
        /// pos comes before chipId here, the reverse of the id-first order most methods in this
        /// class use.
        /// </summary>
        public static System.IO.MemoryStream write_5_14(byte pos,uint chipId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 14);
            proto_util.writeUByte(stream, pos);
            proto_util.writeUInt(stream, chipId);
            return stream;
        }
        public static System.IO.MemoryStream write_5_15()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 15);
            return stream;
        }
        /// <summary>
        /// Both repos and num are bytes, so num here tops out at 255, unlike the ushort num of
        /// write_5_5 and write_5_12.
        /// </summary>
        public static System.IO.MemoryStream write_5_16(byte repos,byte num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 16);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUByte(stream, num);
            return stream;
        }
        public static System.IO.MemoryStream write_5_17(byte repos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 17);
            proto_util.writeUByte(stream, repos);
            return stream;
        }
        public static System.IO.MemoryStream write_5_18(byte type)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 18);
            proto_util.writeUByte(stream, type);
            return stream;
        }
        /// <summary>
        /// id is a ushort here rather than a uint, so it is written with writeUShort. goodsId and
        /// num follow it.
        /// </summary>
        public static System.IO.MemoryStream write_5_19(ushort id,uint goodsId,ushort num)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 19);
            proto_util.writeUShort(stream, id);
            proto_util.writeUInt(stream, goodsId);
            proto_util.writeUShort(stream, num);
            return stream;
        }
        /// <summary>
        /// write_5_20 and write_5_34 share the actionType, id, pos layout and differ only in their
        /// second byte.
        /// </summary>
        public static System.IO.MemoryStream write_5_20(byte actionType,uint id,byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 20);
            proto_util.writeUByte(stream, actionType);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, pos);
            return stream;
        }
        /// <summary>
        /// write_5_22 and write_5_23 both send repos then id, so keep the second byte distinct when
        /// editing either one.
        /// </summary>
        public static System.IO.MemoryStream write_5_22(byte repos,uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 22);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_5_23(byte repos,uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 23);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        /// <summary>
        /// The payload is two uints, id then goodsId. write_5_42 uses the identical layout under
        /// second byte 42.
        /// </summary>
        public static System.IO.MemoryStream write_5_25(uint id,uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 25);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }
        public static System.IO.MemoryStream write_5_26(uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 26);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }
        /// <summary>
        /// Both id and num are ushorts, and bindFirst is appended after them as a bool.
        /// </summary>
        public static System.IO.MemoryStream write_5_27(ushort id,ushort num,bool bindFirst)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 27);
            proto_util.writeUShort(stream, id);
            proto_util.writeUShort(stream, num);
            proto_util.writeBool(stream, bindFirst);
            return stream;
        }
        /// <summary>
        /// id comes first, followed by the two bytes repos and type.
        /// </summary>
        public static System.IO.MemoryStream write_5_30(uint id,byte repos,byte type)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 30);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUByte(stream, type);
            return stream;
        }
        /// <summary>
        /// write_5_31, write_5_43, write_5_44 and write_5_46 all send one uint id after the header
        /// and nothing else.
        /// </summary>
        public static System.IO.MemoryStream write_5_31(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 31);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_5_32()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 32);
            return stream;
        }
        /// <summary>
        /// The repos byte is written before the list. The list's encoding, including how its length
        /// is marked, is whatever proto_util.writeLoopUInt produces.
        /// </summary>
        public static System.IO.MemoryStream write_5_33(byte repos,List<uint> list)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 33);
            proto_util.writeUByte(stream, repos);
            proto_util.writeLoopUInt(stream, list);
            return stream;
        }
        public static System.IO.MemoryStream write_5_34(byte actionType,uint id,byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 34);
            proto_util.writeUByte(stream, actionType);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, pos);
            return stream;
        }
        /// <summary>
        /// The four fields are fixed in this order: repos, smeltYpe, id, slot. Only id is a uint;
        /// the other three are single bytes.
        /// </summary>
        public static System.IO.MemoryStream write_5_36(byte repos,byte smeltYpe,uint id,byte slot)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 36);
            proto_util.writeUByte(stream, repos);
            proto_util.writeUByte(stream, smeltYpe);
            proto_util.writeUInt(stream, id);
            proto_util.writeUByte(stream, slot);
            return stream;
        }
        /// <summary>
        /// This message is header only. Its two bytes, 5 and 40, are the pair that RESPONSE_5_40
        /// combines as 5 * 256 + 40.
        /// </summary>
        public static System.IO.MemoryStream write_5_40()
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 40);
            return stream;
        }
        /// <summary>
        /// A single pos byte follows the header; the second byte 41 is the one RESPONSE_5_41
        /// combines with 5.
        /// </summary>
        public static System.IO.MemoryStream write_5_41(byte pos)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 41);
            proto_util.writeUByte(stream, pos);
            return stream;
        }
        /// <summary>
        /// This message carries the same id-then-goodsId layout as write_5_25. Its second byte 42
        /// matches RESPONSE_5_42.
        /// </summary>
        public static System.IO.MemoryStream write_5_42(uint id,uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 42);
            proto_util.writeUInt(stream, id);
            proto_util.writeUInt(stream, goodsId);
            return stream;
        }
        public static System.IO.MemoryStream write_5_43(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 43);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_5_44(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 44);
            proto_util.writeUInt(stream, id);
            return stream;
        }
        public static System.IO.MemoryStream write_5_46(uint id)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUByte(stream, 5);
            proto_util.writeUByte(stream, 46);
            proto_util.writeUInt(stream, id);
            return stream;
        }
    }
}
