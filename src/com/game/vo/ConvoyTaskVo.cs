/*
 * Role data that also carries the id of a convoy task.
 */
namespace com.game.vo
{
	public class ConvoyTaskVo : BaseRoleVo
	{
		public uint TaskID;
	}
}
