/*
 * Drives a pet actor that follows and fights for its master. It keeps three cached attackers that
 * feed the enemy list, and it picks a learned skill whose cooldown is ready and whose range covers
 * the target. It also sends HP changes to the health bar and to whichever battle view the current
 * map uses. On death it updates pet mode, removes itself from its master's lists, tells the map
 * mode on trump maps, and disposes through DeathCallBack. Its controller manager comes from
 * AddControlerMgr and is cached as meControlerMgr. The skill methods depend on it, so it must
 * exist before they run.
 */
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using Com.Game.Module.Role;
using com.game.module.fight.vo;
using Com.Game.Module.Pet;
using System;
using com.game.Public.Message;
using com.u3d.bases.display.controler;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.u3d.bases.debug;
using Assets.Scripts.com.game.manager;
using Com.Game;
using com.game.module.effect;
using com.game.Public;
using com.game.module.test;
using com.game.consts;
using Com.Game.Module.Guild;
using Com.Game.Module.Activity;
using Com.Game.Module.SystemSetting;
using com.game.module.battle;
using com.game.module.fight.arpg;
using com.game.module.effect;
using com.game;
using com.game.manager;
using com.game.vo;
using com.game.module.fight;
using Com.Game.Module.KingWar;
using Com.Game.Module.Chat;
using com.game.module.map;

namespace com.u3d.bases.display.character
{
    public class PetDisplay : ActionDisplay
    {
        /// <summary>
        /// Typed copy of controlerMgr, set in AddControlerMgr and used by GetMyMinDistance and
        /// DoUseSkillToTarget.
        /// </summary>
        private PetControlerMgr meControlerMgr;
        public ActionDisplay _currentTarget;
        private ActionDisplay _AttackMasterDisplay;
        private ActionDisplay _AttackPetDisplay;
        private ActionDisplay _MasterAttackDisplay;
        private com.game.vo.PetVo _meVo;
        private bool _isMyPet;
        private Transform _master;
        private int _masterPetIndex;
        private float _chooseX;
        private float _chooseZ;
        private float _waitTime;
        private int _currentMapType;
        private bool _init;
        public RoleDisplay MasterDisplay;
        private int NormalSkillCd;
        private int NormalSkillIndex;

        /// <summary>
        /// When not -1, DoUseSkillToTarget only tries the skill at this index; a successful request
        /// sets it back to -1.
        /// </summary>
        private int _chooseIndex = -1;

        private int DISTANCE_SCALE = 2;
        public const float SMOOTH_ANGLE_TIME = 5f;

        public List<PCustomDataType.PPath> moveList = new List<PCustomDataType.PPath>();
        /// <summary>
        /// Reusable Damage object whose skill, action, transform and checked time are overwritten
        /// before each range check.
        /// </summary>
        private com.u3d.bases.controller.Damage damage = new com.u3d.bases.controller.Damage();
        public bool isForce;

        /// <summary>
        /// Set from Time.realtimeSinceStartup, so game time scaling does not affect it.
        /// </summary>
        public float AttackTime { get;private set; }

        public override void SetPos(float x, float y)
        {
            base.SetPos(x, y);
        }
        /// <summary>
        /// The base runs first; only if it left no manager is a PetControlerMgr created. The cast
        /// then assumes the manager is a PetControlerMgr.
        /// </summary>
        protected override void AddControlerMgr()
        {
            base.AddControlerMgr();
            if (controlerMgr == null)
            {
                controlerMgr = new PetControlerMgr();
            }
            controlerMgr.AddContorlers(this);
            meControlerMgr = (PetControlerMgr)controlerMgr;
        }

        public ActionDisplay AttackMasterDisplay
        {
            get
            {
                // Clears the cached attacker once its transform tests false under Unity's object
                // bool, so callers never get a destroyed target.
                if (_AttackMasterDisplay != null && !_AttackMasterDisplay.transform)
                {
                    _AttackMasterDisplay = null;
                }
                return _AttackMasterDisplay;
            }
            set
            {
                _AttackMasterDisplay = value;
            }
        }

        public ActionDisplay AttackPetDisplay
        {
            get
            {
                if (_AttackPetDisplay != null && !_AttackPetDisplay.transform)
                {
                    _AttackPetDisplay = null;
                }
                return _AttackPetDisplay;
            }
            set
            {
                _AttackPetDisplay = value;
            }
        }

        public ActionDisplay MasterAttackDisplay
        {
            get
            {
                if (_MasterAttackDisplay != null && !_MasterAttackDisplay.transform)
                {
                    _MasterAttackDisplay = null;
                }
                return _MasterAttackDisplay;
            }
            set
            {
                _MasterAttackDisplay = value;
            }
        }

