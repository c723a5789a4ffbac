/*
 * Shows a newly obtained pet: its name, grade icon, star row, up to two skills and a 3D model,
 * with an OK button that counts down and then closes the view. OpenView takes a goods id whose
 * item config holds the pet id in its other field. OpenPetViewById takes the pet id directly, with
 * an optional star count. setViewInfo only draws anything when type is 1. HandleAfterOpenView
 * raises the panel, fills the content and starts the countdown. HandleBeforeCloseView stops the
 * countdown, disposes the model and runs the guide callback once.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Com.Game.Module.CommonNewItemsAlert
{
    public class NewPreciousItemsAlertView : BaseView<NewPreciousItemsAlertView>
    {
        public override string url
        {
            get
            {
                return "UI/CommonNewItemsAlert/NewPreciousItemsAlertView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Invoked on every CloseView; each open call replaces it, and OpenPetViewById sets it to
        /// null.
        /// </summary>
        public EventDelegate.Callback closeViewDelegate;
        private UILabel zhanli;
        private Button btn_ok;
        private UIGrid stars;
        private UIPanel panel;

        private SpinWithMouse spin;
        private GameObject mode;
        private UITexture bg;

        private int autoCloseS = 10;
        private int closeTime;

        private uint type=0;
        private uint goodsid;
        /// <summary>
        /// When 0, setViewInfo falls back to the pet config's first star entry.
        /// </summary>
        private uint star=0;//宠物星级
        private uint PetId=0;
        private PetDisplay RoleModel;
        private Action guideCallBack;

        protected override void Init()
        {
            bg = this.FindInChild<UITexture>("bg_/diban_");
            panel = gameObject.GetComponent<UIPanel>();
            zhanli = this.FindInChild<UILabel>("zhanli/zhanli");
            stars = this.FindInChild<UIGrid>("stars");
            btn_ok = this.FindInChild<Button>("btn_ok");
            spin = this.FindInChild<SpinWithMouse>("role");
            mode = this.FindChild("model");
            btn_ok.onClickHandler = delegate(GameObject o)
            {
                CloseView();
            };
        }

        
        /// <summary>
        /// PetId is reset here, so goodsid selects the pet in setViewInfo.
        /// </summary>
        public void OpenView(uint type, uint goodsid,EventDelegate.Callback dele)
        {
            this.type = type;
            this.PetId = 0;
            this.goodsid = goodsid;
            this.closeViewDelegate = dele;
            base.OpenView();
        }

        public void OpenPetViewById( uint PetId,uint star = 0)
        {
            this.star = star;
            this.type = 1;
            this.PetId = PetId;
            this.closeViewDelegate = null;
            base.OpenView();
        }

        /// <summary>
        /// The delegate runs before the base close and is kept until OpenPetViewById clears it.
        /// </summary>
        public override void CloseView()
        {
            if (closeViewDelegate != null)
            {
                closeViewDelegate();
            }
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The panel is raised above other UI so the popup draws on top.
            panel.depth += 1000;
            setViewInfo();
            // The first AutoCloseView step runs at once and takes 11 to 10; the button then counts
            // 10s down to 0s, and the view closes on the following tick, about 11 seconds after
            // opening.
            autoCloseS = 11;
            closeTime = autoCloseS;
            AutoCloseView();
        }

        

        protected override void HandleBeforeCloseView()
        {
            // The model is disposed on close because setViewInfo builds a new one each time the
            // view opens.
            vp_Timer.CancelAll("AutoCloseView");
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (guideCallBack != null)
            {
                guideCallBack();
                guideCallBack = null;
            }
        }

        public void setViewInfo()
        {
            if (type == 1)
            {
                //宠物放出
                SysPetBase info = new SysPetBase();
                // A non-zero PetId takes priority; otherwise the goods id leads to the item
                // config, whose other field must hold a decimal number or UInt32.Parse throws.
                if (PetId != 0)
                    info = BaseDataMgr.instance.GetDataById<SysPetBase>(PetId);
                else
                {
                    SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsid);
                    info = BaseDataMgr.instance.GetDataById<SysPetBase>(UInt32.Parse(item.other));
                }
               
                FindInChild<UILabel>("lab_name").text = info.name;
                FindInChild<UISprite>("icon_dj").spriteName = "dj_" + info.type;

                // star_max slots are shown and the first cur_star of them are lit, e.g. star_max 5
                // and cur_star 3 light three and leave two dim.
                List<GameObject> starList = VoUtils.GetGameObjList(this.stars, (int)info.star_max);
                uint cur_star = star != 0 ? star : info.star[0][0];
                for (int i = 0; i < starList.Count; i++)
                {
                    starList[i].GetComponent<UISprite>().spriteName = i < cur_star ? "star02" : "star01";
                }

                // The first skill slot comes from the star-1 config and is only updated when that
                // entry lists a skill; the second slot passes 0 when skill2 is empty, which makes
                // SetSkill hide it.
                SysPetStar petStarInfo = BaseDataMgr.instance.GetDataById<SysPetStar>(info.id, 1);
                if (petStarInfo.skill.Length > 0)
                {
                    SetSkill(this.FindChild("skill/0"), petStarInfo.skill[0]);
                }
                SetSkill(this.FindChild("skill/1"), info.skill2.Length > 0 ? info.skill2[0] : 0);

                //单人模式显示单个人物模型
                if (RoleModel != null)
                {
                    // Disposing the earlier model first keeps repeated calls from stacking models
                    // under the model node.
                    RoleModel.Dispose();
                    RoleModel = null;
                }

                PetVo pVo = new PetVo();
                pVo.PetId = info.id;
                RoleModel = DisplayCreater.CreatePet(pVo);
                // The model is placed under the model node, lifted by the config height, with the
                // spin component handed over, and is then moved onto the TopUI layer.
                RoleModel.AddToUINode(this.mode.transform, Vector3.up * info.height, 150, 130, -1, this.spin, 345);
                NGUITools.SetLayer(RoleModel.gameObject, LayerMask.NameToLayer("TopUI"));
            }
        }

        public void AddGuideCallBack( Action callBack = null)
        {
            guideCallBack = callBack;
        }

        private void SetSkill(GameObject go,uint skillid)
        {
            // An id of 0 means the pet has no skill for this slot, so the slot is hidden and no
            // config lookup happens.
            if (skillid == 0)
            {
                go.SetActive(false);
            }
            else
            {
                go.SetActive(true);
                SysSkillBaseVo skillInfo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);

                NGUITools.FindInChild<UISprite>(go, "item").SetSkillIcon(skillInfo.icon);
                NGUITools.FindInChild<UILabel>(go, "name").text = skillInfo.name;
                NGUITools.FindInChild<UILabel>(go, "desc").text = skillInfo.desc;
            }
        }

        /// <summary>
        /// Each call lowers the count, shows it on the OK button and schedules itself one second
        /// later; once the count is 0, the next call closes the view if closeTime was positive.
        /// </summary>
        private void AutoCloseView()
        {
            if (autoCloseS > 0)
            {
                autoCloseS--;
                if (btn_ok != null)
                {
                    btn_ok.label.text = "确定（" + autoCloseS + "s）";
                }
                vp_Timer.In(1f, AutoCloseView);
            }
            else if (closeTime > 0)
            {
                CloseView();
            }
        }
    }
}
