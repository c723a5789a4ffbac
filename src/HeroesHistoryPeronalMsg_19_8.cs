/*
 * Decodes a list of PHeroesHistory records from a message stream for the message with code 0x1308.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *个人挑战记录
     */
	public class HeroesHistoryPeronalMsg_19_8
	{
		public List<PCustomDataType.PHeroesHistory> history = new List<PCustomDataType.PHeroesHistory>();
		public HeroesHistoryPeronalMsg_19_8()
		{
		}

		public static int getCode(){
			return 0x1308;
		}

		 /// <summary>
		 /// PHeroesHistory.readLoop does the decoding, reading from msdata into the history list.
		 /// </summary>
		 public void read(MemoryStream msdata)
		 {
		 	PCustomDataType.PHeroesHistory.readLoop(msdata,history); 
		 }

	}
}
