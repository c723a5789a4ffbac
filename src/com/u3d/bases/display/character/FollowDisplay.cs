/*
 * A role display for a follower: it reports the FOLLOW skill-sync type and defines a "Player"
 * sorting layer name. On death it asks PlayerMgr to remove this follower by its id and the stored
 * follow-master id.
 */
namespace com.u3d.bases.display.character
{
    using com.game.module.map;
    using com.game.vo;
    using UnityEngine;

    public class FollowDisplay : RoleDisplay
    {
        protected string SortingLayer
        {
            get
            {
                return "Player";
            }
        }

        protected void AddScript(GameObject go)
        {
        }

        public BaseRoleVo GetVo()
        {
            return (this.vo as BaseRoleVo);
        }

        public Com.Game.Module.Role.SkillSynType GetSkillSynType()
        {
            return Com.Game.Module.Role.SkillSynType.FOLLOW;
        }

        public override void DeathCallBack(int type)
        {
            PlayerMgr.instance.removeFollow(this.vo.Id, PlayerVo.followMasterId);
        }
    }
}
