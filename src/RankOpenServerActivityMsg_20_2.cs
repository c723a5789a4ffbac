/*
 * Decodes a list of PKeyValue pairs from a message stream for the message with code 0x1402.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *开服活动排行榜返回数据（k 玩家ID,v 解析PRankOpenServerActivity）
     */
	public class RankOpenServerActivityMsg_20_2
	{
		public List<PCustomDataType.PKeyValue> list = new List<PCustomDataType.PKeyValue>();
		public RankOpenServerActivityMsg_20_2()
		{
		}

		/// <summary>
		/// 0x1402 holds 20 in the high byte and 2 in the low byte, which matches the 20_2 suffix of
		/// the class name.
		/// </summary>
		public static int getCode(){
			return 0x1402;
		}

		 public void read(MemoryStream msdata)
		 {
		 	PCustomDataType.PKeyValue.readLoop(msdata,list); 
		 }

	}
}
