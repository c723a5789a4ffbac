/*
 * Main panel of the mysterious-places tower. On open it resolves the next floor to challenge, then
 * Show either fills the challenge area with the stage number, reward grid, rotatable monster model
 * and next-title hint, or shows the max panel when no next floor exists. It drives the rank view
 * on its own embedded child object, opening it from the rank button or when opened with sub-view
 * 1, and hides the model while the rank view is up from the button. Layer updates from the mode
 * redraw it, the challenge button loads the next floor's scene, and Update drives the same
 * once-a-second countdown bar as the battle slider.
 */
using System;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.utils;
using com.u3d.bases.display.character;
using com.game.module.map;
using com.game.module.login;
using com.game.module.SystemData;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
namespace com.game.module.test
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class MysteriousPlacesView : BaseView<MysteriousPlacesView>
    {
        #region 界面介绍

        SysMiscClient miscClient = BaseDataMgr.instance.GetDataById<SysMiscClient>(1026u);


        #region 上界面左
        Button btn_close;

        GameObject go_towerRoot;

        GameObject go_towerTitleRoot;

        UILabel lab_towerTitle;

        GameObject go_can;

        Button btn_challenge;

        UILabel lab_curFloor;

        GameObject go_modelRoot;

        UITexture tex_taizi;

        GameObject go_pos;

        Button btn_rank;

        GameObject go_award;

        UILabel lab_awardTitle;

        GameObject temp_goods;

        UIGrid grid_award;

        GameObject go_next;

        UISprite sp_nextTitle;

        UILabel lab_nextCondition;

        Button btn_title;

        GameObject go_max;

        UILabel lab_max;

        GameObject temp_RankView;

        SpinWithMouse spin_;

        UISlider sli_value;

        UILabel lab_slider; 
        #endregion

        /// <summary>
        /// Cached next-floor config and its map entry, whose id equals the floor id; refreshed on
        /// open, on layer updates and before each challenge.
        /// </summary>
        SysMysteriousPlace nextCfg;
        SysMapVo nextMapVo;

        #endregion


        #region 初始化
        public override string url
        {
            get { return "UI/MysteriousPlaces/MysteriousPlacesView.assetbundle"; }
        }

        public override int panelID
        {
            get { return (int)WindowType.Mysterious_Places; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }

        protected override void Init()
        {
            base.Init();
            btn_close = FindInChild<Button>("btn_close");
            go_towerRoot = FindChild("go_towerRoot");
            go_towerTitleRoot = FindChild("go_towerRoot/go_towerTitleRoot");
            lab_towerTitle = FindInChild<UILabel>("go_towerRoot/go_towerTitleRoot/lab_towerTitle");
            go_can = FindChild("go_towerRoot/go_can");
            btn_challenge = FindInChild<Button>("go_towerRoot/go_can/btn_challenge");
            lab_curFloor = FindInChild<UILabel>("go_towerRoot/go_can/lab_curFloor");
            go_modelRoot = FindChild("go_towerRoot/go_can/go_modelRoot");
            tex_taizi = FindInChild<UITexture>("go_towerRoot/go_can/go_modelRoot/tex_taizi");
            go_pos = FindChild("go_towerRoot/go_can/go_modelRoot/go_pos");
            btn_rank = FindInChild<Button>("go_towerRoot/go_can/btn_rank");
            go_award = FindChild("go_towerRoot/go_can/go_award");
            lab_awardTitle = FindInChild<UILabel>("go_towerRoot/go_can/go_award/lab_awardTitle");
            temp_goods = FindChild("go_towerRoot/go_can/go_award/temp_goods");
            grid_award = FindInChild<UIGrid>("go_towerRoot/go_can/go_award/list/grid_award");
            go_next = FindChild("go_towerRoot/go_can/go_next");
            sp_nextTitle = FindInChild<UISprite>("go_towerRoot/go_can/go_next/sp_nextTitle");
            lab_nextCondition = FindInChild<UILabel>("go_towerRoot/go_can/go_next/lab_nextCondition");
            btn_title = FindInChild<Button>("go_towerRoot/go_can/btn_title");
            go_max = FindChild("go_towerRoot/go_max");
            lab_max = FindInChild<UILabel>("go_towerRoot/go_max/lab_max");
            temp_RankView = FindChild("temp_RankView");
            spin_ = FindInChild<SpinWithMouse>("go_towerRoot/go_can/go_modelRoot/spin_");



            sli_value = FindInChild<UISlider>("go_towerRoot/slider");
            lab_slider = FindInChild<UILabel>("go_towerRoot/slider/tips"); 
            
            
        }

        protected override void AfterInit()
        {
            base.AfterInit();


            // Binds the rank view to the embedded child object instead of a separate asset, and
            // closes it so it starts hidden.
            Singleton<MysteriousPlacesRankView>.Instance.gameObject = temp_RankView;
            Singleton<MysteriousPlacesRankView>.Instance.CloseView();
            go_towerRoot.SetActive_EX(true);


            btn_close.onClick = OnClickClose;
            btn_rank.onClick = OnRankBtnClick;
            btn_title.onClick = OnTitleBtnClick;
            btn_challenge.onClick = OnChanllengeBtnClick;
        }


        protected override void DisposeLangText()
        {
            base.DisposeLangText();
            lab_towerTitle.text = "[ffd180]永恒之塔";
            lab_awardTitle.text = "[402d27]本次通关奖励";
            btn_title.label.text = "[925d3c]打开头衔";
            lab_max.text = "[62432b]已达到最大层\n点击暗色区域关闭";
        }
        #endregion


        #region 逻辑

        private byte subView;

        /// <summary>
        /// A value that does not parse as a byte leaves subView at 0 through TryParse, so only 1
        /// opens the rank view after Show; a null argument keeps the current value, which close
        /// resets to 0.
        /// </summary>
        public override void OpenView(object subView)
        {
            if (subView != null)
            {
                byte.TryParse(subView.ToString(), out this.subView);
            }
            OpenView();
        }


        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            nextCfg = Singleton<MysteriousPlacesMode>.Instance.GetNextFloorCfg();
            if (nextCfg != null)
            {
                nextMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(nextCfg.id);
            }
            else
            {
                nextMapVo = null;
            }
            Show();
            // This path opens the rank view with no callback and does not hide the model, unlike
            // OnRankBtnClick.
            if (subView == 1)
            {
                Singleton<MysteriousPlacesRankView>.Instance.OpenView();
            }

        }

        /// <summary>
        /// Throttle state for Update: time marks the last tick, and over stops ticking once the
        /// countdown is done or has no data.
        /// </summary>
        float time = Time.time;
        bool over = false;
        private void SetMagicValue()
        {
            if (Singleton<LoginMode>.Instance.roleCreateTime == 0)
            {
                return;
            }
            uint time = (uint)ServerTime.Instance.Timestamp - Singleton<LoginMode>.Instance.roleCreateTime;
            // The bar hides and ticking stops when there is no next map entry, its power table is
            // empty, or elapsed seconds reach the first value of the last power row times 3600.
            if (nextMapVo == null || nextMapVo.power.Length == 0 || time >= nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600)
            {
                over = true;
                sli_value.gameObject.SetActive_EX(false);
                return;
            }
            sli_value.gameObject.SetActive_EX(true);
            // Fraction of the limit still left: with a limit of 10800 and 2700 elapsed it is
            // 8100/10800 = 0.75, and the label shows the 8100 seconds remaining.
            sli_value.value = ((nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600 - time)  / ((float)nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600));
            lab_slider.text = "[129f31]" + TimeUtil.GetTimeHhmmss2((int)nextMapVo.power[nextMapVo.power.Length - 1][0] * 3600 - (int)time) + "[fff5df]后魔气耗尽，怪物实力将被削弱至最低";

        }
        public override void Update()
        {
           
            if (!over && Time.time - time >= 1)
            {
                SetMagicValue();
                time = Time.time;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Resetting over lets the countdown run again on the next open; the embedded rank view
            // closes together with this panel.
            subView = 0;
            over = false;

            Singleton<MysteriousPlacesRankView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        public override void Destroy()
        {
            // Frees the displayed monster and the embedded rank view before the base teardown.
            DisposeMode();
            Singleton<MysteriousPlacesRankView>.Instance.Destroy();
            base.Destroy();
        }

        #endregion
        #region 刷新
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<MysteriousPlacesMode>.Instance.dataUpdated += DataUpdated;
        }




        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<MysteriousPlacesMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // A layer change moves the next floor, so config and map entry are resolved again
            // before redrawing.
            if (code == MysteriousPlacesMode.UPDATE_LAYER)
            {
                nextCfg = Singleton<MysteriousPlacesMode>.Instance.GetNextFloorCfg();
                nextMapVo = nextCfg != null ? BaseDataMgr.instance.GetDataById<SysMapVo>(nextCfg.id) : null;
                Show();
            }
        }
        #endregion
        #region 按钮
        /// <summary>
        /// 排行榜关闭后的回调
        /// </summary>
        private void OnRankViewClose()
        {
            // The null check covers a model that was never built or was disposed while the rank
            // view was open.
            if (m_Model != null)
            {
                m_Model.gameObject.SetActive_EX(true);
            }
        }

        private void OnRankBtnClick(GameObject go)
        {
            // Hides the model while the rank view is open and passes OnRankViewClose so it is
            // shown again when the rank view closes.
            if (m_Model != null)
            {
                m_Model.gameObject.SetActive_EX(false);
            }
            Singleton<MysteriousPlacesRankView>.Instance.OpenView(OnRankViewClose);
        }

        private void OnTitleBtnClick(GameObject go)
        {
            // The title page opens only when this feature gate passes, and the tower view then
            // closes itself; otherwise a message says the title feature is not open yet.
            if (OpenLevelLimitManager.CheckOpenState(406, false))
            {
                Singleton<RoleView>.Instance.OpenRoleTitleView();
                CloseView();
            }
            else
            {
                com.game.Public.Message.MessageManager.Show("头衔功能暂未开启");
            }
        }


        private void OnChanllengeBtnClick(GameObject go)
        {
            // The next floor is resolved again at click time; a null result, as at the max floor,
            // makes the click do nothing. The floor id is passed to changeScene as the scene id.
            nextCfg = Singleton<MysteriousPlacesMode>.Instance.GetNextFloorCfg();
            nextMapVo = nextCfg != null ? BaseDataMgr.instance.GetDataById<SysMapVo>(nextCfg.id) : null;
            if (nextCfg != null)
            {
                Singleton<MapMode>.Instance.changeScene(nextCfg.id);
            }
        }
        #endregion
        #region 新界面
        private void Show()
        {
            // go_can and go_max are exclusive: the challenge area shows only when not at max and a
            // next floor exists.
            bool isMax = Singleton<MysteriousPlacesMode>.Instance.IsMaxFloor();
            SysMysteriousPlace targetCfg=Singleton<MysteriousPlacesMode>.Instance.GetNextFloorCfg();
            go_can.SetActive_EX(!isMax&&targetCfg!=null);
            go_max.SetActive_EX(isMax||targetCfg==null);
            if (targetCfg != null)
            {
                // Shows the 1-based list position, not the config id: a floor at index 2 reads as
                // stage 3.
                lab_curFloor.text = string.Format("第{0}关",Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(targetCfg.id)+1);
                ShowAward(targetCfg.prize);
                LoadMode(targetCfg.model,targetCfg.angle);
                ShowTitle();
            }
        }


        /// <summary>
        /// Each award row holds an item id at 0 and a count at 1. Grid children are reused by
        /// position, extra rows are cloned from temp_goods, and leftover rows are hidden from the
        /// end.
        /// </summary>
        private void ShowAward(uint[][] award)
        {
            int index = 0;
            if (award != null)
            {
                foreach (uint[] data in award)
                {
                    Transform item;
                    if (index < grid_award.transform.childCount)
                    {
                        item = grid_award.transform.GetChild(index);
                        item.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(temp_goods);
                        item = go.transform;
                        UtilsHelper.AddChild(grid_award.transform, item, true);
                    }
                    index++;

                    // AddMissingComponent keeps a reused row from gaining a second container.
                    ItemContainer container = item.gameObject.AddMissingComponent<ItemContainer>();
                    container.initContainer();
                    container.setGoods(data[0],0, true);
                    container.SetBind(0);
                    container.updateGoodsSprite();
                    container.setTipsActive(true);

                    // One depth above the effect background draws the icon on top of it.
                    container.spriteIcon.depth = container.spriteEffectBackground.depth + 1;

                    // Counts of 0 or 1 show no number, and lab_num is always blanked.
                    container.labelNumber.text = data[1] > 1 ? data[1].ToString() : string.Empty;
                    container.FindInChild<UILabel>("lab_num").text = string.Empty;
                    container.transform.localScale = Vector3.one * 0.9f;
                }
            }
            int length = grid_award.transform.childCount;
            while (index < length)
            {
                grid_award.transform.GetChild(--length).gameObject.SetActive_EX(false);
            }
            grid_award.Reposition();
        }

        MonsterDisplay m_Model;
        private void LoadMode(uint id,uint[] angle)
        {
            // Any previous model is disposed first, so at most one display exists at a time.
            DisposeMode();
            MonsterVo vo = new MonsterVo();
            vo.Type = 400;
            vo.monsterId = id;
            vo.Name = "monster";
            vo.CurHp = 100000;
            // When SysMonsterVO is null no model is built and m_Model stays null after
            // DisposeMode.
            if (vo.SysMonsterVO != null)
            {
                m_Model = DisplayCreater.CreateMonster(vo, false, null);
                // angle needs at least four entries; they are passed to AddToUINode in the order
                // 0, 2, 1, 3.
                m_Model.AddToUINode(go_pos.transform, Vector3.zero, angle[0], (int)angle[2], -1, spin_, (int)angle[1], (int)angle[3]);
            }
        }

        private void DisposeMode()
        {
            if (m_Model != null)
            {
                m_Model.Dispose();
            }
            m_Model = null;
        }


        private void ShowTitle()
        {
            // The next floor above layer that grants a title; go_next is hidden when there is
            // none.
            SysMysteriousPlace tCfg = Singleton<MysteriousPlacesMode>.Instance.GetNextTitleCfg();

            go_next.SetActive_EX(tCfg!=null);
            if (tCfg != null)
            {
                int fIndex = Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(tCfg.id) + 1;// 显示第几关有头衔
                // Layer 0 shows 0 as progress; otherwise progress is the layer's 1-based position,
                // so layer at index 0 with the title floor at index 2 gives (1/3).
                uint c = Singleton<MysteriousPlacesMode>.Instance.layer;
                uint curIndex = c == 0 ? 0 : (uint)(Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(c) + 1);// 显示当前通关的层数
                lab_nextCondition.text = string.Format("[925d3c]通过第[129f31]{0}[-]关解锁新头衔({1}/{2})", fIndex, curIndex, fIndex);// 通关 第五关解锁新头衔（2/5）

                // title_id holds level at 0 and grade at 1, unlike the packed tens and units form
                // the rank view decodes.
                SysFightPointTitleVo titleVo = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>((x) =>
                {
                    return x.level == tCfg.title_id[0] && x.grade == tCfg.title_id[1];
                });
                if (titleVo != null)
                {
                    sp_nextTitle.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                    sp_nextTitle.SetTitleIcon(titleVo.title.ToString());
                }
                else
                {
                    sp_nextTitle.spriteName = string.Empty;
                }
            }
        }
        #endregion
    }
}
