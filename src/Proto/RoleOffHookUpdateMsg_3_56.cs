/*
 * Decodes message 3-56, whose body is a single PKeyValue that its own read method fills into the
 * instance created at construction.
 */
namespace Proto
{
	using System.Collections.Generic;
	using System.IO;

	public class RoleOffHookUpdateMsg_3_56 : BaseProto
	{
		public PCustomDataType.PKeyValue time = new PCustomDataType.PKeyValue();
		
		public RoleOffHookUpdateMsg_3_56()
		{
		}
		
		/// <summary>
		/// 3*256 + 56 = 824.
		/// </summary>
		public static int getCode()
		{
			return 824;
		}

		public void read(MemoryStream msdata)
		{
			this.time.read(msdata);
		}
	}
}
