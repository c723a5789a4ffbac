using System.Collections.Generic;
using Assets.Scripts.com.u3d.bases.display.controler;
using com.game.vo;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// 角色显示: the display of a player role (the local one is MeDisplay). It keeps the role's
    /// pets, its current attack target and follow target, the blood-catching state and the head
    /// tip, and passes fight requests to its RoleControlerMgr. Drawing is left to the engine; the
    /// show-animation and head texts are kept as state here.
    /// </summary>
    public class RoleDisplay : ActionDisplay
    {
        /// <summary>
        /// The pets shown with this role.
        /// </summary>
        public List<PetDisplay> PetList = new List<PetDisplay>();

        /// <summary>
        /// The pet a story scene shows beside the role, or null.
        /// </summary>
        public PetDisplay StroyPetDisplay;

        /// <summary>
        /// The role this role is attacking, or null.
        /// </summary>
        public RoleDisplay AttackRoleDis;

        /// <summary>
        /// The player id a boss fight marks as this role's target (0 for none).
        /// </summary>
        public ulong AttackHeroId;

        /// <summary>
        /// The display this role walks after, or null.
        /// </summary>
        public BaseDisplay MyFollowTarget;

        public bool IsCatchingBlood;
        public bool isReadyCatchBlood;

        public bool IsShowMount = true;
        public bool IsShowWingEffect = true;
        public bool IsShowFootTrace;

        /// <summary>
        /// Text shown over the head (e.g. the boss owner mark), or null.
        /// </summary>
        public string HeadTips;

        /// <summary>
        /// Times the show animation (the pose on panels) was played.
        /// </summary>
        public int ShowAnimationCount;

        public override PlayerVo PlayerVo
        {
            get { return vo as PlayerVo; }
        }

        /// <summary>
        /// The first pet shown with the role, or null.
        /// </summary>
        public PetDisplay petDisplay
        {
            get { return PetList.Count > 0 ? PetList[0] : null; }
        }

        /// <summary>
        /// A robot player made by the client.
        /// </summary>
        public bool IsRobot
        {
            get { return PlayerVo != null && PlayerVo.isMachine; }
        }

        /// <summary>
        /// A robot playing for the local player.
        /// </summary>
        public bool IsMyRobot
        {
            get { return IsRobot && PlayerVo.MasterId == MeVo.instance.Id; }
        }

        public int GetJob()
        {
            return PlayerVo != null ? PlayerVo.job : 0;
        }

        public int GetTurnLvl()
        {
            return PlayerVo != null ? PlayerVo._changJobLevel : 0;
        }

        public string GetCustomIcon()
        {
            return PlayerVo != null ? PlayerVo.custom_icon : null;
        }

        public PetDisplay GetPetDisplay(uint id)
        {
            return PetList.Find(p => p.GetVo() != null && p.GetVo().Id == id);
        }

        public void SetAttackRole(RoleDisplay role)
        {
            AttackRoleDis = role;
        }

        public void SetAttackHero(ulong roleId)
        {
            AttackHeroId = roleId;
        }

        public void SetVip(int vip)
        {
            if (PlayerVo != null) PlayerVo.vip = (byte)vip;
        }

        public void InitHeadTips(string tips)
        {
            HeadTips = tips;
        }

        public void DestroyHeadTips()
        {
            HeadTips = null;
        }

        /// <summary>
        /// The child transform named name under the role's model, or the role itself.
        /// </summary>
        public Transform GetPivot(string name)
        {
            if (gameObject == null) return null;
            Transform t = gameObject.transform.Find(name);
            return t != null ? t : gameObject.transform;
        }

        public void PlayShowAnimation()
        {
            ShowAnimationCount++;
        }

        public void AddCommonAttack()
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr != null) mgr.AddCommonAttack();
        }

        public bool TryCommonAttack(ActionDisplay enemy)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            return mgr != null && mgr.TryCommonAttack(enemy);
        }

        public int TryToUseSkill(ActionDisplay enemy)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            return mgr != null ? mgr.TryToUseSkill(enemy) : 0;
        }

        public bool HasChooseSkill()
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            return mgr != null && mgr.HasChooseSkill();
        }

        public void SetHalfAi(bool value)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr != null) mgr.SetHalfAi(value);
        }

        public void InitPassiveSkill()
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr != null) mgr.InitPassiveSkillControler();
        }

        /// <summary>
        /// Starts catching blood from mon.
        /// </summary>
        public void CatchBlood(MonsterDisplay mon)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr == null) return;
            isReadyCatchBlood = false;
            IsCatchingBlood = true;
            mgr.CatchBlood(mon);
        }
    }
}
