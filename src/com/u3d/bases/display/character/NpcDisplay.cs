/*
 * Shows a scene NPC that stands still and is dressed from its table row. Create resets HP to 1 and
 * reads the NPC row's change array; with nine or more entries it sets the job and applies hair,
 * head, weapon, mount, wing, hat, glasses and facepiece. After the model loads, the NPC faces
 * either direction 2 or its table heading, then idles. A HUD item holds the task marker and a
 * mining marker. InitNpcHeadInfo must run before InitTaskInfo or SetJiantou, which position and
 * toggle its children.
 */
using UnityEngine;
using com.u3d.bases.display.vo;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.u3d.bases.debug;
using com.game.module.effect;
using com.game;
using com.game.module.test;

namespace com.u3d.bases.display.character
{
	public class NpcDisplay : ActionDisplay {
        /// <summary>
        /// HUD object created by InitNpcHeadInfo; InitTaskInfo and SetJiantou read through it.
        /// </summary>
        public GameObject GoTaskInfo;
        /// <summary>
        /// The "task" child of GoTaskInfo; its scale of zero or one hides or shows the task marker.
        /// </summary>
        protected GameObject info;
        public GameObject minerInfo;
        /// <summary>
        /// Cached from HaveHead during Create and returned by NeedAddHead.
        /// </summary>
        private bool needAddHead = false;
		#region 初始化相关
        public NpcDisplay():base()
        {
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

		#endregion
		
		#region 属性与索引器
		#endregion

		#region 公有方法

        public override PlayerVo PlayerVo
        {
            get {  return vo as PlayerVo;}

        }

        /// <summary>
        /// True only when the change array has at least nine entries and entry 1, the hair id
        /// passed to ChangeHair, is non-zero.
        /// </summary>
        private bool HaveHead(SysNpcVo sysNpcVo)
        {
            return sysNpcVo.change.Length >= 9 && sysNpcVo.change[1] != 0;
        }

        public override void Create(DisplayVo vo, com.u3d.bases.consts.OnFinish callback = null, bool fast = false, bool isSence = true) {

            // The job is zeroed before the base create and only overwritten afterwards from
            // change[0]. The base create therefore always sees job 0.
            vo.job = 0;
            base.Create(vo, callback, fast, isSence);
            // HP and current HP are both forced to 1.
            PlayerVo.Hp = PlayerVo.CurHp = 1;

            SysNpcVo sysNpcVo = BaseDataMgr.instance.GetNpcVoById(vo.Id);
            needAddHead = HaveHead(sysNpcVo);
            // Arrays shorter than nine entries skip all appearance changes, so the model keeps
            // whatever the base create produced.
            if (sysNpcVo.change.Length >= 9)
            {
                vo.job = (byte)sysNpcVo.change[0];

                // Each Change call is told whether its part object does not exist yet, by passing
                // GoX == null.
                ChangeHair((uint)sysNpcVo.change[1], GoHair == null);
                ChangeHead((uint)sysNpcVo.change[2], GoHead == null);

                ChangeWeapon((uint)sysNpcVo.change[3], GoWeapon == null, false);
                
                ChangeMount((uint)sysNpcVo.change[4], 0, GoMount == null);

                UpdateMountScreenState(false);

                ChangeWing((uint)sysNpcVo.change[5], GoWing == null);

                ChangeHat((uint)sysNpcVo.change[6], GoHat == null);
                ChangeGlasses((uint)sysNpcVo.change[7], GoGlasses == null);
                ChangeFacepiece((uint)sysNpcVo.change[8], GoFacepiece == null);
            }
        }

        protected override string GetActDataKey()
        {
            SysNpcVo npcVo = BaseDataMgr.instance.GetNpcVoById(this.vo.Id);

            // For model_url 2 the action key is the model id plus "r", so model 3001 gives
            // "3001r". When ActionMgr has no such role, the fixed key "100001" is used instead.
            if (npcVo.model_url == 2)
            {
                string key = this.vo.ModelID + "r";
                if (!ActionMgr.ContainARole(key))
                {
                    key = "100001";
                }
                return key;
            }
          
            return base.GetActDataKey();
        }

        protected override bool NeedAddHead
        {
            get
            {
                return needAddHead;
            }
        }

        protected override void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl, bool repTexture)
        {
            base.LoadModelCallBack(go,texture, modUrl, mappingUrl, repTexture);
            
            // A bodyR model is turned with ChangeDirect(2); any other model takes its heading from
            // the NPC table.
            if (bodyR)
            {
                ChangeDirect(2);
            }
            else
            {
                SetDefaultDir();
            }
            Idel();

        }


