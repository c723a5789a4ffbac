/*
 * Stands for the message with code 0x1306. Its read method takes the stream but parses nothing
 * from it, so the stream position stays where it was.
 */
using System.IO;using System;using System.Collections;using System.Collections.Generic;using System.Net;using System.Net.Sockets;using System.Text;using System.Xml.Serialization;using System.Xml; using System.Threading; namespace Proto {

    /**
     *被挑战，挑战者id以及挑战信息
     */
	public class HeroesBeChallengeMsg_19_6
	{
		
		public HeroesBeChallengeMsg_19_6()
		{
		}

		public static int getCode(){
			return 0x1306;
		}

		 public void read(MemoryStream msdata)
		 {
		 	
		 }

	}
}
