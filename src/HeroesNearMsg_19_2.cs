/*
 * Decodes a list of PHeroes records for code 0x1302, using the same read call as the messages with
 * codes 0x1301 and 0x130C.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *返回限时地图的英雄列表
     */
	public class HeroesNearMsg_19_2
	{
		public List<PCustomDataType.PHeroes> list = new List<PCustomDataType.PHeroes>();
		public HeroesNearMsg_19_2()
		{
		}

		/// <summary>
		/// 0x1302 equals 19 × 256 + 2, the number pair in the class name.
		/// </summary>
		public static int getCode(){
			return 0x1302;
		}

		 public void read(MemoryStream msdata)
		 {
		 	PCustomDataType.PHeroes.readLoop(msdata,list); 
		 }

	}
}
