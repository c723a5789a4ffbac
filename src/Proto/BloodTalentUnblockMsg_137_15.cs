namespace Proto
{
	using System.IO;

	/// <summary>
	/// The answer to unsealing a blood talent (Module_137.write_137_15). No message class for it came
	/// with the game: its layout was chosen from its caller, ArtifactView's level-up on a sealed
	/// talent, which asks for the talent by its type: a result code, then the talent unsealed.
	/// </summary>
	public class BloodTalentUnblockMsg_137_15 : BaseProto
	{
		public ushort code;
		public uint type;
		
		public BloodTalentUnblockMsg_137_15()
		{
		}
		
		/// <summary>
		/// 137*256 + 15 = 35087.
		/// </summary>
		public static int getCode()
		{
			return 35087;
		}

		public void read(MemoryStream msdata)
		{
			this.code = proto_util.readUShort(msdata);
			this.type = proto_util.readUInt(msdata);
		}
	}
}