        /// <summary>
        /// Looks the NPC up by display id first; if that fails, it retries with the NpcId of the
        /// NpcVo. If neither lookup finds a row, the angle is left unchanged.
        /// </summary>
        private void SetDefaultDir()
        {
            if (BaseDataMgr.instance.GetNpcVoById(vo.Id) != null)
            {
                int direct = BaseDataMgr.instance.GetNpcVoById(vo.Id).towards;
                ChangeAngle(direct);
            }
            else
            {
                SysNpcVo npcBase = BaseDataMgr.instance.GetNpcVoById((GetVo() as NpcVo).NpcId);
                if (npcBase != null)
                {
                    int direct = npcBase.towards;
                    ChangeAngle(direct);
                }
            }
        }

        /// <summary>
        /// Shows the mining marker at full scale or hides it at zero. Its label shows one of two
        /// texts, depending on whether the mining mode's finishTime is zero.
        /// </summary>
        public void SetJiantou(bool active)
        {
            if (GoTaskInfo != null)
            {
                minerInfo.transform.localScale = active ? Vector3.one : Vector3.zero;
                NGUITools.FindInChild<UILabel>(minerInfo, "name").text = Singleton<MiningWarMode>.Instance.finishTime == 0 ? "开始挖矿" : "领取奖励";
            }
        }

        /// <summary>
        /// Builds the HUD item only once, then caches its "task" and "jiantou" children for later
        /// toggling.
        /// </summary>
        public void InitNpcHeadInfo()
        {
            if (GoTaskInfo == null)
            {
                GoTaskInfo = HudView.Instance.AddItem("npcHeadInfo", transform, HudView.Type.Npc, 18, new Vector3());
                info = NGUITools.FindChild(GoTaskInfo, "task");
                minerInfo = NGUITools.FindChild(GoTaskInfo, "jiantou");
            }
        }

        /// <summary>
        /// Needs InitNpcHeadInfo to have run, since GoTaskInfo and info are used directly. The task
        /// marker starts hidden and is placed above the collider top.
        /// </summary>
        public void InitTaskInfo(SysNpcVo func)
        {
            UISprite icon = NGUITools.FindInChild<UISprite>(GoTaskInfo, "bg");
            UILabel text = NGUITools.FindInChild<UILabel>(GoTaskInfo, "Label");
            icon.transform.localScale = new Vector3(0.7f, 0.7f, 0);

            icon.spriteName = func.function_icon;
            UILabel label = GoTaskInfo.GetComponentInChildren<UILabel>();
            label.text = func.function_name;
            info.transform.localScale = Vector3.zero;
            if (func.function_name == string.Empty)
            {
                // The height offset is collider height × 100 × body Y scale − collider centre Y.
                // With height 2, scale 1 and centre 1 that is 199, so this marker sits at y 169.
                info.transform.localPosition = new Vector3(-10, -30 + BoxCollider.size.y * 100 * body.transform.localScale.y - BoxCollider.center.y, 0);
                
            }
            else 
            {
                // With the same 199 offset, the marker goes to y 209, the label to 154, the icon
                // to 224 and the text to 189.
                info.transform.localPosition = new Vector3(-10, 10 + BoxCollider.size.y * 100 * body.transform.localScale.y - BoxCollider.center.y, 0);
                label.transform.localPosition = new Vector3(0, -45 + BoxCollider.size.y * 100 * body.transform.localScale.y - BoxCollider.center.y, 0);
                icon.transform.localPosition = new Vector3(0, 25 + BoxCollider.size.y * 100 * body.transform.localScale.y - BoxCollider.center.y, 0);
                text.gameObject.transform.localPosition = new Vector3(0, -10 + BoxCollider.size.y * 100 * body.transform.localScale.y - BoxCollider.center.y, 0);

            }


            // A pending NPC id in the task model shows the marker once; resetting the id to 0
            // stops a later InitTaskInfo from showing it again.
            if (Singleton<com.game.module.Task.TaskModel>.Instance.needShowTaskNpcId == vo.Id)
            {
                SetTaskInfo(1);
                Singleton<com.game.module.Task.TaskModel>.Instance.needShowTaskNpcId = 0;
            }


            NGUITools.FindChild(GoTaskInfo, "name").transform.localScale = Vector3.one;
            NGUITools.FindInChild<UILabel>(GoTaskInfo, "name/name").text = func.name;

        }

        /// <summary>
        /// State 0 hides the marker and any other value shows it. Before InitNpcHeadInfo has run,
        /// info is null and nothing happens.
        /// </summary>
        public void SetTaskInfo(int state)
        {
            if (info == null)
            {
                return;
            }
            if (state == 0)
            {
                info.transform.localScale = Vector3.zero;
            }
            else
            {
                info.transform.localScale = Vector3.one;
            }
        }


        public override void DisposeHudview()
        {
            base.DisposeHudview();
            if (GoTaskInfo != null)
            {
                // Only the HUD object is destroyed here; the field keeps its reference.
                Object.Destroy(GoTaskInfo);
            }

        }

        /// <summary>
        /// Empty so the NPC does not move through the base movement step.
        /// </summary>
        protected override void Move(float deltaTime)
        {
        }

        protected override void CheckFootShadow() { }
		#endregion
	}
}