        /// <summary>
        /// Adds each non-null cached attacker that the list lacks, so the caller's list grows by at
        /// most three entries and gets no duplicates.
        /// </summary>
        public void CheckTargetInEnemyList(List<ActionDisplay> list)
        {
            if (AttackMasterDisplay != null && !list.Contains(AttackMasterDisplay))
            {
                list.Add(AttackMasterDisplay);
            }
            if (AttackPetDisplay != null && !list.Contains(AttackPetDisplay))
            {
                list.Add(AttackPetDisplay);
            }
            if (MasterAttackDisplay != null && !list.Contains(MasterAttackDisplay))
            {
                list.Add(MasterAttackDisplay);
            }
        }

        public override com.game.vo.PetVo petVo
        {
            get {  return vo as com.game.vo.PetVo;}

        }
        public override int Layer
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// All three targeted properties and the current target are cleared together.
        /// </summary>
        public void ClearPetTarget()
        {
            MasterAttackDisplay = AttackPetDisplay = AttackMasterDisplay = null;
            _currentTarget = null;
        }

        /// <summary>
        /// Returns the smallest mon_spacing among learned skills, converted by 0.001 and scaled by
        /// the X scale. Spacings 2500 and 1800 give 1.8, which at scale 2 becomes 3.6.
        /// </summary>
        public float GetMyMinDistance()
        {
            float minDis = float.MaxValue;
            List<uint> skillsCan = meControlerMgr.GetLearnedSkill();

            // The loop stops at Count - 2, so the last two learned skills are never read. With
            // fewer than three skills it reads none and float.MaxValue is scaled.
            for (int i = 0; i < skillsCan.Count - 2; i++)
            {
                if (skillsCan[i] == 0) continue;
                damage.skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillsCan[i]);
                damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                damage.transform = transform;
                damage.checkedTime = 0;
                float val = damage.skillVo.mon_spacing * 0.001f;
                if (minDis > val)
                {
                    minDis = val;
                }
            }

            minDis = minDis * transform.localScale.x;

            return minDis;
        }

        /// <summary>
        /// Creates the HUD bar once and then refreshes it every call. At 300 of 1200 HP the slider
        /// reads 0.25.
        /// </summary>
        public override void InitHealthView()
        {
            if (healthView == null)
            {
                healthView = HudView.Instance.AddItem("health", transform, HudView.Type.Pet, 18, new Vector3());
                this._healthSlider = NGUITools.FindInChild<UISlider>(this.healthView, "health");
            }

            this._healthSlider.value = this.BaseRoleVo.CurHp / (float)this.BaseRoleVo.Hp;
            this.SetHealthVisible(false);
            // The bar is visible unless the role is hidden or NoBeFind is set;
            // SetHealthVisible(false) runs first in either case.
            bool healthVisible = !(BaseRoleVo.isHide() || NoBeFind);
            NGUITools.FindChild(healthView, "naili").transform.localScale = Vector3.zero;
            NGUITools.FindChild(healthView, "health/line").transform.localScale = Vector3.zero;

            this.healthView.gameObject.SetActive(healthVisible);
            this._healthSlider.gameObject.SetActive(healthVisible);
            // MasterDisplay is read here without a null check. The bar is red when the local
            // player's fight mode treats the master as an enemy, and green otherwise.
            if (Singleton<Com.Game.Module.Role.SkillMode>.Instance.CheckEmenyByFightMode(com.game.vo.MeVo.instance, MasterDisplay.PlayerVo))
            {
                this.SetGoHealthStyle(0);
            }
            else
            {
                this.SetGoHealthStyle(1);
            }
        }

        /// <summary>
        /// The show argument is ignored; only the nickname is refreshed.
        /// </summary>
        public void SetMasterDeed(bool show)
        {
            UpdateNickname();
        }

        public void ResetHealth(bool isEnemy)
        {
            if (isEnemy)
            {
                SetGoHealthStyle(0);
            }
            else
            {
                SetGoHealthStyle(1);
            }
        }

        /// <summary>
        /// Style 0 sets the red sprite and style 1 the green one. Any other value, a missing slider
        /// or a missing foreground leaves the bar unchanged.
        /// </summary>
        private void SetGoHealthStyle( byte style = 0)
        {
            if (this._healthSlider == null)
                return;

            UISprite foreground = NGUITools.FindInChild<UISprite>(this._healthSlider.gameObject, "foreground");
            if (foreground == null)
                return;

            switch (style)
            {
                    // 红色
                case 0:
                    foreground.spriteName = "xuetiao_hong";
                    break;
                    // 绿色
                case 1:
                    foreground.spriteName = "xuetiao_lv";
                    break;
            }
        }

