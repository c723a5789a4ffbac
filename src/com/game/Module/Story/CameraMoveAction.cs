/*
 * Moves the story camera either to a fixed scene point or to follow a role chosen by id, at a
 * parsed speed. ParseNode reads the point, follow id and speed and scales the point by 0.2. Run
 * resolves the role and hands the move to MyCamera. CanInterrupt then waits on the camera's
 * IsReached, unless block is set.
 */
using Assets.Scripts.com.game.utils;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display;
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class CameraMoveAction : BaseAction
    {
        private float targetX;
        private float targetY;
        private string followId;
        private StoryCameraMove cameraMove;
        private int speed = 4;
        private BaseDisplay role;

        public CameraMoveAction()
        {
        }

        public override bool CanInterrupt
        {
            get
            {
                if (block)
                {
                    return true;
                }
                // With no camera there is nothing to wait for, so the story may go on.
                MyCamera camera = Singleton<MapControl>.Instance.MyCamera;
                if (null == camera)
                {
                    return true;
                }
                return camera.IsReached;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);

            // The a2 point is scaled by 0.2 below, so (100, 50) becomes (20, 10).
            GameUtils.ParsePoint(out targetX, out targetY, this.GetString(node.GetNode("a2>0")));
            this.followId = GetString(node.GetNode("a1>0"));
            speed = System.Convert.ToInt32(this.GetString(node.GetNode("a3>0")));//1-4
            if (speed < 0)
            {
                // Any negative speed is replaced by int.MaxValue before it reaches the camera.
                speed = int.MaxValue;
            }
            this.targetX *= 0.2f;
            this.targetY *= 0.2f;
        }

        public override void Run()
        {
            // Follow ids work as follows: empty means no role, "-1" the player, "-2" the player's
            // story pet. Any other id is tried as a special role from StoryMode and then as the
            // monster of a matching create action.
            if (string.IsNullOrEmpty(this.followId))
            {
                role = null;
            }
            else if ("-1" == followId)
            {
                role = AppMap.Instance.me;
            }
            else if ("-2" == followId)
            {
                role = AppMap.Instance.me.StroyPetDisplay;
            }
            else
            {
                ulong roleId = Singleton<StoryMode>.Instance.GetSpecialRole(this.followId);
                // A role id of 0 means there is no special role, so the lookup falls through to
                // create actions.
                if (roleId > 0)
                {
                    role = AppMap.Instance.GetPlayer(roleId.ToString());
                }
                else
                {
                    CreateAction it = Singleton<StoryMode>.Instance.GetCreateAction(this.followId);
                    if (it != null)
                    {
                        role = AppMap.Instance.GetMonster(it.MonsterId);
                    }
                }
            }

            MyCamera camera = Singleton<MapControl>.Instance.MyCamera;
            // The point move is used only when no role was resolved and the target is not (0, 0).
            // Otherwise SetFollowDisplay is called, even with a null role.
            if (role == null && (this.targetX != 0 || this.targetY != 0))
            {
                camera.MoveToPosition(new Vector3(targetX, targetY, 0), speed);
            }
            else
            {
                camera.SetFollowDisplay(role, speed);
            }
        }

        void DeleteCameraMoveComponent()
        {
            if (null != cameraMove)
            {
                UnityEngine.Object.Destroy(cameraMove);
            }
        }

        public override void Clear()
        {
            DeleteCameraMoveComponent();
        }
    }
}
