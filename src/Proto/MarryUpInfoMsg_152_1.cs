namespace Proto
{
	using System.IO;
	using System.Collections.Generic;

	/// <summary>
	/// 协议码:38913
	/// 所在文件 MarryUpInfoMsg_152_1.cs
	/// 婚恋升级 信息
	/// </summary>
	public class MarryUpInfoMsg_152_1 : BaseProto
	{
		/// <summary>
		/// 操作结果
		/// </summary>
		public ushort code;
		/// <summary>
		/// 离婚状态时，表示离婚天数，婚姻状态时，表示结婚天数
		/// </summary>
		public ushort days;
		/// <summary>
		///  婚恋幸福誓词[P#17]
		/// </summary>
		public List<PCustomDataType.PBestWish> bestWish = new List<PCustomDataType.PBestWish> ();
		/// <summary>
		///  婚戒信息[P#35]
		/// </summary>
		public List<PCustomDataType.PWeddingRing> ring = new List<PCustomDataType.PWeddingRing> ();
		/// <summary>
		///  水晶箱信息[P#53]
		/// </summary>
		public List<PCustomDataType.PCrystalBox> crystalBox = new List<PCustomDataType.PCrystalBox> ();
		/// <summary>
		///  婚类型信息[P#54]
		/// </summary>
		public List<PCustomDataType.PRoleSurfaceInfo> surfaceInfo = new List<PCustomDataType.PRoleSurfaceInfo> ();
		
		
		public MarryUpInfoMsg_152_1()
		{
		}
		
		/// <summary>
		/// 152*256 + 1 = 38913.
		/// </summary>
		public static int getCode()
		{
			return 38913;
		}

		/// <summary>
		/// 从消息缓冲中读取协议数据
		/// </summary>
		public void read(MemoryStream msdata)
		{			
			this.code = proto_util.readUShort(msdata);
			this.days = proto_util.readUShort(msdata);
			// The four lists follow in a fixed order: best wishes, rings, crystal boxes, surface
			// info. Each readLoop must consume exactly its own entries, or every later list is
			// misread.
			PCustomDataType.PBestWish.readLoop(msdata, this.bestWish);
			PCustomDataType.PWeddingRing.readLoop(msdata, this.ring);
			PCustomDataType.PCrystalBox.readLoop(msdata, this.crystalBox);
			PCustomDataType.PRoleSurfaceInfo.readLoop(msdata, this.surfaceInfo);
		}
	}
}
