/*
 * Decodes a list of PHeroes records from a message stream for the message with code 0x1301.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *返回前10英雄列表
     */
	public class HeroesTop10Msg_19_1
	{
		/// <summary>
		/// The list starts empty, and read passes it with msdata to PHeroes.readLoop.
		/// </summary>
		public List<PCustomDataType.PHeroes> list = new List<PCustomDataType.PHeroes>();
		public HeroesTop10Msg_19_1()
		{
		}

		public static int getCode(){
			return 0x1301;
		}

		 public void read(MemoryStream msdata)
		 {
		 	PCustomDataType.PHeroes.readLoop(msdata,list); 
		 }

	}
}