        public void StopJump()
        {
            if (IsJumping)
            {
                jumpHelper.StopJump();
            }
        }

        public override void Create(DisplayVo vo, com.u3d.bases.consts.OnFinish callback = null, bool fast = false, bool isSence = true) {
          
            base.Create(vo, callback,fast,isSence);   
        }

        /// <summary>
        /// Controllers learn of the death first, then HP drops to 0. If the local player's first
        /// embattled pet has this ID, pet mode gets update 25. Last, the pet leaves both of its
        /// master's lists.
        /// </summary>
        public override void DoDeath()
        {
            this.Mgr<PetControlerMgr>().OnDeath(this);
            petVo.CurHp = 0;
            if (MasterDisplay != null)
            {
                if (MasterDisplay is MeDisplay && Singleton<PetMode>.Instance.EmbattlePets[0] != null
                    && Singleton<PetMode>.Instance.EmbattlePets[0].Id == ID)
                {
                    Singleton<PetMode>.Instance.DataUpdate(25);
                }

                MasterDisplay.PlayerVo.PetList.Remove(petVo);
                MasterDisplay.PetList.Remove(this);
            }

            // Death runs on every map; only maps with with_trump also send the pet's death through
            // the map mode.
            if (com.game.MapParser.Instance.MapVo.with_trump)
            {
                Death();

                Singleton<com.game.module.map.MapMode>.Instance.SendPetDeath(vo.Id);
            }
            else
            {
                Death();
            }

        }

        /// <summary>
        /// IsDetroyed is set before the base dispose, so a model that finishes loading later is
        /// destroyed in LoadModelCallBack.
        /// </summary>
        public override void Dispose()
        {
            IsDetroyed = true;
            IsUsing = false;
            RemoveAllBuffEffect();
            com.game.AppMap.Instance.remove(this);
            base.Dispose();
        }

        public com.game.vo.PetVo GetPetVo()
        {
            return (com.game.vo.PetVo)GetVo();
        }


