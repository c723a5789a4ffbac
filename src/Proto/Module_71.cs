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

		//购买（一口价）或竞价：拍卖id，是否一口价（1 一口价，0 竞价），交易密码（未设为空）
		public static MemoryStream write_71_5(uint id, byte isFixedPrice, string psw)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 5);
			proto_util.writeUInt(_stream, id);
			proto_util.writeUByte(_stream, isFixedPrice);
			proto_util.writeString(_stream, psw);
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

		//出售：物品id，数量，交易密码（未设为空）. The id and the layout were chosen from its users
		public static MemoryStream write_71_30(uint id, uint num, string psw)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 30);
			proto_util.writeUInt(_stream, id);
			proto_util.writeUInt(_stream, num);
			proto_util.writeString(_stream, psw);
			return _stream;
		}

		//交易密码信息. 71_36-71_39: the ids and the layouts were chosen from their users
		//(AuctionControl's password requests and the password views)
		public static MemoryStream write_71_36()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 36);
			return _stream;
		}

		//设置交易密码：密码
		public static MemoryStream write_71_37(string psw)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 37);
			proto_util.writeString(_stream, psw);
			return _stream;
		}

		//修改交易密码：旧密码，新密码
		public static MemoryStream write_71_38(string oldPsw, string newPsw)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 38);
			proto_util.writeString(_stream, oldPsw);
			proto_util.writeString(_stream, newPsw);
			return _stream;
		}

		//取消交易密码：密码
		public static MemoryStream write_71_39(string psw)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 39);
			proto_util.writeString(_stream, psw);
			return _stream;
		}
    }
}
