/*
 * Decodes a list of PHistory records from a message stream for the message with code 0x1307.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *全服挑战记录
     */
	public class HeroesHistoryMsg_19_7
	{
		/// <summary>
		/// The list is created here so that read can pass a non-null list to PHistory.readLoop.
		/// </summary>
		public List<PCustomDataType.PHistory> history = new List<PCustomDataType.PHistory>();
		public HeroesHistoryMsg_19_7()
		{
		}

		public static int getCode(){
			return 0x1307;
		}

		 public void read(MemoryStream msdata)
		 {
		 	PCustomDataType.PHistory.readLoop(msdata,history); 
		 }

	}
}
