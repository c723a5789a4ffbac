/*
 * Builds group-35 requests, each a new MemoryStream holding the group byte, the command byte and
 * then the arguments in declaration order. 35_2 and 35_4 both open their payload with a type byte,
 * a ulong objectId and a uint buffId.
 */
using System.IO;
namespace Proto{
	public class Module_35 {//buff
		public Module_35(){
		}

		public static MemoryStream write_35_1(){//请求已有buff
			MemoryStream buf = new MemoryStream();//35_1 请求已有buff
			proto_util.writeUByte(buf,35);
			proto_util.writeUByte(buf,1);

			return buf;
		}
		/// <summary>
		/// Eight fields of mixed width are written in order: byte, ulong, uint, ushort, uint, byte,
		/// ulong, ulong. Reordering any argument changes the layout the receiver parses.
		/// </summary>
		public static MemoryStream write_35_2(byte type,ulong objectId,uint buffId,ushort lvl,uint skillId,byte actorType,ulong actorId,ulong args){//添加buff
			MemoryStream buf = new MemoryStream();//35_2 添加buff
			proto_util.writeUByte(buf,35);
			proto_util.writeUByte(buf,2);
			proto_util.writeUByte(buf,type);
			proto_util.writeULong(buf,objectId);
			proto_util.writeUInt(buf,buffId);
			proto_util.writeUShort(buf,lvl);
			proto_util.writeUInt(buf,skillId);
			proto_util.writeUByte(buf,actorType);
			proto_util.writeULong(buf,actorId);
			proto_util.writeULong(buf,args);
			return buf;
		}
		/// <summary>
		/// Same first three fields as 35_2, stopping after buffId.
		/// </summary>
		public static MemoryStream write_35_4(byte type,ulong objectId,uint buffId){//去除buff
			MemoryStream buf = new MemoryStream();//35_4 去除buff
			proto_util.writeUByte(buf,35);
			proto_util.writeUByte(buf,4);
			proto_util.writeUByte(buf,type);
			proto_util.writeULong(buf,objectId);
			proto_util.writeUInt(buf,buffId);
			return buf;
		}
		/// <summary>
		/// As in 3_6, hp is a ulong and mp a uint; here they are preceded by the uint buffId.
		/// </summary>
		public static MemoryStream write_35_6(uint buffId,ulong hp,uint mp){//buff加血
			MemoryStream buf = new MemoryStream();//35_6 buff加血
			proto_util.writeUByte(buf,35);
			proto_util.writeUByte(buf,6);
			proto_util.writeUInt(buf,buffId);
			proto_util.writeULong(buf,hp);
			proto_util.writeUInt(buf,mp);
			return buf;
		}
		/// <summary>
		/// The opt byte sits between the 64-bit petId and the 64-bit diff.
		/// </summary>
		public static MemoryStream write_35_7(byte type,ulong petId,byte opt,ulong diff){//更新宠物属性加成
			MemoryStream buf = new MemoryStream();//35_7 更新宠物属性加成
			proto_util.writeUByte(buf,35);
			proto_util.writeUByte(buf,7);
			proto_util.writeUByte(buf,type);
			proto_util.writeULong(buf,petId);
			proto_util.writeUByte(buf,opt);
			proto_util.writeULong(buf,diff);
			return buf;
		}
	}
}
