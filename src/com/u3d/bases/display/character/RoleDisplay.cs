using System.Collections.Generic;
using Assets.Scripts.com.u3d.bases.display.controler;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.consts;
using Com.Game.Module.Pet;
using UnityEngine;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// 角色显示: the display of a player role (the local one is MeDisplay). It keeps the role's
    /// pets, its current attack target and follow target, the blood-catching state and the head
    /// tip, and passes fight requests to its RoleControlerMgr. Drawing is left to the engine; the
    /// show-animation and head texts are kept as state here.
    /// </summary>
    public class RoleDisplay : ActionDisplay, System.IComparable<RoleDisplay>
    {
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

        public bool InfoHidden;
        public bool TitleShown = true;
        public bool NameIsEnemy;
        public bool HealthIsEnemy;

        /// <summary>
        /// Times the show animation (the pose on panels) was played.
        /// </summary>
        public int ShowAnimationCount;

        public override PlayerVo PlayerVo
        {
            get { return vo as PlayerVo; }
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

        /// <summary>
        /// The order of AppMap.PopSort, which shows the players up to the display limit: the
        /// nearer to the local player, the earlier.
        /// </summary>
        public int CompareTo(RoleDisplay other)
        {
            Vector3 mePos = com.game.AppMap.Instance.me != null ? com.game.AppMap.Instance.me.Position : Vector3.zero;
            return Vector3.Distance(Position, mePos).CompareTo(Vector3.Distance(other.Position, mePos));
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

        public void SetAttackRole(RoleDisplay role = null)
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

        /// <summary>
        /// Hides the name and health bar (while the role is invisible) or shows them again.
        /// </summary>
        public void HideInfo(bool hide)
        {
            InfoHidden = hide;
            if (GoName != null) GoName.SetActive(!hide);
            if (healthView != null) healthView.SetActive(!hide);
        }

        public void UpdateTitleScreenState(bool show)
        {
            TitleShown = show;
        }

        /// <summary>
        /// The name is drawn in the enemy colour when isEnemy.
        /// </summary>
        public void ResetNameColor(bool isMe, bool isEnemy, bool force = false)
        {
            NameIsEnemy = isEnemy;
        }

        /// <summary>
        /// An enemy's health bar is shown in the enemy style.
        /// </summary>
        public void ResetHealth(bool isEnemy)
        {
            HealthIsEnemy = isEnemy;
        }

        /// <summary>
        /// Puts on the fashion (body) fashionId; callback runs with this display when done.
        /// </summary>
        public void ChangeBody(OnFinish callback, uint fashionId, bool force = true)
        {
            if (vo != null && (force || vo.fashionId != fashionId)) vo.fashionId = fashionId;
            if (callback != null) callback(this);
        }

        public void SetLoveName(string loveName)
        {
            if (PlayerVo != null) PlayerVo.loveName = loveName;
        }

        /// <summary>
        /// Starts the sprint action (off the mount).
        /// </summary>
        public virtual void Sprint()
        {
            PlayAction("sprint");
        }

        /// <summary>
        /// Shows the mount while the role has one and the map shows mounts.
        /// </summary>
        public virtual void CheckMount()
        {
            SetMountVisible(IsShowMount && vo != null && vo.MountId != 0);
        }

        /// <summary>
        /// Gets off the mount.
        /// </summary>
        protected virtual void MountDown()
        {
            SetMountVisible(false);
        }

        /// <summary>
        /// Makes a show model of a role (for panels): a PlayerVo of the job with the weapon,
        /// fashion and wing given, and a model object named after the job; callback gets the
        /// model. The other numbers choose looks and show poses that only matter when drawn.
        /// Every panel shows the hero, whose sex picks the job's default weapon (weapon 0).
        /// </summary>
        public void CreateRole(uint job, uint weaponId, uint hairId, uint fashionId, uint mountId, uint wingId, uint headId,
            LoadAssetFinish<GameObject> callback, int showType = 1, bool showWeapon = true, bool showWing = true)
        {
            PlayerVo role = new PlayerVo();
            role.job = (byte)job;
            role.sex = MeVo.instance.sex;
            role.WeaponId = weaponId;
            role.HairId = hairId;
            role.fashionId = fashionId;
            role.HeadId = headId;
            role.WingId = wingId;
            vo = role;
            if (gameObject == null)
            {
                gameObject = GameObject.CreatePlaceholder("Role_" + job);
            }
            if (callback != null) callback(gameObject);
        }

        /// <summary>
        /// 1 while the role that attacked this one is still alive, else 0.
        /// </summary>
        public int GetAttackRoleState()
        {
            return AttackRoleDis != null && !AttackRoleDis.IsDie ? 1 : 0;
        }

        /// <summary>
        /// The pets shown with this role.
        /// </summary>
        public List<PetDisplay> PetList = new List<PetDisplay>();

        /// <summary>
        /// The pet a story scene shows beside the role, or null.
        /// </summary>
        public PetDisplay StroyPetDisplay;

        /// <summary>
        /// The first pet shown with the role, or null.
        /// </summary>
        public PetDisplay petDisplay
        {
            get { return PetList.Count > 0 ? PetList[0] : null; }
        }

        public PetDisplay GetPetDisplay(uint id)
        {
            return PetList.Find(p => p.GetVo() != null && p.GetVo().Id == id);
        }

        /// <summary>
        /// Builds the role's map pets again from the pet formation: the old pet displays go, one
        /// display is made for each pet in the formation, and the role's data lists them.
        /// </summary>
        public void ResetPet()
        {
            foreach (PetDisplay old in PetList)
            {
                old.Dispose();
            }
            PetList.Clear();
            List<PetVo> pets = new List<PetVo>();
            foreach (PetVo pet in Singleton<PetMode>.Instance.EmbattlePets)
            {
                if (pet == null) continue;
                pet.MasterVo = PlayerVo;
                pet.MasterDisplay = this;
                PetList.Add(DisplayCreater.CreatePet(pet));
                pets.Add(pet);
            }
            if (PlayerVo != null)
            {
                PlayerVo.SoloMapPetList.Clear();
                PlayerVo.SoloMapPetList.AddRange(pets);
            }
        }

        /// <summary>
        /// Brings the pet back on the map: its display comes back to life, or is made when the
        /// role shows none for it.
        /// </summary>
        public void RevivePet(PetVo petVo)
        {
            PetDisplay display = GetPetDisplay((uint)petVo.Id);
            if (display != null)
            {
                display.Relive();
                return;
            }
            petVo.MasterVo = PlayerVo;
            petVo.MasterDisplay = this;
            PetList.Add(DisplayCreater.CreatePet(petVo));
        }

        /// <summary>
        /// Finds the fight title (medal) sprite on the name plate, making the plate first.
        /// </summary>
        public void InitFightTitle()
        {
            InitGoName();
            if (GoFightTitle == null && GoName != null)
            {
                GoFightTitle = NGUITools.FindInChild<UISprite>(GoName, "fightTitle");
            }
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

        public virtual void SetHalfAi(bool value)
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
