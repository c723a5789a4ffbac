/*
 * Role data for a guard: its numeric id and its master's display.
 */
using com.u3d.bases.display.character;

namespace com.game.vo
{
	public class GuardVo : BaseRoleVo
	{
		public int guardID;

		public RoleDisplay MasterDisplay;
	}
}
