namespace Proto
{
	using System.IO;
	using System.Collections.Generic;
	
	public class KingHegemonyTaskBingoMsg_155_4
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 军心度
		/// </summary>
		public ushort inspire;
		/// <summary>
		/// 礼官等级
		/// </summary>
		public byte nobility;
		/// <summary>
		/// 是否有结算结果 1 表示有
		/// </summary>
		public byte isResult;
		/// <summary>
		/// 剩余时间 （只有拥有叛军的时候才会展示）
		/// </summary>
		public uint remainTime;
		/// <summary>
		///  属性信息[P#23]
		/// </summary>
		public List<PCustomDataType.PKeyValue> aptitude = new List<PCustomDataType.PKeyValue> ();
		/// <summary>
		///  目标物信息[P#1698]
		/// </summary>
		public List<PCustomDataType.PRoleChallenge> challengeObject = new List<PCustomDataType.PRoleChallenge> ();
		/// <summary>
		///  角色目标物信息[P#1698]
		/// </summary>
		public List<PCustomDataType.PRoleChallenge> contention = new List<PCustomDataType.PRoleChallenge> ();
		/// <summary>
		///  [P#153]
		/// </summary>
		public List<PCustomDataType.PKvt> taskReward = new List<PCustomDataType.PKvt> ();
		/// <summary>
		/// 任务完成情况  3 「别动，我开个小差」  4 「组团！开启大冠华之战」  5 「谁，谁，谁是大王！」  7 「急急急！降！」  8 「啊呸！这该死的奸臣！」  9 「俺打，俺打，俺打打打打！」  10 「人在囧途围白起」  11 「我和我的小伙伴」（废弃）  13 「花式掰腕子」  14 「把盘子刷亮！」  15 「铜兵铁马闹革命」  16 「全训战略M国」  17 「砍他个龟儿子」  18 「翻个跟头：挑战大将」  19 「征服四大国」  20 「视野更开阔」  21 「集部族于一室」  22 「在十大部族中崛起」  23 「城门落下！战斗！」  24 「技惊四座」  25 「一战成名！」  26 「先帝后帝皆奸诈」  27 「升龙霸~~~~斩！」  28 「我要当皇帝」  29 「六国挑战」  30 「打扫干净的虏营」  31 「内外兼修的魔兵」  32 「八方皆敌的妇营」  33 「无坚不摧的匪营」  34 「不堪一击的民兵」  35 「三个全能冠军」  36 「三个昔日王者」  37 「潜在对手！」  38 「拽成翻滚的考拉了」  39 「喜讯」  40 「来信」  41 「挑战共工 」  42 「喜讯2」  43 「挑战颛顼 」  44 「挑战重华」  45 「帝号达成」  1 喜讯  2 来信
		/// </summary>
		public List<byte> accomplish = new List<byte> ();
		
		
		public KingHegemonyTaskBingoMsg_155_4()
		{
		}
		
		/// <summary>
		/// 155*256 + 4 = 39684.
		/// </summary>
		public static int getCode()
		{
			return 39684;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			// Five scalar fields come first, then five counted lists in a fixed order.
			this.code = proto_util.readUShort(msdata);
			this.inspire = proto_util.readUShort(msdata);
			this.nobility = proto_util.readUByte(msdata);
			this.isResult = proto_util.readUByte(msdata);
			this.remainTime = proto_util.readUInt(msdata);
			PCustomDataType.PKeyValue.readLoop(msdata, this.aptitude);
			// Each list must be fully consumed before the next. challengeObject and contention
			// share one entry type, so swapping them would not cause a read error.
			PCustomDataType.PRoleChallenge.readLoop(msdata, this.challengeObject);
			PCustomDataType.PRoleChallenge.readLoop(msdata, this.contention);
			PCustomDataType.PKvt.readLoop(msdata, this.taskReward);
			// accomplish holds task ids as bytes, so each id lies in 0..255.
			proto_util.readLoopUByte(msdata, this.accomplish);
		}
	}
}
