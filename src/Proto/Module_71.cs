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

		//交易行物品列表：类型，子类型，品级，职业，页码 (71_1: the id and the layout were chosen from its users; see AuctionHouseInfoMsg_71_1)
		public static MemoryStream write_71_1(byte type, byte subType, byte grade, byte job, byte page)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 1);
			proto_util.writeUByte(_stream, type);
			proto_util.writeUByte(_stream, subType);
			proto_util.writeUByte(_stream, grade);
			proto_util.writeUByte(_stream, job);
			proto_util.writeUByte(_stream, page);
			return _stream;
		}

		//二级分类在售数量：类型 (71_2: the id and the layout were chosen from its users; see AuctionHouseSubtypeMsg_71_2)
		public static MemoryStream write_71_2(byte type)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 2);
			proto_util.writeUByte(_stream, type);
			return _stream;
		}

		//一件物品的拍卖列表：关注id（0 我的竞拍），页码 (71_3: the id and the layout were chosen from its users; see AuctionHouseSellItemMsg_71_3)
		public static MemoryStream write_71_3(uint focusId, byte page)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 3);
			proto_util.writeUInt(_stream, focusId);
			proto_util.writeUByte(_stream, page);
			return _stream;
		}

		//我的摊位 (71_4: the id and the layout chosen from its users, see AuctionHouseStallMsg_71_4)
		public static MemoryStream write_71_4()
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 4);
			return _stream;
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

		//上架：背包物品id，数量，交易密码 (71_30: the id and the layout chosen from its users, see AuctionHouseSellMsg_71_30)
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

		//关注（保存）：关注记录 (71_32 and the layout, the PAuctionHouseFocus list, chosen from its users; see AuctionHouseFocusUpdateMsg_71_32)
		public static MemoryStream write_71_32(System.Collections.Generic.List<PCustomDataType.PAuctionHouseFocus> list)
		{
			MemoryStream _stream = new MemoryStream();
			proto_util.writeUByte(_stream, 71);
			proto_util.writeUByte(_stream, 32);
			PCustomDataType.PAuctionHouseFocus.writeLoop(_stream, list);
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
