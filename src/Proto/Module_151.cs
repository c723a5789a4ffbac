/*
 * Defines the reply messages and request writers for the gold-mining protocol. Each reply class
 * keeps its fields public and fills them in read from a MemoryStream in a fixed order, then calls
 * OnReceived; getProto returns the values as a JsonObject. The Module_151 writers return a new
 * MemoryStream holding only the request body. Requests without parameters return an empty stream.
 */
using System.IO;
using System.Net.Json;

namespace Proto
{
    //产出信息
    public class MinerInfoMsg_151_1 : Game.NetData
    {

		/// <summary>
		/// code is 0 on success. GoldMinerControl's handlers check it before using any other field.
		/// </summary>
		public byte code;
		public byte minerNum;
		public byte isLeagueHelped;
		public ulong startTime;
		public ulong overTime;
		public uint cost;
		public uint assisted;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},
				{"minerNum", minerNum},
				{"isLeagueHelped", isLeagueHelped},
				{"startTime", startTime},
				{"overTime", overTime},
				{"cost", cost},
				{"assisted", assisted},

            };
        }

        /// <summary>
        /// The fields carry no tags and are read one straight after another. The read order must
        /// therefore match the order the server writes them, and moving one line shifts every field
        /// after it.
        /// </summary>
        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
			minerNum = DataReader.ReadByte(stream);
			isLeagueHelped = DataReader.ReadByte(stream);
			startTime = DataReader.ReadULong(stream);
			overTime = DataReader.ReadULong(stream);
			cost = DataReader.ReadUInt(stream);
			assisted = DataReader.ReadUInt(stream);

            OnReceived();
        }
    }

    //挖矿
    public class MinerDigOreMsg_151_2 : Game.NetData
    {

		public byte code;
		public byte ore;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},
				{"ore", ore},

            };
        }

        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
			ore = DataReader.ReadByte(stream);

            OnReceived();
        }
    }


    //雇佣工人
    public class MinerUpMinersMsg_151_3 : Game.NetData
    {

		public byte code;
		public byte minerNum;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},
				{"minerNum", minerNum},

            };
        }

        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
			minerNum = DataReader.ReadByte(stream);

            OnReceived();
        }
    }

    //领取奖励
    public class MinerRewardMsg_151_4 : Game.NetData
    {

		public byte code;
		public uint rewardTime;
		public Card[] card;
		public byte equip;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},
				{"rewardTime", rewardTime},
				{"equip", equip},

            };
        }

        /// <summary>
        /// card is read as an object array between rewardTime and equip, with a new Card passed as
        /// the element template. The JsonObject from getProto has no card entry.
        /// </summary>
        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
			rewardTime = DataReader.ReadUInt(stream);
			card = ((Card[])DataReader.ReadObject(stream, new Card()));
			equip = DataReader.ReadByte(stream);

            OnReceived();
        }
    }

    //求助
    public class MinerAssistMsg_151_5 : Game.NetData
    {

		public byte code;
        public ulong roleId;
        public string name;
        public uint cost;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},
                {"roleId", roleId},
                {"name", name},
                {"cost", cost},
            };
        }

        /// <summary>
        /// GoldMinerControl treats a zero roleId as the reply to the player's own request. A
        /// nonzero roleId names the other player whose request the view offers to answer.
        /// </summary>
        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
		    roleId=DataReader.ReadULong(stream);
		    name=DataReader.ReadString(stream);
		    cost=DataReader.ReadUInt(stream);
            OnReceived();
        }
    }

    //挖矿工人推送
    public class MinerLeaguerDigOreMsg_151_6 : Game.NetData
    {

		public byte code;
		public Miner[] minerInfo;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},

            };
        }

        /// <summary>
        /// minerInfo is read as an array of Miner. GoldMinerControl compares the role id of its
        /// first entry with the local player's id to decide how to apply the push.
        /// </summary>
        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
			minerInfo = ((Miner[])DataReader.ReadObject(stream, new Miner()));

            OnReceived();
        }
    }

    //协助别人
    public class MinerAssistSuccessMsg_151_7 : Game.NetData
    {

		public byte code;
        public ulong roleId;
        public uint rewardTime;

        public override object getProto()
        {
            return new JsonObject()
			{
				{"code", code},
                {"roleId", roleId},
                {"rewardTime", rewardTime},
            };
        }

        /// <summary>
        /// roleId is the assisted player's id and is used to update the help list. rewardTime
        /// updates the helper's reward count.
        /// </summary>
        public override void read(MemoryStream stream)
        {
			code = DataReader.ReadByte(stream);
            roleId=DataReader.ReadULong(stream);
            rewardTime=DataReader.ReadUInt(stream);
            OnReceived();
        }
    }


    //终止挖矿
    public class MinerMinerEndMsg_151_8 : Game.NetData
    {

        public byte code;
        public ulong roleId;

        public override object getProto()
        {
            return new JsonObject()
            {
                {"code", code},
                {"roleId", roleId},
            };
        }

        public override void read(MemoryStream stream)
        {
            code = DataReader.ReadByte(stream);
            roleId = DataReader.ReadULong(stream);
            OnReceived();
        }
    }

    public partial class Module_151
    {
        /// <summary>
        /// 协助别人
        /// </summary>
        /// <returns></returns>
		public static MemoryStream write_151_7(ulong roleId)
        {
			// The body is only the role id as written by DataWriter; nothing else goes into the
			// stream.
			MemoryStream stream = new MemoryStream();
			// write head
			// write body
			DataWriter.write(roleId, stream);

			return stream;
        }
		//产出信息
		public static MemoryStream write_151_1()
        {
			// This request has no parameters, so the stream is returned empty, as in write_151_2,
			// write_151_5 and write_151_4.
			MemoryStream stream = new MemoryStream();
			// write head
			// write body

			return stream;
        }

        //工人挖矿
		public static MemoryStream write_151_2()
        {
			MemoryStream stream = new MemoryStream();
			// write head
			// write body

			return stream;
        }

        //雇佣工人
		public static MemoryStream write_151_3(byte minerNum)
        {
			// minerNum is the only body field. GoldMinerControl.EmployMiners passes its mode byte
			// here.
			MemoryStream stream = new MemoryStream();
			// write head
			// write body
			DataWriter.write(minerNum, stream);

			return stream;
        }

        //响应求助
		public static MemoryStream write_151_5()
        {
			MemoryStream stream = new MemoryStream();
			// write head
			// write body

			return stream;
        }
        //領取獎勵
        public static MemoryStream write_151_4()
        {
            MemoryStream stream = new MemoryStream();
            // write head
            // write body

            return stream;
        }
    }

}
