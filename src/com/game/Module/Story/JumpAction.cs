/*
 * Makes a story role jump, either to a fixed tile point or in place with given speeds. The role is
 * looked up when the step runs and kept, so CanInterrupt can watch its jumping state and hold the
 * story until the jump ends.
 */
using System;
using com.game.module.test;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.utils.Tile;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 跳跃
    /// </summary>
    public class JumpAction : BaseAction
    {
        private String createId;
        private float xSpeed;
        private float ySpeed;
        private String point;
        private RoleDisplay role;

        public JumpAction()
        { }

        public String CreateId
        {
            get 
            {
                return createId;
            }
        }

        public override bool CanInterrupt
        {
            get
            {
                // If the display was not found or is not a RoleDisplay, nothing waits on it.
                if (role == null)
                {
                    return true;
                }
                return !role.IsJumping || block;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            createId = GetString(node.GetNode("a1>0"));
            point = GetString(node.GetNode("a2>0"));
        }

        public override void Run()
        {
            this.role = GetDisplay(createId) as RoleDisplay;
            if (role != null)
            {
                if (!string.IsNullOrEmpty(point))
                {
                    // point has the form "x-y" in tiles; for example, "12-7" gives tile (12,7),
                    // and each coordinate is converted to pixels before the jump.
                    string[] str = point.Split('-'); 
                    int x = int.Parse(str[0]);
                    int y = int.Parse(str[1]);
                    role.JumpPoit(TileConstant.ToPiexls(x), TileConstant.ToPiexls(y),false);
                }
                else
                {
                    // A zero horizontal speed falls back to the role's move speed, and that value
                    // stays in xSpeed for later runs of this action.
                    if (xSpeed == 0)
                    {
                        xSpeed = role.MoveSpeed;
                    }
                    role.Jump(xSpeed, ySpeed);
                }
            }
        }
    }
}
