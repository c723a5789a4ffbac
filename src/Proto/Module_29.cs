/*
 * Builds the outgoing messages of group 29. Each static method creates its own MemoryStream and
 * writes two unsigned bytes through proto_util: the group number 29, then the method's sub-id. It
 * then writes its parameters in the order they are declared, choosing writeUByte, writeUShort,
 * writeUInt, writeString or writeLoopString by each parameter's type, and returns the stream. The
 * methods keep no state of their own, so calls do not depend on each other. Each uint constant
 * packs a group and sub-id pair into one number as 29 * 256 + sub-id.
 */
using System.IO;
using System.Collections.Generic;
namespace Proto
{
	/// <summary>
	/// Holds only constants and static builders. No instance is ever needed, and a builder's output
	/// depends only on its arguments.
	/// </summary>
	public class Module_29
	{
		/// <summary>
		/// 7520 is 29 * 256 + 96, which is 7424 + 96: group 29 sits in the high byte and sub-id 96
		/// in the low byte. write_29_96 writes the same pair as its first two bytes.
		/// </summary>
		public const uint CODE_96 = 7520; // 29_96
		/// <summary>
		/// 7424 + 97, the same packing with sub-id 97, matching the header that write_29_97 writes.
		/// </summary>
		public const uint CODE_97 = 7521; // 29_97
		/// <summary>
		/// 7424 + 98 gives 7522, the pair 29 and 98 that write_29_98 uses.
		/// </summary>
		public const uint CODE_98 = 7522; // 29_98
		/// <summary>
		/// 7424 + 99 gives 7523. The sub-id stays in the low byte because it is below 256.
		/// </summary>
		public const uint CODE_99 = 7523; // 29_99
		/// <summary>
		/// 7565 is 7424 + 141, the same packing with sub-id 141, matching the header of
		/// write_29_141.
		/// </summary>
		public const uint RESPONSE_29_141 = 7565; // 29_141
		/// <summary>
		/// 7424 + 142 gives 7566, the pair that write_29_142 writes before its two uint fields.
		/// </summary>
		public const uint RESPONSE_29_142 = 7566; // 29_142
		////////////////////////////////////////////////
		// write
		
		
		public static MemoryStream write_29_0( )
		{
			// Every builder starts with a new stream, so a message never carries bytes from an
			// earlier call. The caller owns the returned stream and is the one to dispose it.
			var memstream=new MemoryStream();
			// Group number first, then sub-id. Every builder in this class keeps this two-byte
			// order.
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,0);
			// No rewind is done here. A caller that reads the stream directly, rather than using
			// ToArray, has to set Position itself.
			return memstream;
		}
		
