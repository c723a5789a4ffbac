/*
 * Decodes a list of PHeroes records from a message stream for the message with code 0x130C.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *返回限时地图的英雄列表
     */
	public class HeroesGetPosInfoMsg_19_12
	{
		public List<PCustomDataType.PHeroes> list = new List<PCustomDataType.PHeroes>();
		public HeroesGetPosInfoMsg_19_12()
		{
		}

		/// <summary>
		/// 0x130C holds 19 in the high byte and 12 in the low byte, which matches the 19_12 suffix
		/// of the class name.
		/// </summary>
		public static int getCode(){
			return 0x130C;
		}

		 public void read(MemoryStream msdata)
		 {
		 	PCustomDataType.PHeroes.readLoop(msdata,list); 
		 }

	}
}
