using System.IO;

//协议模块
namespace Proto
{
    //拍卖行
    public class Module_71
    {
        public Module_71()
        {

        }

		//购买（一口价）或竞价：拍卖id，是否一口价（1 一口价，0 竞价）
		public static MemoryStream write_71_5(uint id, byte isFixedPrice)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeUInt(_stream, id);
			proto_util.writeUByte(_stream, isFixedPrice);
			return _stream;
		}

		//请求交易记录
		public static MemoryStream write_71_8()
		{
			// The record view asks with the header alone, module byte 71 then the request byte.
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 8);
			return _stream;
		}

		//关注（保存）：关注记录 (71_32 and the layout, the PAuctionHouseFocus list, chosen from its users; see AuctionHouseFocusUpdateMsg_71_32)
		public static MemoryStream write_71_32(System.Collections.Generic.List<PCustomDataType.PAuctionHouseFocus> list)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 32);
			PCustomDataType.PAuctionHouseFocus.writeLoop(_stream, list);
			return _stream;
		}
    }
}