		public static MemoryStream write_29_1(byte day)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,1);
			// day is a byte, so only 0 to 255 can be sent. A larger int needs an explicit cast,
			// which keeps only the low 8 bits; for example, (byte)300 becomes 44.
			proto_util.writeUByte(memstream,day);
			return memstream;
		}
		
		public static MemoryStream write_29_2(ushort type,string card)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,2);
			// No field name or tag is written, so each value's meaning comes only from its
			// position. Here the ushort type always comes before the string.
			proto_util.writeUShort(memstream,type);
			// card is handed straight to writeString. This method does no null or length check.
			proto_util.writeString(memstream,card);
			return memstream;
		}
		
		public static MemoryStream write_29_3( )
		{
			// A message with no parameters is just the two header bytes 29 and 3.
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,3);
			return memstream;
		}
		
		public static MemoryStream write_29_4(byte signOpt,ushort signDate)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,4);
			// signOpt takes one byte and signDate two. Any date value above 65535 cannot be
			// represented in this message.
			proto_util.writeUByte(memstream,signOpt);
			proto_util.writeUShort(memstream,signDate);
			return memstream;
		}
		
		public static MemoryStream write_29_5( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,5);
			return memstream;
		}
		
		public static MemoryStream write_29_6(byte type)
		{
			var memstream=new MemoryStream();
			// write_29_6, 8, 10, 37, 40, 138 and 140 all write one byte after the header. Only the
			// sub-id in the second byte tells them apart, so calling the wrong builder still
			// yields a well-formed message for another sub-id.
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,6);
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_7( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,7);
			return memstream;
		}
		
		public static MemoryStream write_29_8(byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,8);
			// Same layout as write_29_6. Only the sub-id 8 differs.
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_9( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,9);
			return memstream;
		}
		
		public static MemoryStream write_29_10(byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,10);
			// Another single-byte type message, here with sub-id 10.
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_11( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,11);
			return memstream;
		}
		
		public static MemoryStream write_29_12(ushort id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,12);
			// Here id is a ushort, but in builders such as write_29_36 it is a uint. Each sub-id
			// fixes its own width, so the byte count after the header varies between builders.
			proto_util.writeUShort(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_14( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,14);
			return memstream;
		}
		
		public static MemoryStream write_29_16(uint id,byte index)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,16);
			// A four-byte id is followed by a one-byte index. Both are written back to back with
			// no separator.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,index);
			return memstream;
		}
		
		public static MemoryStream write_29_20( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,20);
			return memstream;
		}
		
		public static MemoryStream write_29_30( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,30);
			return memstream;
		}
		
		public static MemoryStream write_29_32(uint id,byte index)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,32);
			// The layout matches write_29_16 exactly: uint id, then byte index. The sub-id 32 is
			// the only difference.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,index);
			return memstream;
		}
		
		public static MemoryStream write_29_34( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,34);
			return memstream;
		}
		
		public static MemoryStream write_29_36(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,36);
			// The id is written with writeUInt, so the full uint range 0 to 4294967295 is allowed.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_37(byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,37);
			// One byte for type, the same shape as write_29_6 but with sub-id 37.
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_38(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,38);
			// The same uint id body as write_29_36, told apart only by sub-id 38.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_39( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,39);
			return memstream;
		}
		
		public static MemoryStream write_29_40(byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,40);
			// A single-byte type. Values above 255 must be cast down before calling.
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_41( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,41);
			return memstream;
		}
		
		public static MemoryStream write_29_42(uint type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,42);
			// type is a uint here, while most builders send type as a byte. The width follows this
			// sub-id, not the parameter name.
			proto_util.writeUInt(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_43( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,43);
			return memstream;
		}
		
		public static MemoryStream write_29_44(uint id,byte day)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,44);
			// The uint id comes first, then the byte day. Swapping the arguments would not compile
			// without a cast, because the types differ.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,day);
			return memstream;
		}
		
		public static MemoryStream write_29_45(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,45);
			// A four-byte id as the only field after the header.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_46(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,46);
			// The same shape as write_29_45, with sub-id 46.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_47( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,47);
			return memstream;
		}
		
		public static MemoryStream write_29_48(List<string> fbUidList)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,48);
			// The whole list goes through one writeLoopString call, so how the item count and
			// strings are framed is decided there. fbUidList is not checked for null in this
			// method.
			proto_util.writeLoopString(memstream,fbUidList);
			return memstream;
		}
		
		public static MemoryStream write_29_49( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,49);
			return memstream;
		}
		
		public static MemoryStream write_29_50(ushort id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,50);
			// A two-byte id, the same width as in write_29_12.
			proto_util.writeUShort(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_51( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,51);
			return memstream;
		}
		
		public static MemoryStream write_29_52( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,52);
			return memstream;
		}
		
		public static MemoryStream write_29_53( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,53);
			return memstream;
		}
		
		public static MemoryStream write_29_55( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,55);
			return memstream;
		}
		
		public static MemoryStream write_29_56( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,56);
			return memstream;
		}
		
		public static MemoryStream write_29_57(uint id,byte pos)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,57);
			// The uint id, then pos as one byte.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,pos);
			return memstream;
		}
		
		public static MemoryStream write_29_59( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,59);
			return memstream;
		}
		
		public static MemoryStream write_29_60(uint id,byte day,byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,60);
			// Three fields in this order: uint id, byte day, byte type. The body after the header
			// is 4 + 1 + 1 = 6 bytes, assuming the writers use the natural widths of their types.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,day);
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_61( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,61);
			return memstream;
		}
		
		public static MemoryStream write_29_62(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,62);
			// A lone uint id.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_63( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,63);
			return memstream;
		}
		
		public static MemoryStream write_29_64(ushort id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,64);
			// A ushort id, limited to 0 to 65535.
			proto_util.writeUShort(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_66(byte days)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,66);
			// days is one byte, so at most 255.
			proto_util.writeUByte(memstream,days);
			return memstream;
		}
		
		public static MemoryStream write_29_70( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,70);
			return memstream;
		}
		
		public static MemoryStream write_29_71(uint id,uint index)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,71);
			// Both fields are uint, so passing index and id in swapped order compiles silently but
			// sends them the other way round.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUInt(memstream,index);
			return memstream;
		}
		
		public static MemoryStream write_29_72( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,72);
			return memstream;
		}
		
		public static MemoryStream write_29_73(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,73);
			// A uint id with sub-id 73.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_74( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,74);
			return memstream;
		}
		
		public static MemoryStream write_29_75(uint id,byte type,uint index)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,75);
			// uint id, byte type, uint index. type sits between the two four-byte values, so the
			// field order must be kept exactly.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,type);
			proto_util.writeUInt(memstream,index);
			return memstream;
		}
		
		public static MemoryStream write_29_76( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,76);
			return memstream;
		}
		
		public static MemoryStream write_29_77(byte id,byte day)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,77);
			// Unlike most builders, id is a single byte here, so only ids 0 to 255 fit.
			proto_util.writeUByte(memstream,id);
			proto_util.writeUByte(memstream,day);
			return memstream;
		}
		
		public static MemoryStream write_29_85( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,85);
			return memstream;
		}
		
		public static MemoryStream write_29_86(ushort id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,86);
			// A ushort id, the same body as write_29_50 and write_29_64.
			proto_util.writeUShort(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_90( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,90);
			return memstream;
		}
		
		public static MemoryStream write_29_91(ushort id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,91);
			// A ushort id again, with sub-id 91.
			proto_util.writeUShort(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_93( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,93);
			return memstream;
		}
		
		public static MemoryStream write_29_94(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,94);
			// A uint id with sub-id 94.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_95(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,95);
			// The same shape as write_29_94, told apart only by sub-id 95.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_96( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			// A header-only message, the pair that CODE_96 packs as 7520.
			proto_util.writeUByte(memstream,96);
			return memstream;
		}
		
		public static MemoryStream write_29_97(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,97);
			// A uint id under sub-id 97, the pair that CODE_97 holds as 7521.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_98(uint id,byte times)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,98);
			// The uint id, then times as one byte, so at most 255.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,times);
			return memstream;
		}
		
		public static MemoryStream write_29_99(uint id,byte page)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,99);
			// The uint id, then page as one byte.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,page);
			return memstream;
		}
		
		public static MemoryStream write_29_100( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,100);
			return memstream;
		}
		
		public static MemoryStream write_29_101(uint id,byte index)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,101);
			// The uint id, then a byte index, the same layout as write_29_16 and write_29_32.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,index);
			return memstream;
		}
		
		public static MemoryStream write_29_102( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,102);
			return memstream;
		}
		
		public static MemoryStream write_29_103( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,103);
			return memstream;
		}
		
		public static MemoryStream write_29_104(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,104);
			// A uint id with sub-id 104.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_105( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,105);
			return memstream;
		}
		
		public static MemoryStream write_29_106(uint id,uint diam)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,106);
			// Two uint values, id then diam. Both have the same type, so their order is only
			// enforced by the caller.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUInt(memstream,diam);
			return memstream;
		}
		
		public static MemoryStream write_29_107( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,107);
			return memstream;
		}
		
		public static MemoryStream write_29_108(uint id,byte days)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,108);
			// The uint id, then days as one byte.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUByte(memstream,days);
			return memstream;
		}
		
		public static MemoryStream write_29_109( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,109);
			return memstream;
		}
		
		public static MemoryStream write_29_110(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,110);
			// A uint id with sub-id 110.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_111( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,111);
			return memstream;
		}
		
		public static MemoryStream write_29_112( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,112);
			return memstream;
		}
		
		public static MemoryStream write_29_113( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,113);
			return memstream;
		}
		
		public static MemoryStream write_29_114(byte opType)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,114);
			// opType goes out as one byte.
			proto_util.writeUByte(memstream,opType);
			return memstream;
		}
		
		public static MemoryStream write_29_115(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,115);
			// A uint id with sub-id 115.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_116( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,116);
			return memstream;
		}
		
		public static MemoryStream write_29_117(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,117);
			// A uint id with sub-id 117.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_121(uint actId,uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,121);
			// actId comes before id. Both are uint, so swapping the arguments still compiles.
			proto_util.writeUInt(memstream,actId);
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_123(uint actId,byte lvl,byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,123);
			// actId takes four bytes, then lvl and type one byte each.
			proto_util.writeUInt(memstream,actId);
			proto_util.writeUByte(memstream,lvl);
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_124(uint exp)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,124);
			// exp is written as a uint, so it cannot be negative.
			proto_util.writeUInt(memstream,exp);
			return memstream;
		}
		
		public static MemoryStream write_29_125( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,125);
			return memstream;
		}
		
		public static MemoryStream write_29_128(uint actId,uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,128);
			// The same two-uint layout as write_29_121, told apart by sub-id 128.
			proto_util.writeUInt(memstream,actId);
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_130( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,130);
			return memstream;
		}
		
		public static MemoryStream write_29_132(uint id)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,132);
			// A uint id with sub-id 132.
			proto_util.writeUInt(memstream,id);
			return memstream;
		}
		
		public static MemoryStream write_29_133( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,133);
			return memstream;
		}
		
		public static MemoryStream write_29_134(ushort rankType)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,134);
			// rankType is a ushort here but a uint in write_29_136, so the two bodies differ in
			// width.
			proto_util.writeUShort(memstream,rankType);
			return memstream;
		}
		
		public static MemoryStream write_29_136(uint rankType,uint goalId)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,136);
			// rankType goes first, then goalId, both as four-byte uints.
			proto_util.writeUInt(memstream,rankType);
			proto_util.writeUInt(memstream,goalId);
			return memstream;
		}
		
		public static MemoryStream write_29_137( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,137);
			return memstream;
		}
		
		public static MemoryStream write_29_138(byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,138);
			// A single byte type under sub-id 138.
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_140(byte type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,140);
			// A single byte type under sub-id 140.
			proto_util.writeUByte(memstream,type);
			return memstream;
		}
		
		public static MemoryStream write_29_141( )
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			// Sub-id 141 is the value packed into RESPONSE_29_141 as 7565.
			proto_util.writeUByte(memstream,141);
			return memstream;
		}
		
		public static MemoryStream write_29_142(uint id,uint type)
		{
			var memstream=new MemoryStream();
			proto_util.writeUByte(memstream,29);
			proto_util.writeUByte(memstream,142);
			// id and type are both uint. Sub-id 142 matches RESPONSE_29_142, which is 7566.
			proto_util.writeUInt(memstream,id);
			proto_util.writeUInt(memstream,type);
			return memstream;
		}
		
	}
}
