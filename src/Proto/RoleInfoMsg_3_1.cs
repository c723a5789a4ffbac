/*
 * Reads one role attribute record from a MemoryStream into a preallocated field, and getCode gives
 * 3 * 256 + 1 = 769.
 */
namespace Proto
{
	using System.IO;
	
	//代码生成器自动生成 角色信息
	public class RoleInfoMsg_3_1 : BaseProto{
	
		public PCustomDataType.PRoleAttr role = new PCustomDataType.PRoleAttr();
		
		public RoleInfoMsg_3_1 (){
		}
		
		public static int getCode(){
		
			return 769;
			
		}
		
		public void read(MemoryStream msdata){
			role.read(msdata);
		}
	}
}
