/*
 * Decodes a focus message whose single payload field, isFocus, is read as one unsigned byte.
 */
namespace Proto
{
	using System.IO;
	
	public class ZorkDoorFocusMsg_156_4
	{
		/// <summary>
		/// 是否聚焦，-1：退出聚焦 大于-1：进入聚焦
		/// </summary>
		public byte isFocus;
		
		
		public ZorkDoorFocusMsg_156_4()
		{
		}
		
		public static int getCode()
		{
			return 39940;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.isFocus = proto_util.readUByte(msdata);
		}
	}
}