        /// <summary>
        /// 使用技能打某个目标
        /// </summary>
        /// <param name="target"></param>
        public bool DoUseSkillToTarget(ActionDisplay target)
        {
            // Only action states 0 and 1 may start a skill; any other state returns false at once.
            if (ActState != 0 && ActState != 1)
            {
                return false;
            }
            var xDis = target.transform.position.x - transform.position.x;
            var zDis = target.transform.position.z - transform.position.z;
            var dis = Mathf.Sqrt(xDis * xDis + zDis * zDis);

            List<uint> skillsCan = meControlerMgr.GetLearnedSkill();

            // Walks the learned skills from last to first, skipping empty slots, skills with
            // cooldown still running and inactive skills.
            for (int i = skillsCan.Count - 1 ; i >= 0; i--)
            {
                if (skillsCan[i] == 0) continue;
                if (_chooseIndex != -1 && i!=_chooseIndex)
                {
                    continue;
                }
                if (((PetControlerMgr)controlerMgr).IsSkillCdReady(skillsCan[i]))
                {
                    SysSkillBaseVo skillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skillsCan[i]);
                    if (skillVo.active == false)
                        continue;

                    damage.skillVo = skillVo;
                    damage.actionVo = BaseDataMgr.instance.GetSysSkillActionVo(damage.skillVo.skill_group);
                    damage.transform = transform;
                    damage.checkedTime = 0;

                    // If the skill covers the target, the method returns true even when
                    // RequestUseSkill gives 0. Only a non-zero result records the target, resets
                    // _chooseIndex, turns the pet to face the target and stamps AttackTime.
                    if (DamageCheck.Instance.IsSkillCovered((uint)damage.skillVo.id, this, target, true))
                    {
                        StopMove();
                        if (((PetControlerMgr)controlerMgr).RequestUseSkill(skillsCan[i]) != 0)
                        {
                            _currentTarget = target;
                            _chooseIndex = -1;
                            transform.LookAt(target.transform.position);
                            UpdateAttackTime();
                            
                        }
                        return true;
                    }
                }
            }
            // False means no ready, active skill covers the target.
            return false;
        }

        public void UpdateAttackTime()
        {
            this.AttackTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Being hit also stamps AttackTime, so it holds the later of the last attack and the last
        /// hit.
        /// </summary>
        public override void BeAttacked(ActionVo vo)
        {
            UpdateAttackTime();

            base.BeAttacked(vo);
        }

        protected override void DelayChangeHp()
        {
            base.DelayChangeHp();
            PetDisplay self = this;
            //更新血量
            if (_healthSlider != null)
            {
                // The bar shows CurHp/Hp, for example 450/900 = 0.5; map id 12012 also sends the
                // value to the loot battle view.
                _healthSlider.value = petVo.CurHp / (float)petVo.Hp;
                if (com.game.vo.MeVo.instance.mapId == 12012)
                {
                    Singleton<LootBattleView>.Instance.UpdatePetHp(petVo);
                }

                // At 0 HP the bar is hidden and DamageCheck's ShowOtherHead flag is cleared.
                if (self.CurHp == 0)
                {
                    SetHealthVisible(false);
                    DamageCheck.Instance.ShowOtherHead = false;
                }
            }
            // Solo maps, 3_10 maps and map 37102 all send own-pet HP to the battle view and other
            // pets' HP to the arena view. King-war maps use that view's two methods instead.
            if (MapParser.Instance.IsSoloMap || MapParser.Instance.Is3_10)
            {
                if (IsMyPet)
                {
                    Singleton<com.game.module.battle.BattleView>.Instance.UpdatePetHp(petVo);
                }
                else
                {
                    Singleton<Com.Game.Module.Arena.ArenaFightView>.Instance.UpdatePetHp(petVo);
                }
            }
            else if (MeVo.instance.mapId == 37102)
            {
                if (IsMyPet)
                {
                    Singleton<com.game.module.battle.BattleView>.Instance.UpdatePetHp(petVo);
                }
                else
                {
                    Singleton<Com.Game.Module.Arena.ArenaFightView>.Instance.UpdatePetHp(petVo);
                }
            }
            else if (MapParser.Instance.IsKingWarMap)
            {
                if (IsMyPet)
                {
                    Singleton<KingwarBattleView>.Instance.UpdateMePetHp(petVo);
                }
                else
                {
                    Singleton<KingwarBattleView>.Instance.UpdatePetHp(petVo);
                }
            }
        }

        /// <summary>
        /// Creates the name HUD once, using the vo's name as the item key.
        /// </summary>
        public override void InitGoName()
        {
            if (!GoName)
            {
                GoName = HudView.Instance.AddItem(GetVo().Name, transform, HudView.Type.Pet, 18, new Vector3());
            }
        }

        protected override void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl, bool repTexture)
        {
            // A model that arrives after disposal is destroyed rather than attached.
            if (IsDetroyed)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            base.LoadModelCallBack(go, texture, modUrl, mappingUrl, repTexture);
            if (isSence)
            {
                // Pets whose SysPet fly value is 1 get no foot shadow.
                ShowFootShadow(petVo.SysPet.fly != 1);
                InitGoName();
                UpdateNickname();
                if (body != null && body.transform.parent != null)
                {
                    // When curQ is at or above the threshold (effect7_pet for the player's own
                    // pet, effect5 for others), the body's quality is set with false so its
                    // effects stay visible.
                    if (!(IsMyPet ? curQ < Quality.quality_effect7_pet : curQ < Quality.quality_effect5))
                    {
                        QualityMgr.SetQuality(body, false, 0);//修改指定模型的质量设置 为了始终显示特效
                    }
                }
                SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(com.game.vo.MeVo.instance.mapId);
                // A show_blood of 0 means no pet health bars; 1 means only the local player's pet;
                // any other value gives every pet a bar.
                if (mapData.show_blood == 0)
                {
                    return;
                }
                if (mapData.show_blood == 1 && !IsMyPet)
                {
                    return;
                }
                InitHealthView();
            }
           
        }

        /// <summary>
        /// Runs only in scene. The body quality changes when IsChangeShowState reports a switch,
        /// and curQ then takes the manager's level, so the next check only fires after another
        /// change.
        /// </summary>
        protected override void UpdateQuality()
        {
            if (isSence) // 在场景中才会检测和切换质量
            {
                if (!QualityMgr.Equals(curQ))
                {
                    if (body != null && body.transform.parent != null)
                    {
                        bool isShow;
                        if (IsChangeShowState((IsMyPet ? Quality.quality_effect7_pet : Quality.quality_effect5), out isShow))
                        {
                            // 修改指定模型的质量设置 为了始终显示特效
                            QualityMgr.SetQuality(body, isShow, 0);
                        }
                    }
                    curQ = QualityMgr.Q;
                }
            }
        }


        /// <summary>
        /// Name labels are hidden on with_trump maps and shown elsewhere. The deed label is always
        /// emptied, and the name label shows the pet's own name.
        /// </summary>
        public void UpdateNickname()
        {
            InitGoName();
            if (MapParser.Instance.MapVo.with_trump)
            {
                GoName.SetActive(false);
            }
            else
            {
                GoName.SetActive(true);
            }

            bool isMaster;
            if (MasterDisplay != null)
            {
                if (MasterDisplay.PlayerVo.deed != 0)
                {
                    isMaster = true;
                }
                else
                {
                    isMaster = false;
                }
            }
            else
            {
                isMaster = false;
            }
            NGUITools.FindInChild<UILabel>(GoName, "obj/deed").text = string.Empty;
            NGUITools.FindInChild<UILabel>(GoName, "obj/name").text = petVo.pPet.name;
        }

        /// <summary>
        /// Death always ends in Dispose, which removes the pet from the map.
        /// </summary>
        public override void DeathCallBack(int type) {
            Dispose();
        }

        protected override void Move(float deltaTime)
        {

            // Standing on a stair tile stops movement for this step before the base move runs.
            if (IsStairs) {
                StopMove();
                return;
            }
              
            base.Move(deltaTime);    
        }
        protected override byte CheckTile() {
            byte tile = base.CheckTile();
            // Only pets with fly 0 update IsStairs; other pets keep whatever value was last set.
            if (petVo.SysPet.fly == 0)
                IsStairs = MapParser.Instance.IsTypeByVal(tile, (byte)MapTile.Stair);
            return tile;
        }
        /// <summary>
        /// Returns true if there is no master or the pet has been moved onto it. Returns false
        /// while the master can't walk or is on stairs.
        /// </summary>
        public bool ReturnToMaster()
        {

            if (MasterDisplay == null) {
                return true;
            }
            if ( MasterDisplay.CanWalk && !MasterDisplay.IsStairs) {
                // Jumping and moving are stopped after the position is set, so the pet arrives at
                // its master idle.
                SetPos(MasterDisplay.Position.x, MasterDisplay.Position.y);
                StopMove();
                StopJump();
                Idel();
                return true;
            }
            return false;           
        }

        //被动技能改变属性便重新刷技能表
        public void UpdatePassiveSkill()
        {
            this.Mgr<PetControlerMgr>().UpdateSkill();
        }

        /// <summary>
        /// When the synced start differs from the current position, the pet snaps there first, so
        /// the jump velocity is applied from the sender's starting point.
        /// </summary>
        public override void SynJump(float startX, float startY, float vx, float vy, byte type)
        {
            if (IsDetroyed)
            {
                return;
            }
            Vector3 pos = Position;

            if (startX != pos.x || startY != pos.y)
            {
                SetPos(startX, startY);
            }
            Jump(vx, vy);
        }

        /// <summary>
        /// True while the game object still exists and Dispose has not run.
        /// </summary>
        public bool CheckInvalid()
        {
            return gameObject && !IsDetroyed;
        }

        public bool CheckCrit() {
            return false;
        }

        public override bool NeedBrodcast
        {
            get
            {
                // Broadcasts only on maps that need syncing and only for pets whose master is the
                // local player or that player's robot.
                return MapParser.Instance.NeedSyn &&(IsMyPet || IsMyRobotPet);
            }
        }

        public bool IsMyPet
        {
            get
            {
                if (MasterDisplay == null)
                {
                    return false;
                }
                // Reference comparison against the map's local player display.
                return MasterDisplay == com.game.AppMap.Instance.me;
            }
        }

        public bool IsMyRobotPet
        {
            get
            {
                if (MasterDisplay == null)
                {
                    return false;
                }
                return MasterDisplay.IsMyRobot;
            }
        }

        // 是否是检测队列的对象
        public override bool IsCheckObject()
        {
            // The local player's pet and robot pet are always checked; other pets fall back to the
            // base rule.
            if (IsMyPet || IsMyRobotPet)
            {
                return true;
            }
            return base.IsCheckObject();
        }

		protected override void SetGameObjScreenOnCreate() {
            // Pets with no master vo, pets of the local player and pets outside the scene always
            // get false. All other pets follow the system setting's sysScreenPet value.
            UpdateGameObjsScreenState(petVo.MasterVo== null || petVo.MasterVo.Id == com.game.vo.MeVo.instance.Id || !this.isSence ? false : Singleton<Com.Game.Module.SystemSetting.SystemSettingMode>.Instance.sysScreenPet);
	    }
    }
}
