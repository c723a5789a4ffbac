/*
 * Builds and runs the main screen's top-right icon panel. Init looks up the buttons, wires their
 * click handlers and fills lookup tables, then InitButtonOpen seeds _allButtonsTop and lays the
 * icons out. Model events and the per-frame Update call modifyButtonList or SetHHHD; these edit
 * _allButtonsTop or a red-dot sprite and raise needUpdateButtonStatus. At the end of Update that
 * flag triggers UpdateButtonOpenStatus, which filters the list into _openedButtonsTop through
 * CalculateOpenedButton and openButtonAdd and then positions the result in SetButtonPositionTop.
 * RegisterUpdateHandler attaches the model handlers and CancelUpdateHandler must detach the same
 * set. The cloned-button popup menus, the exit-copy confirmation and the main_icon hide/show
 * sliding share the same fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game;
using com.game.autoroad;
using com.game.consts;
using com.game.data;
using com.game.start;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.module.Bingo;
using com.game.module.effect;
using com.game.module.Experience;
using com.game.module.GitCornucopia;
using com.game.module.Guide;
using com.game.module.LoginAward;
using com.game.module.Mail;
using com.game.module.map;
using com.game.module.Party;
using com.game.module.SystemData;
using com.game.module.Task;
using com.game.module.Store;
using com.game.module.test;
using com.game.module.WorldLeader;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using Com.Game.Module.Copy;
using Com.Game.Module.Waiting;
using com.game.module.StarMaze;
using com.game.module.Mall;
using com.game.manager;
using com.game.module.CrossTeamDuel;
using Com.Game.Module.BOSS;
using Com.Game.Module.TeamCopy;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Com.Game.Module.Role;
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using Com.Game.Module.Chat;
using Com.Game.Module.KingWar;
using Com.Game.Module.HangUp;
using Com.Game.Module.LordTreasure;
using Com.Game.Module.GratiaGiftShop;
using Com.Game.Module.GoodsLimitsShop;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.pubg;
using Assets.Scripts.com.game.module.TaierPass;
using Assets.Scripts.com.game.module.DownloadGift;
using Assets.Scripts.com.game.module.main;
using Assets.Scripts.com.game.module.Auction;
using Assets.Scripts.com.game.module.CActivity;
using Assets.Scripts.com.game.module.BloodRuin;
using Assets.Scripts.com.game.module.GodnessLight;
using PCustomDataType;

namespace com.game.module.main
{
    public class MainTopRightView : BaseView<MainTopRightView>
    {
        /// <summary>
        /// Set by OnEnterBattle and OnExitBattle and read only by IsHidden, which treats icons
        /// under horizontal as hidden while it is true.
        /// </summary>
        private bool isInBattle = false;
        public bool isAutoRoad = false;

        /// <summary>
        /// Signature of _OnHideOrShow, which OnHide and OnShow invoke with false or true, and only
        /// in main_icon mode 2.
        /// </summary>
        public delegate void OnHideOrShow(bool state);

        private Button btn_hide;
        private Button btn_show;
        public Button btnChapter;

        private UISprite hhd_download;

        #region 左侧图标

        public Button btn_download;

        public Button btn_giftrecharge;
        public UILabel lab_downlaod;
        public Button btnLoginReward;
        public Button btnAuction;
        private GameObject btnAuctionTips;
        public GameObject hhhd_auction;
        public Button btn_spriteDeed;
        public UILabel lab_spriteDeedTime;
        public Button btn_newYearAct;
        public GameObject hhhd_newYear;
        public Button btn_bingo;
        public Button btn_KingWar;
        private GameObject hhhd_bingo;
        private GameObject hhhd_KingWar;
        public Button btn_TaierPass;
        public Button btn_compete;
        public Button btn_huodong; // 6.10 新服庆典， 6.11 改称登顶竞技
        public Button btn_newServerGift;
        public Button btn_TeilTreasure;
        public Button btn_HangUp;
        private GameObject hhhd_TaierPass;
        private GameObject hhhd_btn_compete;
        private GameObject hhhd_huodong;
        private GameObject hhhd_TeilTreasure;
        public GameObject Tips_HangUp;

        #region 基础商店下的限时商店
        public Button btn_GoodsLimitsShop;
        public UILabel lab_GoodsLimitsShop;
        #endregion

        public Button btn_GratiaGiftShop;
        public GameObject hhhd_GratiaGiftShop;
        public Button btn_dungeonBoss;

        public Button btnSign;
        public Button btnShouChong;
        private UILabel lab_firstPayCD;
        private GameObject go_firstPayCDChild;
        public Button btnLeiChong;
        public Button btnQQInvite;

        private Button btn_challenge;

        #region 礼包
        public Button btnPushGoods;
        private UILabel _labPushGoodsZaixian;
        #endregion

        #endregion

        #region 右侧图标

        #region 活动图标
        private UILabel labelGodnessLight;

        private Button btn_mTask;
        #endregion

        private Button btnLoginGift;

        public Button btnShangCheng;
        private Button btnZhuanZhi;

        #endregion

        /// <summary>
        /// Icons placed along the fixed first row by the first pass of SetButtonPositionTop; every
        /// other opened top icon goes into the grid under horizontal. openButtonAdd also lets only
        /// these through while IsHideIcon is set.
        /// </summary>
        private List<Button> firstRow;

        private GameObject horizontal;
        private GameObject tccc;
        private GameObject horizontalPar;
        private ShowType showType;

        /// <summary>
        /// Buttons that openButtonAdd refuses while GameConfig.IS_BANSHU is set; it must be built
        /// before the first layout, which reads it.
        /// </summary>
        private List<Button> banshuClosed;
        private UILabel lab_ShenBingActiveName;
        private UILabel lab_ShenBingActiveOK;
        private UILabel lab_halidomActiveName;
        private UILabel lab_halidomActiveOK;
        private UILabel lab_DancerActiveName;
        private UILabel lab_DancerActiveOK;
        private UILabel lab_SpellbookActiveName;
        private UILabel lab_SpellbookActiveOK;
        private GameObject hhhd_ShenBingActive;
        private GameObject hhhd_halidomActive;
        private GameObject hhhd_DancerActive;
        private GameObject hhhd_SpellbookActive;

        public Button btn_xmyj;
        public Button btn_act_5;
        public Button btn_act_10;
        public Button btn_act_158;
        public Button btn_wedding;
        public Button btn_ctd;
        public Button btn_party;
        public Button btn_hundred;
        public Button btn_LordTreasure;

        private UILabel LordTreasureGodTreeTime;
        private UILabel weddingTime;

        public Button btnCopy;
        public Button btnLilian;

        private GameObject hhhd_lilian;
        private UISprite hhhd_Sign;
        private UISprite hhd_cangbaoge;
        private UISprite hhd_LoginReward;
        private UISprite hhd_Shouchong;
        private UISprite hhd_Leichong;
        private UISprite hhhd_xmyj;
        private UISprite hhhd_loginReward;
        private UISprite hhhd_PushGoods;
        private UISprite hhhd_shangcheng;
        private UISprite hhhd_btnShow;
        private UISprite hhhd_btn_dungeonBoss;
        private UISprite hhhd_btn_giftrecharge;
        private UISprite hhhd_TreasureBag;
        private UISprite hhhd_btn_LordTreasure;
        private UISprite hhhd_hundred;
        private UISprite hhhd_newServerGift;
        private UISprite hhhd_spriteDeed;

        public UIWidgetContainer mask;

        /// <summary>
        /// X of the rightmost slot. Each slot to the left is 90 units further, so slot n sits at
        /// 189 - 90n: slot 0 at 189, slot 1 at 99, slot 2 at 9.
        /// </summary>
        public const float rightX = 189f;
        /// <summary>
        /// Number of grid icons per row under horizontal before SetButtonPositionTop wraps to the
        /// next row.
        /// </summary>
        public const byte topButtonOneLineMax = 7;

        /// <summary>
        /// 上下
        /// </summary>
        public const float bottomY = -152.25f;

        /// <summary>
        /// Filled only when UpdateButtonOpenStatus runs with top false; nothing positions its
        /// contents.
        /// </summary>
        private List<Button> _openedButtonsRight;
        /// <summary>
        /// Candidate top icons, edited by modifyButtonList, AddFlyTargetButton and InitMenu;
        /// CalculateOpenedButton re-sorts it into sortClone order before filtering.
        /// </summary>
        private List<Button> _allButtonsTop;
        /// <summary>
        /// Filtered result of the last top calculation, which SetButtonPositionTop lays out;
        /// AddFlyTargetButton can also append to it directly.
        /// </summary>
        private List<Button> _openedButtonsTop;

        /// <summary>
        /// Buttons tied to an activity id. modifyButtonList adds the id to openActivityIdList when
        /// the button is added and drops it when removed, whatever the top argument is.
        /// </summary>
        Dictionary<Button, int> buttonIdDic = new Dictionary<Button, int>();
        public List<int> openActivityIdList = new List<int>();

        /// <summary>
        /// Button to SysGuideVo id. CalculateOpenedButton holds such a button back until the
        /// current main-task progress code passes the guide's code.
        /// </summary>
        private Dictionary<Button, int> _buttonGuideRelation;

        private bool _showOnlineHit;

        private Transform topRowTrans;
        private Transform horizontalTrans;
        private GameObject container;

        public Button btnExit;

        private GameObject chapterMode;

        private GameObject chapterGuide;

        private GameObject mainContainer;

        #region 经验

        private GameObject experEff;

        #endregion

        private int showMapState = -1;

        #region 菜单扩展
        /// <summary>
        /// 菜单
        /// </summary>
        private Dictionary<Button, List<Button>> menu;

        /// <summary>
        /// Frame drawn behind an open popup menu. ShowPopMenu and HidePopMenu toggle it, and
        /// OnClickMenu flips, moves and sizes it.
        /// </summary>
        private UISprite menuBg;
        private List<Button> openMenuList;
        /// <summary>
        /// 当前点击的按钮
        /// </summary>
        private GameObject clickMenuGo;
        /// <summary>
        ///菜单是否已弹出
        /// </summary>
        private bool isShowMenu = false;
        #endregion

        public bool needCheckFunOpen = true;

        /// <summary>
        /// Maps each original menu key GameObject to the clone that stands in for it in the icon
        /// list; IsCloneFromResource relies on it to recognise clone clicks.
        /// </summary>
        Dictionary<GameObject, GameObject> cloneDic = new Dictionary<GameObject, GameObject>();
        /// <summary>
        /// Pending callback from SetGuildeGlobaHandler. It is called at most once, on the next
        /// click outside guideObj or when the view closes, and then cleared.
        /// </summary>
        private UIWidgetContainer.GuideDelegate guideDelegate;

        private GameObject guideObj;

        #region 开服活动开放级别限制
        /// <summary>
        /// Function id to button. UpdateByOpenState-style checks in UpdateButtonByOpenState add or
        /// remove each button according to CheckOpenState for its id.
        /// </summary>
        private Dictionary<int,Button> openCheckList = new Dictionary<int, Button>();
        /// <summary>
        /// Minimum player level per button, filled in InitButtonOpen; below it
        /// CalculateOpenedButton skips the button, so the layout pass hides it.
        /// </summary>
        private Dictionary<Button, int> levelLimit;
        #endregion

        public OnHideOrShow _OnHideOrShow;
        /// <summary>
        /// When true, SetButtonPositionTop hides grid icons whose "hhhd" red-dot child is missing
        /// or inactive. Set through FilterDeActiveBtn.
        /// </summary>
        private bool IsFilterDeactive;
        private bool showExit;
        private ConfirmView cView;
        /// <summary>
        /// Dirty flag consumed once at the end of Update, so several list or red-dot changes in one
        /// frame cost a single relayout.
        /// </summary>
        private bool needUpdateButtonStatus;
        public bool PetFlying;
        /// <summary>
        /// Time.time at which Update next runs its once-per-second block.
        /// </summary>
        private float nextShowTipsTime;
        private MallMode.FirstPayStatus curStarus;
        private bool UpdateStormDayType;
        private bool bLoadingEffect;
        private bool isClickBtn74;
        /// <summary>
        /// Time.time before which CountDownloadGift returns at once, giving it a 0.2 s period.
        /// </summary>
        private float m_DownBtnUpdateTime;
        private float lastClickTime;
        /// <summary>
        /// Drives the push-goods red dot. It starts true and OnPushSale clears it.
        /// </summary>
        private bool isClickPushGoods = true;
        /// <summary>
        /// Buttons that already got the first-appearance effect. It stops the effect being reloaded
        /// on every relayout; UpdateExperienceActBtn removes a button when its activity turns off,
        /// so the effect plays again next time.
        /// </summary>
        private Dictionary<Button, bool> dictEffect = new Dictionary<Button, bool>();
        /// <summary>
        /// Activity id to button, filled by setExperienceActBtn and looked up by
        /// UpdateExperienceActBtn from event data.
        /// </summary>
        private Dictionary<int, Button> experienceActBtnDic = new Dictionary<int, Button>();

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public MainTopRightView()
        {
        }

        public bool IsHideIcon
        {
            get;
            private set;
        }

        public bool IsActive
        {
            get;
            private set;
        }

        /// <summary>
        /// Goes through the same handlers as clicks on btn_hide and btn_show. It passes null, which
        /// neither handler reads; setGongnengView is not used.
        /// </summary>
        public void HideIcons(bool isHide = true, bool setGongnengView = true)
        {
            if (isHide)
            {
                OnHide(null);
            }
            else
            {
                OnShow(null);
            }
        }

        /// <summary>
        /// Applies the map's main_icon mode directly, without tweens. Mode 0 parks both groups off
        /// screen and hides both toggles. Mode 1 keeps icons in place with red-dot filtering off.
        /// Mode 2 starts with the icons parked and btn_show offered. Positions are authored values
        /// times 1.5, so mode 0 puts container at x 750 and horizontal at (750, 210), and mode 1
        /// uses x -120 and (0, 210).
        /// </summary>
        void SetDefaultMainIconState()
        {
            switch (MapParser.Instance.MapVo.main_icon)
            {
                case 0:
                    btn_show.SetActive(false);
                    btn_hide.SetActive(false);
                    container.transform.localPosition = Vector3.right * 500f * 1.5f;
                    horizontal.transform.localPosition = new Vector3(500f, 140f, 0) * 1.5f;
                    break;
                case 1:
                    container.transform.localPosition = Vector3.right * -80f * 1.5f;
                    horizontal.transform.localPosition = new Vector3(0f, 140f, 0) * 1.5f;
                    needCheckFunOpen = true;
                    btn_show.SetActive(false);
                    btn_hide.SetActive(true);
                    lab_spriteDeedTime.text = string.Empty;
                    // Relayouts at once with the filter off, so every opened icon reappears.
                    FilterDeActiveBtn(false);
                    break;
                case 2:
                    // 隐藏右侧主图标和top1
                    container.transform.localPosition = Vector3.right * 500f * 1.5f;
                    horizontal.transform.localPosition = new Vector3(500f, 140f, 0f) * 1.5f;
                    // Mode 2 starts hidden, so the function-gate pass in Update is not armed until
                    // OnShow runs.
                    needCheckFunOpen = false;
                    btn_show.SetActive(true);
                    btn_hide.SetActive(false);
                    lab_spriteDeedTime.text = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Mode 1 moves nothing; it turns on IsFilterDeactive so only icons with a visible red dot
        /// stay. Mode 2 slides container from x -120 to 750 and horizontal to (750, 210) over 0.2
        /// s. Mode 0 only raises the group action below.
        /// </summary>
        private void OnHide(GameObject obj)
        {
            switch (MapParser.Instance.MapVo.main_icon)
            {
                case 0:
                    break;
                case 1:
                    btn_show.SetActive(true);
                    btn_hide.SetActive(false);

                    FilterDeActiveBtn(true);
                    break;
                case 2:
                    btn_show.SetActive(true);
                    btn_hide.SetActive(false);

                    TweenUtils.AddTweenPositionComponent(container, Vector3.right * -80f * 1.5f, Vector3.right * 500f * 1.5f, 0.2f, true);
                    // The shown x of horizontal is 0 on an experience copy and -97.5 elsewhere.
                    // OnShow uses the same target, so hiding and showing tween between the same
                    // two points.
                    TweenUtils.AddTweenPositionComponent(horizontal, new Vector3(MapParser.Instance.IsExpCopy ? 0 : -97.5f,
                             210f, 0), new Vector3(500f, 140f, 0) * 1.5f, 0.2f, true);

                    if (_OnHideOrShow != null)
                    {
                        _OnHideOrShow(false);
                    }
                    break;
            }
            // Runs for every mode, including 0, so the message model hears that the group was
            // hidden even when nothing moved.
            Singleton<CMessageModel>.Instance.TriggerMainIconGroupAction(true);
        }

        /// <summary>
        /// Mirror of OnHide. It also sets needCheckFunOpen, so the next Update re-checks the
        /// function gates of the icons coming back, and it clears the sprite-deed time label until
        /// the next per-second refresh.
        /// </summary>
        private void OnShow(GameObject obj)
        {
            switch (MapParser.Instance.MapVo.main_icon)
            {
                case 0:
                    break;
                case 1:
                    needCheckFunOpen = true;
                    btn_show.SetActive(false);
                    btn_hide.SetActive(true);

                    lab_spriteDeedTime.text = string.Empty;
                    FilterDeActiveBtn(false);
                    break;
                case 2:
                    needCheckFunOpen = true;
                    btn_show.SetActive(false);
                    btn_hide.SetActive(true);

                    lab_spriteDeedTime.text = string.Empty;

                    TweenUtils.AddTweenPositionComponent(container, Vector3.right * 500f * 1.5f, Vector3.right * -80f * 1.5f, 0.2f, true);
                    TweenUtils.AddTweenPositionComponent(horizontal, new Vector3(500f, 140f, 0f) * 1.5f,
                                             new Vector3(MapParser.Instance.IsExpCopy ? 0 : -97.5f, 210f, 0), 0.2f, true);

                    if (_OnHideOrShow != null)
                    {
                        _OnHideOrShow(true);
                    }
                    break;
            }
            // Raised for every mode, with false meaning shown.
            Singleton<CMessageModel>.Instance.TriggerMainIconGroupAction(false);
        }

        /// <summary>
        /// Relayouts immediately, without going through needUpdateButtonStatus, so the filter
        /// change shows in the same frame.
        /// </summary>
        private void FilterDeActiveBtn(bool value)
        {
            IsFilterDeactive = value;
            UpdateButtonOpenStatus(true);
        }

        public void ChangeCarnivalState(bool state)
        {
        }

        /// <summary>
        /// 快速显示头顶和右侧所有图标
        /// </summary>
        public void QuickShowIcons()
        {
            // Returns when the panel is already active, so repeated calls do nothing.
            if (IsActive)
            {
                return;
            }

            SetActive(true);
            btn_show.SetActive(false);
            btn_hide.SetActive(true);
            Vector3 vec = horizontal.transform.localPosition;
            // Snaps horizontal to x -4, keeping y and z, and forces the first widget under it to
            // full alpha, so the row is visible at once instead of waiting for a tween.
            horizontal.transform.localPosition = new Vector3(-4f, vec.y, vec.z);
            NGUITools.FindInChild<UIWidget>(horizontal).alpha = 1;
        }

        /// <summary>
        /// IsActive changes immediately. The container then slides over 0.5 s between y 375 (250 ×
        /// 1.5) and y -5.25 (-3.5 × 1.5) while fading, moving down and in when activating and the
        /// reverse otherwise. x and z keep their current values.
        /// </summary>
        public void SetActive(bool active)
        {
            IsActive = active;
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(mainContainer, 0f, 1f, 0.5f, true);
                Vector3 pos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(pos.x, 250f * 1.5f, pos.z),
                        new Vector3(pos.x, -3.5f * 1.5f, pos.z), 0.5f, true);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(mainContainer, 1f, 0f, 0.5f, true);

                Vector3 pos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(pos.x, -3.5f * 1.5f, pos.z),
                         new Vector3(pos.x, 250f * 1.5f, pos.z), 0.5f, true);
            }
       
        }

        /// <summary>
        /// Returns true only for icons whose direct parent is horizontal, and only while in battle
        /// or on a map that is not a common map; icons under any other parent return false.
        /// </summary>
        public bool IsHidden(GameObject go)
        {
            return (isInBattle || !MapParser.Instance.IsCommonMap()) && go.transform.parent == horizontal.transform;
        }

        public void OnEnterBattle()
        {
            isInBattle = true;
        }

        private void SetHorPosX(float x)
        {
            Vector3 pos = horizontal.transform.localPosition;
            pos.x = x;
            horizontal.transform.localPosition = pos;

        }
        public void OnExitBattle()
        {
            isInBattle = false;
        }
        /// <summary>
        /// 显示地图，退出按钮的按钮。在进入地图后调用
        /// </summary>
        public void UpdateShowState()
        {
            // Type 1 maps, and type 4 maps other than subtype 4 outside camp war, keep the map and
            // move the exit button away. Guild war and all other maps show the exit button. A
            // missing SysMapVo for the current map id would stop at vo.type.
            uint mid = MeVo.instance.mapId;
            SysMapVo vo = BaseDataMgr.instance.GetMapVo(mid);

            if (!MapParser.Instance.IsGuildWar
                && (vo.type == 1 || (vo.type == 4 && vo.subtype != 4 && !MapParser.Instance.IsCampWarMap)))
                Singleton<MainTopRightView>.Instance.ShowMapAndHideExit();
            else
                Singleton<MainTopRightView>.Instance.HideMapAndShowExit();
        }

        public void SetShowExit(bool show)
        {
            showExit = show;
        }

        public void HideMapAndShowExit()
        {
            showExit = true;
            // (187.5, 127.5) is the visible spot, and ShowMapAndHideExit moves the button up to y
            // 345. The exit button is hidden by position, not by SetActive, because Update drives
            // its active state every frame from the map's hide_btn_close.
            btnExit.transform.localPosition = new Vector3(125f, 85f, 0f) * 1.5f;
        }

        public void ShowMapAndHideExit()
        {
            showExit = false;
            btnExit.transform.localPosition = new Vector3(125f, 230f, 0f) * 1.5f;
        }

        /// <summary>
        /// Acts only when AwardControl allows an interrupt. The copy is paused before the dialog is
        /// built. The message is chosen by map kind, and the first matching branch wins. Mining-war
        /// maps request the quit at once and show no dialog.
        /// </summary>
        public void StopGame(GameObject go)
        {
            if (Singleton<AwardControl>.Instance.CanInterrupt)
            {
                Singleton<CopyMode>.Instance.PauseCopy();
                string msg = LanguageManager.GetWord("BattleView_600");//是否要退出副本？

                if (MapParser.Instance.IsDungeonTeamMap)
                {
                    msg = LanguageManager.GetWord("BattleView_5100");//您确定要退出团队副本么？
                }
                else if (MapParser.Instance.IsWildBoss || MapParser.Instance.IsCrystal || MapParser.Instance.IsCrossBoss || MapParser.Instance.IsCrossTeamDuel)
                {
                    msg = LanguageManager.GetWord("BattleView_1900");
                }
                else if (MapParser.Instance.IsPUBGMap)
                {
                    // On PUBG maps the base message gets a suffix that depends on whether the
                    // battle is in round 3.
                    if (Singleton<PUBGMode>.Instance.battleInfo.round == 3)
                    {
                        msg = msg + LanguageManager.GetWord("BattleView_4100");//当前战斗将以第N名结算
                    }
                    else
                    {
                        msg = msg + LanguageManager.GetWord("BattleView_4000");
                    }

                    // Assigned while the dialog is being prepared, so it is already in place
                    // whichever answer the player gives.
                    Singleton<MapMode>.Instance.changeMapFunc = () =>
                    {
                        Singleton<PUBGView>.Instance.OpenView();
                    };
                }
                else if (MapParser.Instance.IsStarCraftMap)
                {
                    msg = LanguageManager.GetWord("BattleView_5000");//退出二级组队图会结束本次组队，是否退出？
                }
                else if (MapParser.Instance.IsYearMonsterMap)
                {
                    msg = "中途退出副本会扣除奖励次数，是否确定退出？";
                }
                else if (MapParser.Instance.IsBossMap)
                {
                    msg = "退出后将无法获得任何奖励，是否退出？";
                }
                else if (MapParser.Instance.IsZorkDoorBoss)
                {
                    msg = "退出副本后将会清空占领时长，是否确认退出？";
                }
                else if (MapParser.Instance.IsGuildBoss)
                {
                    msg = "中途退出将无法获得家族BOSS奖励，是否退出？";
                }
                else if (MapParser.Instance.IsHangUp)
                {
                    msg = "是否确定退出灰烬之地？";
                }
                else if (MapParser.Instance.IsMiningWarMap)
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                    return;
                }
                ConfirmMgr.Instance.ShowSelectOneAlert(msg, "SELECT_ONE", () =>
                {
                    // Both answers restore Time.timeScale to 1 and, except on type 6 maps, resume
                    // the copy. Confirming then applies to quit.
                    Time.timeScale = 1;
                    if (MapParser.Instance.MapVo.type != 6)
                    {
                        Singleton<CopyMode>.Instance.ResumeCopy();
                    }

                    Singleton<CopyMode>.Instance.ApplyQuitCopy();

                    // Gives the quit 0.4 s before closing a CollectTrapView that is still open.
                    vp_Timer.In(0.4f, () =>
                    {
                        if (Singleton<CollectTrapView>.Instance.IsOpened)
                        {
                            Singleton<CollectTrapView>.Instance.CloseView();
                        }
                    }
                        );
                },
                LanguageManager.GetWord("BattleView_2000"),
                () =>
                {
                    Time.timeScale = 1;
                    if (MapParser.Instance.MapVo.type != 6)
                    {
                        Singleton<CopyMode>.Instance.ResumeCopy();
                    }
                },
                LanguageManager.GetWord("BattleView_2100")
                );
            }
        }

        public void ShowContainer()
        {
            mainContainer.SetActive(true);
        }

        public void HideContainer()
        {
            mainContainer.SetActive(false);
        }

        /// <summary>
        /// Order matters. firstRow, the buttonIdDic entries, banshuClosed and the experience
        /// buttons must exist before InitButtonOpen, which reads them all while laying out the
        /// icons. openCheckList is built after it and read later by UpdateButtonByOpenState from
        /// Update. Each FindInChild path must exist in the prefab, since most results are used
        /// without a null check.
        /// </summary>
        protected override void Init()
        {
            menuBg = this.FindInChild<UISprite>("container/content/menuBg");//菜单背景
            // Runs before any menu exists; it only hides menuBg, clears the global click handler
            // and resets the menu flags.
            HidePopMenu();
            mainContainer = FindChild("container");
            container = FindChild("container/content/container");

            btnExit = this.FindInChild<Button>("container/btn_exit");//退出
            btnExit.onClick = StopGame;

            GameObject first = FindChild("container/content/container/firstRow");
            topRowTrans = first.transform;
            horizontal = FindChild("container/content/horizontal");
            tccc = FindChild("container/content/container");
            horizontalTrans = horizontal.transform;

            // Hands the aheadActiveThing child to MainActiveThingView, which HintBuyLevelCard and
            // HandleAfterOpenView later open and close.
            Singleton<MainActiveThingView>.Instance.gameObject = FindChild("container/aheadActiveThing");

            btnLilian = NGUITools.FindInChild<Button>(first, "btn_lilian"); //历练
            btn_dungeonBoss = NGUITools.FindInChild<Button>(first, "btn_dungeonBoss");
            btnLoginReward = NGUITools.FindInChild<Button>(first, "btn_denglujiangli");//登录奖励
            btnAuction = NGUITools.FindInChild<Button>(first, "btn_auction");//拍卖行
            // Each button's red dot is a child named "hhhd". SetHHHD toggles it, and filter mode
            // reads it.
            hhhd_auction = btnAuction.FindChild("hhhd");
            btnAuctionTips = btnAuction.FindChild("go_package");

            btnShangCheng = NGUITools.FindInChild<Button>(first, "btn_shangcheng");//  商城
            btnShangCheng.SetActive(false);

            btnShouChong = NGUITools.FindInChild<Button>(first, "btn_shouchong");//首充
            lab_firstPayCD = btnShouChong.FindInChild<UILabel>("lab_cd");

            btn_spriteDeed = NGUITools.FindInChild<Button>(horizontal, "btn_spriteDeed");
            hhhd_spriteDeed = btn_spriteDeed.FindInChild<UISprite>("hhhd");
            // Starts hidden. Update sets it every second from whether the player has a deed
            // sprite.
            SetHHHD(hhhd_spriteDeed, false);
            btn_spriteDeed.onClick = o =>
            {
                Singleton<SpriteDeedView>.Instance.OpenView();
            };
            lab_spriteDeedTime = btn_spriteDeed.FindInChild<UILabel>("lab_time");

            btn_newYearAct = NGUITools.FindInChild<Button>(horizontal, "btn_newYear");
            hhhd_newYear = btn_newYearAct.FindChild("hhhd");
            btn_newYearAct.onClick = o =>
            {
                Singleton<NewYearActivityView>.Instance.OpenView();
            };
            btn_hide = this.FindInChild<Button>("container/content/btn_hide");//隐藏 图标
            btn_hide.onClick = OnHide;
            btn_hide.SetActive(false);

            btn_show = this.FindInChild<Button>("container/content/btn_show");//显示 图标
            btn_show.onClick = OnShow;

            // First child of the first-pay countdown label; ShowFirstPayDesc shows it only while
            // the countdown is running.
            go_firstPayCDChild = lab_firstPayCD.transform.GetChild(0).gameObject;
            btnLeiChong = NGUITools.FindInChild<Button>(horizontal, "btn_leichong");//累充
            btn_GoodsLimitsShop = NGUITools.FindInChild<Button>(horizontal, "btn_GoodsLimitsShop");
            lab_GoodsLimitsShop = NGUITools.FindInChild<UILabel>(horizontal, "btn_GoodsLimitsShop/value");
            btn_GratiaGiftShop = NGUITools.FindInChild<Button>(horizontal, "btn_GratiaGiftShop");
            hhhd_GratiaGiftShop = btn_GratiaGiftShop.FindChild("hhhd");

            btn_bingo = NGUITools.FindInChild<Button>(horizontal, "btn_bingo");
            hhhd_bingo = btn_bingo.FindChild("hhhd");
            btn_bingo.onClick = (GameObject btn) =>
            {
                Singleton<BingoView>.Instance.OpenView();
            };

            btn_KingWar = NGUITools.FindInChild<Button>(horizontal, "btn_KingWar");
            hhhd_KingWar = btn_KingWar.FindChild("hhhd");
            btn_KingWar.onClick = (GameObject btn) =>
            {
                Singleton<KingWarView>.Instance.OpenView();
            };

            btn_TaierPass = NGUITools.FindInChild<Button>(horizontal, "btn_TaierPass");
            btn_huodong = NGUITools.FindInChild<Button>(horizontal, "btn_huodong");
            btn_compete = NGUITools.FindInChild<Button>(horizontal, "btn_compete");//排名活动
            // This icon is hidden here and never stored, so nothing turns it back on.
            NGUITools.FindInChild<Button>(horizontal, "btn_celeberate").SetActive(false);
            btn_huodong.SetActive(false);
            btn_compete.onClick = OnClickCompete;

            hhhd_TaierPass = btn_TaierPass.FindChild("hhhd");
            hhhd_btn_compete = btn_compete.FindChild("hhhd");
            btn_newServerGift = NGUITools.FindInChild<Button>(horizontal, "btn_newServerGift");
            // The click records the click state and then hides go_eff using the inverse of that
            // state. Init uses the same expression below, so the effect shows until the first
            // click.
            btn_newServerGift.onClick = (go) =>
            {
                Singleton<NewServerLimitGiftView>.Instance.OpenView();
                Singleton<NewServerActivityMode>.Instance.NewServerGiftClickState = true;
                btn_newServerGift.transform.Find("go_eff").gameObject.SetActive_EX(
                    !Singleton<NewServerActivityMode>.Instance.NewServerGiftClickState);
            };
            hhhd_newServerGift = btn_newServerGift.FindInChild<UISprite>("hhhd");

            btn_TeilTreasure = NGUITools.FindInChild<Button>(horizontal, "btn_TeilTreasure");
            hhhd_TeilTreasure = btn_TeilTreasure.FindChild("hhhd");

            btn_TeilTreasure.onClick = OnTeilTreasureBtnClick;


            btn_HangUp = NGUITools.FindInChild<Button>(horizontal, "btn_HangUp");
            Tips_HangUp = btn_HangUp.FindChild("tips");
            btn_HangUp.onClick = OnHangUpBtnClick;

            btn_TaierPass.onClick = (btn) =>
            {
                Singleton<TaierPassView>.Instance.OpenView();
            };
            // Built before InitButtonOpen and InitMenu, which both read it; InitMenu may append
            // menu clones to it.
            firstRow = new List<Button>() { btnLilian, btn_dungeonBoss, btnLoginReward, btnShangCheng, btnAuction, btnShouChong };  //  历练，  登录奖励，商城，拍卖，首充
            btn_xmyj = NGUITools.FindInChild<Button>(horizontal, "btn_xmyj");//血殒
            btnShangCheng.onClick = ShangChengOnClick;
            hhhd_shangcheng = btnShangCheng.FindChild("hhhd").GetComponent<UISprite>();
            btnCopy = NGUITools.FindInChild<Button>(horizontal, "btn_fuben");//副本
            btnCopy.onClick = CopyOnClick;
            btn_challenge = NGUITools.FindInChild<Button>(horizontal, "btn_challenge");//挑战
            btn_challenge.onClick = (GameObject o) =>
            {
                Singleton<ChallengeShowView>.Instance.OpenView();
            };
            btn_xmyj.SetActive(false);

            btn_download = NGUITools.FindInChild<Button>(horizontal, "btn_download");//下载

            btn_giftrecharge = NGUITools.FindInChild<Button>(horizontal, "btn_giftrecharge");

            lab_downlaod = NGUITools.FindInChild<UILabel>(horizontal, "btn_download/value");



            btnSign = NGUITools.FindInChild<Button>(horizontal, "btn_qiandao");//签到
            btnLoginGift = NGUITools.FindInChild<Button>(horizontal, "btn_login_reward");//登录有礼

            btnLoginGift.SetActive(false);
            btn_hundred = NGUITools.FindInChild<Button>(horizontal, "btn_hundred"); //百倍夺宝

            // The number in each child name matches the id the button is registered with. Only
            // btn_act_49 and btn_act_158 go into buttonIdDic; btn_act_62 is registered only as an
            // experience button below.
            btn_act_5 = NGUITools.FindInChild<Button>(horizontal, "btn_act_49");
            buttonIdDic.Add(btn_act_5, 49);
            btn_act_10 = NGUITools.FindInChild<Button>(horizontal, "btn_act_62");
            btn_act_158 = NGUITools.FindInChild<Button>(horizontal, "btn_act_158");
            buttonIdDic.Add(btn_act_158, 158);

            btn_mTask = NGUITools.FindInChild<Button>(horizontal, "btn_mTask");

            horizontalPar = FindChild("container/content/horizontal");
            NGUITools.FindInChild<Button>(horizontal, "btn_carnival").SetActive(false);
            btn_wedding = NGUITools.FindInChild<Button>(horizontal, "btn_wedding");
            weddingTime = NGUITools.FindInChild<UILabel>(horizontal, "btn_wedding/time");
            btn_ctd = NGUITools.FindInChild<Button>(horizontal, "btn_ctd");
            btn_party = NGUITools.FindInChild<Button>(horizontal, "btn_party");
            btn_LordTreasure = NGUITools.FindInChild<Button>(horizontal, "btn_LordTreasure");
            LordTreasureGodTreeTime = NGUITools.FindInChild<UILabel>(horizontal, "btn_LordTreasure/value");
            LordTreasureGodTreeTime.text = string.Empty;
            // Package bubble on the gratia shop icon. A click marks the first click when the shop
            // is open, opens guide 533 and hides the bubble. CheckShowSomethingFrist shows it
            // again.
            btn_GratiaGiftShop.FindInChild<Button>("go_package").onClick = (o) =>
                {
                    if (Singleton<GratiaGiftShopMode>.Instance.IsOpen)
                    {
                        Singleton<GratiaGiftShopMode>.Instance.fristClick = true;
                    }
                    UIGuideConst.openByUIGuideID2(533);
                    btn_GratiaGiftShop.FindChild("go_package").SetActive_EX(false);
                };

            // Each call hides the button and maps it by activity id. The buttons come back only
            // when modifyButtonList re-adds them and a relayout activates them.
            setExperienceActBtn(btn_act_5, 49);
            setExperienceActBtn(btn_act_10, 62);
            setExperienceActBtn(btn_act_158, 158);
            setExperienceActBtn(btn_wedding, 115);
            setExperienceActBtn(btn_mTask, 188);
            setExperienceActBtn(btn_ctd, 219);
            setExperienceActBtn(btn_party, 230);
            setExperienceActBtn(btn_giftrecharge, 312); // 累积消费礼包
            setExperienceActBtn(btn_LordTreasure, 331); // 天界珍宝
            setExperienceActBtn(btn_GoodsLimitsShop, 349); // 限时物品商店
            setExperienceActBtn(btn_GratiaGiftShop, 506); // 王者特权八日连续充值礼包

            btnQQInvite = NGUITools.FindInChild<Button>(horizontal, "btn_qqInvite"); //QQ邀请
            btnPushGoods = NGUITools.FindInChild<Button>(horizontal, "btn_pushgoods");//推送商品
            _labPushGoodsZaixian = NGUITools.FindInChild<UILabel>(horizontal, "btn_pushgoods/value");
            btnPushGoods.onClick = OnPushSale;

            chapterMode = FindChild("container/chapter/mode");

            chapterGuide = FindChild("container/chapter/mode/Arrow");

            hhhd_lilian = btnLilian.FindChild("hhhd");
            hhhd_Sign = NGUITools.FindInChild<UISprite>(btnSign.gameObject, "hhhd");
            hhd_download = NGUITools.FindInChild<UISprite>(btn_download.gameObject, "hhhd");
            hhd_LoginReward = NGUITools.FindInChild<UISprite>(btnLoginReward.gameObject, "hhhd");
            hhd_Shouchong = NGUITools.FindInChild<UISprite>(btnShouChong.gameObject, "hhhd");
            hhd_Leichong = NGUITools.FindInChild<UISprite>(btnLeiChong.gameObject, "hhhd");
            hhhd_xmyj = NGUITools.FindInChild<UISprite>(btn_xmyj.gameObject, "hhhd");
            hhhd_loginReward = NGUITools.FindInChild<UISprite>(btnLoginGift.gameObject, "hhhd");
            hhhd_PushGoods = NGUITools.FindInChild<UISprite>(btnPushGoods.gameObject, "hhhd");
            hhhd_btnShow = NGUITools.FindInChild<UISprite>(btn_show.gameObject, "hhhd");
            hhhd_btn_dungeonBoss = NGUITools.FindInChild<UISprite>(btn_dungeonBoss.gameObject, "hhhd");
            hhhd_btn_giftrecharge = NGUITools.FindInChild<UISprite>(btn_giftrecharge.gameObject, "hhhd");
            hhhd_btn_LordTreasure = NGUITools.FindInChild<UISprite>(btn_LordTreasure.gameObject, "hhhd");
            hhhd_hundred = NGUITools.FindInChild<UISprite>(btn_hundred.gameObject, "hhhd");

            mask = this.FindInChild<UIWidgetContainer>("container/content/mask");//气泡提示横幅
            // Hidden at start; KaiFuHuoDongOnClick also hides it.
            mask.SetActive(false);

            SetHHHD(hhhd_Sign, false);
            SetHHHD(hhd_download, false);

            SetHHHD(hhd_LoginReward, false);
            SetHHHD(hhhd_loginReward, false);
            SetHHHD(hhhd_xmyj, false);
            SetHHHD(hhhd_btnShow, false);
            SetHHHD(hhhd_btn_giftrecharge, false);
            SetHHHD(hhhd_btn_LordTreasure, false);
            // The hundred-fold dot starts visible, unlike the others. Update then drives it from
            // isGetHundred and the per-player PlayerPrefs key written by HundredOnClock.
            SetHHHD(hhhd_hundred, true);
            SetHHHD(hhhd_newServerGift, false);

            // Effect shown until NewServerGiftClickState becomes true, which happens on the first
            // click of the button.
            btn_newServerGift.transform.Find("go_eff").gameObject.SetActive_EX(
                   !Singleton<NewServerActivityMode>.Instance.NewServerGiftClickState);

            experEff = btnLilian.FindChild("ui_effect");
            resetFirstPayName();

            btn_giftrecharge.onClick = (GameObject o) =>
            {
                Singleton<GitRechargeView>.Instance.OpenView();
            };
            btn_download.onClick = o =>
            {
                Singleton<DownloadGiftView>.Instance.OpenView();
            };
            btnLoginReward.onClick = LoginRewardOnClick;
            btnAuction.onClick = AuctionOnClick;//拍卖

            btn_dungeonBoss.onClick = (GameObject o) =>
            {
                Singleton<DungeonBossView>.Instance.OpenView();
            };

            btn_hundred.onClick = HundredOnClock;
            btnSign.onClick = SignOnClick;
            btnShouChong.onClick = ShouChongOnClick;
            btnLeiChong.onClick = LeiChongOnClick;
            btnLilian.onClick = LilianOnClick;

            btnLoginGift.onClick = loginOnClick;
            NGUITools.FindInChild<Button>(horizontal, "btn_store").onClick = StoreOnClick;
            // btnQQInvite is checked for null, unlike the buttons around it; updateActBtnState and
            // SetQQInviteLocalValue then decide whether it is listed.
            if (btnQQInvite != null)
            {
                btnQQInvite.gameObject.SetActive(false);
                btnQQInvite.onClick = QQInviteOnClick;
            }

            showTween = this.FindInChild<TweenPlay>(null);

            Singleton<MailMode>.Instance.StartTips();

            banshuClosed = new List<Button> { btn_download, btnShouChong };
            // Needs firstRow, banshuClosed and the hhhd sprites found above, because its layout
            // pass reads them.
            InitButtonOpen();

            #region 开服活动开放级别限制
            // Keys are function ids for OpenLevelLimitManager.CheckOpenState.
            // UpdateButtonByOpenState adds or removes each button as its function opens or closes.
            openCheckList = new Dictionary<int, Button>();
            openCheckList.Add(302, btnLoginReward);     //  登录奖励
            openCheckList.Add(401, btnAuction);         //  拍卖行
            openCheckList.Add(46, btnShangCheng);       //  商城
            openCheckList.Add(60, btnLilian);           //  历练
            openCheckList.Add(508, btn_xmyj);           //血殒
            openCheckList.Add(400, btn_challenge);      //  挑战
            #endregion

            btn_xmyj.onClick = OnClickBloodRuin;
        }

        /// <summary>
        /// 挂机点击
        /// </summary>
        /// <param name="go"></param>
        void OnHangUpBtnClick(GameObject go)
        {

            // Also hides the tip bubble that Update shows once per HangUpMode flag. The implicit
            // Unity null test covers a destroyed object.
            Singleton<HangUpTipsView>.Instance.OpenView();
           
            if (Tips_HangUp)
            {
                Tips_HangUp.SetActive(false);
            }
        }

        /// <summary>
        /// 挖宝
        /// </summary>
        /// <param name="go"></param>
        void OnTeilTreasureBtnClick(GameObject go)
        {
            Singleton<TeilTreasureView>.Instance.OpenView();
        }

        /// <summary>
        /// 血殒点击
        /// </summary>
        /// <param name="g"></param>
        void OnClickBloodRuin(GameObject g)
        {
            UIGuideConst.openByUIGuideID(508);
        }

        void OnClickCompete(GameObject g)
        {
            Singleton<ActivityMode>.Instance.IsOpenActivity = true;
            Singleton<ActivityControl>.Instance.RequestRankOpenActivityInfo();
        }

        void OnClickCelebrate(GameObject g)
        {
            Singleton<NewServerCelebrationView>.Instance.OpenView();
        }

        private void MuseOnClick(GameObject go)
        {
        }

        /// <summary>
        /// The key is the player id followed by "ShowHundredTips". The first click writes 1, which
        /// turns off hhhd_hundred in Update for this player. PlayerPrefs.Save writes to disk at
        /// once instead of waiting for the app to quit.
        /// </summary>
        private void HundredOnClock(GameObject go)
        {
            Singleton<HundredGiftView>.Instance.OpenView();
      
            if (PlayerPrefs.GetInt(MeVo.instance.Id + "ShowHundredTips", 0) == 0)
            {
                PlayerPrefs.SetInt(MeVo.instance.Id + "ShowHundredTips", 1);
                PlayerPrefs.Save();
            }
        }

        private void MapOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<Assets.Scripts.com.game.module.Map.MapView>.Instance.OpenView();
        }

        private void CopyOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            // Reopens the last fought copy stored under last_fight_copyid. 0 means none, and the
            // default TYPE_LILIAN copy opens instead.
            uint copyId = (uint)LocalVarManager.GetInt("last_fight_copyid", 0);
            if (copyId != 0)
            {
                Singleton<CopyControl>.Instance.RunAndOpenCopy(copyId);
            }
            else
            {
                Singleton<CopyControl>.Instance.RunAndOpenCopy(CopyType.TYPE_LILIAN);//类型
            }
        }

        private void ShangChengOnClick(GameObject go)
        {
            // Clicking removes the first-appearance effect that ShowFirstActEffect attached under
            // the child name "effect". The same pattern repeats in the other click handlers.
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }
       
            ViewManager.CloseAllView(false);
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Gift, StoreShopConst.StoreType.OrdinaryShop);
        }

        private void LilianOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<ExperienceView>.Instance.OpenView(ExperienceViewType.RCHD);
        }

        private void loginOnClick(GameObject go)
        {
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }
        }

        /// <summary>
        /// 初始化图标位置
        /// </summary>
        private void InitButtonOpen()
        {
            // Builds the candidate list in its reference order. Function 312 decides whether
            // btn_giftrecharge is appended or hidden. It creates the level limits and menus, then
            // runs both top and right calculations once.
            _openedButtonsRight = new List<Button>();
            _openedButtonsTop = new List<Button>();
            _allButtonsTop = new List<Button>() { btn_GoodsLimitsShop, btn_dungeonBoss, btn_download, btnShouChong, btnLeiChong, btnShangCheng, btnLoginReward,
            btnAuction, btnSign, btnCopy, btn_hundred, 
            btn_LordTreasure, btnLilian, btn_bingo,btn_KingWar, btn_spriteDeed, btn_newYearAct,
            btn_xmyj, btn_challenge, btn_TaierPass, btn_compete, 
                btn_newServerGift,btn_GratiaGiftShop, btn_TeilTreasure, btn_HangUp};
            // Snapshot taken before btn_giftrecharge is appended; it defines SortButton's order.
            // Buttons missing from it, such as btn_giftrecharge, menu clones or flown-in buttons,
            // get index -1 and sort ahead of every listed button.
            sortClone = _allButtonsTop.ToList(); //放图标顶部行 的顺序
            if (Singleton<GitCornucopiaMode>.Instance.IsRechargeOpen && OpenLevelLimitManager.CheckOpenState(312, false))
            {
                // Reads the first entry of m_RechargeInfo.list, so the list must hold at least one
                // entry whenever IsRechargeOpen is true. Type 1 picks one fixed label and any
                // other type picks the other.
                if (Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo.list[0].type == 1)
                {
                    btn_giftrecharge.label.text = "连充豪礼";
                }
                else
                {
                    btn_giftrecharge.label.text = "消费豪礼";
                }

                _allButtonsTop.Add(btn_giftrecharge);
            }
            else
            {
                btn_giftrecharge.SetActive(false);
            }
            _buttonGuideRelation = new Dictionary<Button, int>();
            levelLimit = new Dictionary<Button, int>();
            // Levels come from the open-level table for function ids 16, 296 and 401.
            levelLimit.Add(btnSign, OpenLevelLimitManager.GetOpenLevel(16));
            levelLimit.Add(btn_dungeonBoss, OpenLevelLimitManager.GetOpenLevel(296));
            levelLimit.Add(btnAuction, OpenLevelLimitManager.GetOpenLevel(401));
            com.game.data.SysGuideLimitVo gl = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(298);
           
            // Must run before the first UpdateButtonOpenStatus, because CheckButtonVisible
            // iterates menu, which is null until InitMenu creates it.
            InitMenu();
            UpdateButtonOpenStatus(true);
            // Refills _openedButtonsRight from the same _allButtonsTop; no positions change.
            UpdateButtonOpenStatus(false);
            // Hidden at start; Update re-adds it through modifyButtonList while a push-goods
            // countdown is running.
            btnPushGoods.SetActive(false);
        }

        public void UpdateButtonByOpenState()
        {
            // Runs once per arming. Clearing the flag means Update calls this again only after
            // OnShow, mode 1 of SetDefaultMainIconState or an outside write sets needCheckFunOpen.
            needCheckFunOpen = false;
            List<int> funIds = new List<int>();
            foreach (int id in openCheckList.Keys)
            {
                bool isOpen = OpenLevelLimitManager.CheckOpenState(id, false);
                if (isOpen)
                {
                    funIds.Add(id);
                    // Only buttons whose activeSelf disagrees with their gate are passed to
                    // modifyButtonList: an open function whose icon is hidden is added, and a
                    // closed one that is visible is removed.
                    if (!openCheckList[id].gameObject.activeSelf)
                    {
                        modifyButtonList(true, openCheckList[id], false);
                    }
                }
                else
                {
                    if (openCheckList[id].gameObject.activeSelf)
                    {
                        modifyButtonList(true, openCheckList[id], true);
                    }
                }
            }

            if (btn_LordTreasure != null)
            {
                if (Singleton<LordTreasureMode>.Instance.IsOpen)
                {
                    if (btn_LordTreasure.gameObject.activeSelf == false)
                    {
                        modifyButtonList(true, btn_LordTreasure, false);
                    }
                }
                else
                {
                    if (btn_LordTreasure.gameObject.activeSelf)
                    {
                        modifyButtonList(true, btn_LordTreasure, true);
                    }
                }
            }

            if (btnLilian != null)
            {
                // Passed every time. modifyButtonList ignores an add or remove that would not
                // change the list.
                modifyButtonList(true, btnLilian, !Singleton<ExperienceMode>.Instance.IsOpen);
            }
        }

        /// <summary>
        /// True when the timestamp falls on a different day of the same year as server time; a
        /// different year returns false. Example: server on day 40, time on day 39 of the same year
        /// gives true, and day 40 gives false.
        /// </summary>
        private bool UpdateOtherActiveTime(uint time)
        {
            DateTime nowTime = TimeUtil.GetTime(SystemData.ServerTime.Instance.Timestamp);
            DateTime otherTime = TimeUtil.GetTime(time);
            return nowTime.DayOfYear != otherTime.DayOfYear && nowTime.Year == otherTime.Year;
        }

        /// <summary>
        /// Does two jobs. First it keeps openActivityIdList in step for buttons in buttonIdDic,
        /// even when top is false. Then, for top, it adds btn to or removes it from _allButtonsTop.
        /// Removal deactivates the button at once. Addition only sets needUpdateButtonStatus, so
        /// the button appears at the next relayout, back in its sortClone slot. Calls that change
        /// nothing leave the flag alone, so Update can call this every second cheaply. rePosition
        /// is not read.
        /// </summary>
        public void modifyButtonList(bool top, Button btn, bool isRemove, bool rePosition = true)
        {
            if (btn != null && buttonIdDic.ContainsKey(btn))
            {
                if (isRemove)
                {
                    if (openActivityIdList.Contains(buttonIdDic[btn]))
                    {
                        openActivityIdList.Remove(buttonIdDic[btn]);
                    }
                }
                else
                {
                    if (!openActivityIdList.Contains(buttonIdDic[btn]))
                    {
                        openActivityIdList.Add(buttonIdDic[btn]);
                    }
                }
            }

            if (btn == null)  //因为开放的时候会根据id，btn。。判断，所以这里防止没取到图标
            {
                return;
            }
            if (top)
            {
                if (_allButtonsTop == null)
                {
                    return;
                }
                if (isRemove)
                {
                    if (_allButtonsTop.IndexOf(btn) != -1)
                    {
                        btn.SetActive(false);
                        _allButtonsTop.Remove(btn);
                        needUpdateButtonStatus = true;
                    }
                }
                else
                {
                    if (_allButtonsTop.IndexOf(btn) == -1)
                    {
                        _allButtonsTop.Add(btn);
                        needUpdateButtonStatus = true;
                    }
                }
            }
        }

        private void OnDailyGiftClick(GameObject go)
        {
            UIGuideConst.openByUIGuideID2(420);
        }

        /// <summary>
        /// 刷新图标的开放状态和位置
        /// </summary>
        /// <param name="top">是否是顶部图标</param>
        /// <param name="flyBtn"></param>
        /// <param name="rePosition">默认为true，如果为false就不会刷新按钮的位置</param>
        public void UpdateButtonOpenStatus(bool top = true, Button flyBtn = null, bool rePosition = true)
        {
            // gameObject is null before the view is built, so early callers return quietly.
            if (gameObject == null)
            {
                return;
            }


            // With rePosition false nothing runs at all. For top the opened list is rebuilt and
            // then laid out; for the right side only _openedButtonsRight is recalculated. flyBtn
            // is passed on so a button flying in counts as open and is parked at its target while
            // the others move.
            if (rePosition)
            {
                CalculateOpenedButton(top, flyBtn);
            }

            if (top)
            {
                if (rePosition)
                {
                    SetButtonPositionTop(flyBtn);
                }
            }
        }

        /// <summary>
        /// Finds the SysJob row for the player's job at the next change-job step (_changJobLevel +
        /// 1). If a row exists, the button shows once Level reaches role_lvl and otherwise hides.
        /// Example: step 1 finds the lvl 2 row; with role_lvl 80, level 79 hides the button and
        /// level 80 shows it. No row at all hides the button and removes it from openButtons.
        /// </summary>
        private void UpdateChangeJobState(Button btn, List<Button> openButtons)
        {
            SysJob j = BaseDataMgr.instance.GetDataListByType<SysJob>().Find(g => g.job == MeVo.instance.job && MeVo.instance._changJobLevel + 1 == g.lvl);
            if (j != null)
            {
                bool yn = MeVo.instance.Level >= j.role_lvl;
                btn.SetActive(yn);
                if (yn)
                {
                    if (!openButtons.Contains(btn))
                    {
                        openButtons.Add(btn);
                    }
                }
                else
                {
                    if (openButtons.Contains(btn))
                    {
                        openButtons.Remove(btn);
                    }
                }

            }
            else
            {
                btn.SetActive(false);
                if (openButtons.Contains(btn))
                {
                    openButtons.Remove(btn);
                }
            }
        }
        /// <summary>
        /// Reference order for SortButton, copied from _allButtonsTop in InitButtonOpen.
        /// </summary>
        List<Button> sortClone;
        /// <summary>
        /// Orders by index in sortClone, and a missing button has index -1, so it sorts first.
        /// List.Sort is not stable, so two buttons with the same index, for example two missing
        /// ones, may swap places between sorts.
        /// </summary>
        int SortButton(Button a, Button b)
        {
            int idx1 = sortClone.IndexOf(a);
            int idx2 = sortClone.IndexOf(b);
            if (idx1 == idx2)
            {
                return 0;
            }
            else if (idx1 < idx2)
            {
                return -1;
            }
            return 1;
        }

        int curLevel;
        uint curTask;

        /// <summary>
        /// 计算显示的按钮
        /// </summary>
        /// <param name="top">是否是顶部图标</param>
        /// <param name="flyBtn">飞入的按钮</param>
        private void CalculateOpenedButton(bool top, Button flyBtn = null)
        {
            // Rebuilds the opened list from scratch. The checks run in order: btn_changeJob goes
            // to UpdateChangeJobState, levelLimit blocks low levels, btnCopy and btnSign are
            // skipped so the layout pass deactivates them, flyBtn is let through, guide-bound
            // buttons wait for their guide, and the rest go to openButtonAdd.
            List<Button> openButtons = top ? _openedButtonsTop : _openedButtonsRight;
            List<Button> allButtons = _allButtonsTop;
            // Sorting in place puts buttons that modifyButtonList appended at the end back into
            // their sortClone slots. It runs whatever top is, and before the null check below.
            _allButtonsTop.Sort(SortButton);//进行排序


            if (openButtons == null)
            {
                return;
            }
            openButtons.Clear();
            // Main-task progress code: task id times 10 plus its trigger type. Task 1005 with
            // trigger type 2 gives 10052. With no current main task it stays 1, so no guide-bound
            // button opens.
            int curGuideId = 1;
            TaskVo curMainVo = Singleton<TaskModel>.Instance.CurrentMainTaskVo;
            if (curMainVo != null)
            {
                // guide
                curGuideId = (int)curMainVo.TaskId * 10 + TaskUtil.GetTaskTriggerType(curMainVo);
            }
            for (int i = 0; i < allButtons.Count; i++)
            {
                Button btn = allButtons[i];

                if (allButtons[i].name == "btn_changeJob")
                {
                    // Writes into _openedButtonsTop directly, whichever list this call is
                    // building.
                    UpdateChangeJobState(allButtons[i], _openedButtonsTop);
                    continue;
                }

                if (levelLimit.ContainsKey(btn) && MeVo.instance.Level < levelLimit[btn])
                {
                    continue;
                }

                if (btn == btnCopy)
                {
                    continue;
                }

                if (allButtons[i] == btnSign)
                {
                    continue;
                }

                if (flyBtn != null && flyBtn == allButtons[i])
                {
                    openButtonAdd(openButtons, allButtons[i]);
                }
                else if (_buttonGuideRelation.ContainsKey(allButtons[i]))
                {
                    SysGuideVo guide = BaseDataMgr.instance.GetDataById<SysGuideVo>((uint)_buttonGuideRelation[allButtons[i]]);
                    int[] cond = StringUtils.GetArrayStringToInt(guide.condition);
                    int guideTaskId = cond[0];
                    // The guide's code uses the same encoding: the first number of its condition
                    // times 10 plus trigger_type. The button opens only when the task code is
                    // strictly greater; 10052 against a guide code of 10051 opens it, and an equal
                    // 10052 does not.
                    int guideId = guide.trigger_type + guideTaskId * 10;
                    if (curGuideId > guideId)
                    {
                        openButtonAdd(openButtons, allButtons[i]);
                    }
                }
                else
                {
                    openButtonAdd(openButtons, allButtons[i]);
                }
            }
        }

        /// <summary>
        /// 把满足开放条件的按钮加入列表
        /// </summary>
        /// <param name="btnList">需要判断的btnList</param>
        /// <param name="btn">需要判断的btnList的按钮</param>
        private void openButtonAdd(List<Button> btnList, Button btn)
        {

            // Final filters, in this order: nulls and duplicates; btn_download unless a
            // sub-package is still splitting or downloading; login reward and sign in TW_CHECK
            // mode; banshuClosed buttons under IS_BANSHU; anything outside firstRow while
            // IsHideIcon is set; every button while MainTopGongNengView is open. FunOpenMgr then
            // decides the rest.
            if (btnList == null || btn == null || btnList.Contains(btn))
            {
                return;
            }
            if (btn == btn_download)
            {
                // This condition is the negation of showBtn in CountDownloadGift, which relayouts
                // whenever the button's visible state disagrees with showBtn.
                if (!AppStart.isSubPackage || ( Singleton<LoginAwardMode>.Instance.SplitStatus && GameDownLoadingManager.instance.GetDownloadFinish()))
                {
                    return;
                }
            }
            if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                if (btn == btnLoginReward || btn == btnSign)
                {
                   return;
                }
            }
            if (GameConfig.IS_BANSHU && banshuClosed.IndexOf(btn) != -1) {//版署关闭
                return;
            }

            if ((IsHideIcon && firstRow.IndexOf(btn) == -1) ||
                Singleton<MainTopGongNengView>.Instance.IsOpened)
            {
                return;
            }
            if (FunOpenMgr.Instance.CheckNeedAddToOpenList(btn.gameObject))
            {
                btnList.Add(btn);
            }

        }

        /// <summary>
        /// 设置顶部按钮的位置
        /// </summary>
        /// <param name="flyBtn"></param>
        private void SetButtonPositionTop(Button flyBtn = null)
        {
            // Runs in two passes. First, opened firstRow buttons go right to left along y 0, each
            // 90 units further left from rightX. Second, every other opened button goes into the
            // grid under horizontal, seven per row starting at y -90, and closed buttons are
            // deactivated. With flyBtn set, that button is hidden at its target and the other
            // targets are queued on GuideView.moveButtons instead of being applied here.
            float div = 90;
            int firstRowCount = 0;
            float x = 0;
            float targetX = 0;
            float targetY = 0;

            foreach (Button firstBtn in firstRow)
            {
                // Menu child buttons, hidden menu originals and clones with no opened child are
                // skipped here and left as CheckButtonVisible set them.
                if (!CheckButtonVisible(firstBtn))
                {
                    continue;
                }

                if (_openedButtonsTop.Contains(firstBtn) || firstBtn.name == "btn_changeJob")
                {
                    Vector3 localPosition = firstBtn.transform.localPosition;
                    BoxCollider collider = firstBtn.gameObject.GetComponent<BoxCollider>();
                    x = -div * firstRowCount + rightX;
                    targetX = x;
                    targetY = 0;
                    firstRowCount++;//计数
                    localPosition.x = targetX;
                    localPosition.y = targetY;
                    localPosition.z = 0;
                    firstBtn.SetActive(true);

                
                    // The position is written only while the button still sits directly under the
                    // first row or horizontal; a button parented anywhere else keeps its place.
                    if (firstBtn.transform.parent == topRowTrans || firstBtn.transform.parent == horizontalTrans)
                    {
                        firstBtn.transform.localPosition = localPosition;
                    }
                }
            }
            
            float tx, ty;
            int tydx = 0;//横排图标计数
            div = 90;//上下距离
            float tydiv = div;
            targetX = 0;
            targetY = 0;
            Transform firstParent;
            if (_allButtonsTop == null)
            {
                return;
            }
            foreach (Button btn in _allButtonsTop)
            {
                if (!CheckButtonVisible(btn))
                {
                    continue;
                }

                if (_openedButtonsTop.Contains(btn))
                {
                    firstParent = btn.transform.parent;
                    Vector3 localPosition = btn.transform.localPosition;
                    BoxCollider collider = btn.gameObject.GetComponent<BoxCollider>();
                    if (firstRow.IndexOf(btn) == -1)
                    {
                        // Filter mode from OnHide in main_icon mode 1: a grid icon stays only
                        // while its "hhhd" child is active, and SetHHHD relayouts whenever a dot
                        // changes.
                        if (IsFilterDeactive)
                        {
                            GameObject hhhd = NGUITools.FindChild(btn.gameObject, "hhhd");
                            if (hhhd == null || !hhhd.activeSelf)
                            {
                                btn.SetActive(false);
                                continue;
                            }
                        }

                        float offset = 0f;
                        // From the second row on, every icon shifts one slot left. Traced: tydx 0
                        // gives (189, -90), tydx 6 gives (-351, -90), tydx 7 gives (99, -180)
                        // after the -90 offset, and tydx 13 gives (-441, -180).
                        if (tydx + 1 > topButtonOneLineMax)
                        {
                            offset = -div;
                        }
                        tx = (tydx % topButtonOneLineMax) * -div + rightX + offset;
                        firstParent = this.horizontal.transform;
                        ty = -(1 + tydx / topButtonOneLineMax) * tydiv;
                        targetX = tx;
                        targetY = ty;
                        tydx++;
                    }

                    if (flyBtn == null)
                    {
                        if (firstRow.IndexOf(btn) == -1)
                        {
                            localPosition.x = targetX;
                            localPosition.y = targetY;
                            localPosition.z = 0;
                            btn.SetActive(true);
                            // Reparents to horizontal before positioning, so the parent check
                            // below passes and grid coordinates are in horizontal's space.
                            btn.transform.parent = firstParent;
                            if (btn.transform.parent == topRowTrans || btn.transform.parent == horizontalTrans)
                            {
                                btn.transform.localPosition = localPosition;
                            }
                        }

                        // An experience button receives the effect once per appearance; the
                        // dictEffect entry stops the prefab from being loaded again on every
                        // relayout.
                        if (experienceActBtnDic.ContainsValue(btn) && !dictEffect.ContainsKey(btn))
                        {
                            dictEffect.Add(btn, true);
                            ShowFirstActEffect(btn, true);
                        }
                    }
                    else
                    {
                        // During a fly-in only the flying button is placed directly, and it stays
                        // hidden. Buttons already at their target are left alone.
                        btn.SetActive(flyBtn != btn);
                        if (localPosition.x != targetX || localPosition.y != targetY)
                        {
                            localPosition.x = targetX;
                            localPosition.y = targetY;
                            localPosition.z = 0;
                            if (flyBtn == btn)
                            {
                                if (horizontalPar.transform != btn.transform.parent)
                                {
                                    // The button is still under another parent, so the grid-local
                                    // target is turned into a world position through
                                    // horizontalPar.
                                    btn.transform.position = horizontalPar.transform.TransformPoint(localPosition);
                                }
                                else
                                {
                                    btn.transform.localPosition = localPosition;
                                }
                            }
                            else
                            {
                                Singleton<GuideView>.Instance.moveButtons.Add(btn.gameObject, localPosition);
                            }
                        }
                    }
                }
                else
                {
                    btn.SetActive(false);
                }
            }
        }

        public void ShouChongOnClick(GameObject go)
        {
            // Null comes from code calls rather than clicks; it falls back to btnShouChong so the
            // effect lookup still works.
            if (go == null)
            {
                go = btnShouChong.gameObject;
            }
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }

            ViewManager.CloseAllView(false);
            // Set before the gift view opens, so MallMode knows the entry came from the first-pay
            // button.
            Singleton<MallMode>.Instance.ClickFirstPay = true;
            Singleton<FristPayGiftView>.Instance.OpenView();
        }

        public void LeiChongOnClick(GameObject go)
        {
            if (go == null)
            {
                go = btnLeiChong.gameObject;
            }
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }

            ViewManager.CloseAllView(false);
            Singleton<LeiChongView>.Instance.OpenView();
        }

        private void KaiFuHuoDongOnClick(GameObject go)
        {
            mask.SetActive(false);
            ViewManager.CloseAllView(false);
        }

        public void OnPushSale(GameObject go)
        {
            // Clears the push-goods dot from the next per-second refresh on; nothing sets it back
            // to true.
            isClickPushGoods = false;
            Singleton<MallShopView>.Instance.OpenPushGoods();
        }

        private void QQInviteOnClick(GameObject go)
        {
            Singleton<QQInviteFriendView>.Instance.bShowProgress = true;
            Singleton<ActivityMode>.Instance.ApplyQQInviteInfo();
            Singleton<WaitingView>.Instance.OpenView(true);
        }

        public void QQInviteOnPress(GameObject go, bool state = false)
        {
            // Acts only on the press-down event (state true), so release does not send a second
            // request.
            if (state) QQInviteOnClick(go);
        }

        private void SignOnClick(GameObject go)
        {
            // Passes true as the second argument, unlike the layout checks, which pass false.
            if (OpenLevelLimitManager.CheckOpenState(16, true))
            {
                ViewManager.CloseAllView(false);
                Singleton<LoginAwardView>.Instance.OpenView();
            }
        }

        private void ZaiXianBtnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            if (Singleton<LoginAwardMode>.Instance.ShowTips)
            {
                Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.Award);
            }
            else
            {
                Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.ONLINE);
            }
        }

        float _chongZiTestTime;

        private void ChongzhiOnPress(GameObject go, bool state)
        {
            if (state)
            {
                _chongZiTestTime = Time.time;
            }
        }

        private void ArenaOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<ArenaView>.Instance.OpenArenaMainView();
        }

        private void LoginRewardOnClick(GameObject go)
        {
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }

            ViewManager.CloseAllView(false);
            Singleton<ActivityView>.Instance.OpenView();
        }

        private void AuctionOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
             
            Singleton<AuctionView>.Instance.OpenView();
            Singleton<AuctionMode>.Instance.FristClick();
        }

        private void SevenDayOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<LoginSevenDayView>.Instance.OpenView();
            Singleton<ActivityMode>.Instance.ApplyDayInfo();
        }

        private void CangbaogeOnClick(GameObject go)
        {
            GameObject effect = NGUITools.FindChild(go, "effect");
            if (effect != null)
            {
                ShowFirstActEffect(go.GetComponent<Button>(), false);
            }

            ViewManager.CloseAllView(false);
        }

        private void StoreOnClick(GameObject go)
        {
            ViewManager.CloseAllView(false);
            Singleton<StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_GERNAL);
        }

        private void FuliduoOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState(23, true))
            {
                ViewManager.CloseAllView(false);
                Singleton<MainActivityListView>.Instance.openBenefitView();
            }
        }

        public void ActivityOnClick(GameObject go)
        {
            if (OpenLevelLimitManager.CheckOpenState(25, true))
            {
                ViewManager.CloseAllView(false);
                Singleton<MainActivityListView>.Instance.openActivityView();
            }
        }

        /// <summary>
        /// 重置首充名称
        /// </summary>
        private void resetFirstPayName()
        {
            // Runs only when nextipGiftVo exists. The label is the localized first-pay word unless
            // isGetFirstPay equals 3, which gives the other fixed label. The red dot is cleared,
            // and Update sets it again from MallMode.ShowTips.
            if (Singleton<MallMode>.Instance.nextipGiftVo != null)
            {
                btnShouChong.label.text = Singleton<MallMode>.Instance.isGetFirstPay != 3 ? LanguageManager.GetWord("MainTopRightView_400") : "充值";
                SetHHHD(hhd_Shouchong, false);
            }
        }

        private void ShowSpriteDeedTime()
        {
            // A positive day count shows the number with the 天 suffix in NGUI green colour markup.
            // Otherwise the remaining seconds, activityEndTime minus server milliseconds / 1000,
            // are shown as hours and minutes; 7,200 s left formats as two hours.
            int remainDay = Singleton<SpriteDeedDModel>.Instance.GetActivityRemainDay();
            if (remainDay > 0)
            {
                lab_spriteDeedTime.text = string.Format("[00ff00]{0}天", remainDay);
            }
            else
            {
                long remainSec = Singleton<SpriteDeedDModel>.Instance.activityEndTime - ServerTime.GetMilliSecond() / 1000;
                lab_spriteDeedTime.text = string.Format("[00ff00]{0}",
                    TimeUtil.GetTimeHhmm((int)remainSec));
            }
        }

        private void ShowFirstPayDesc()
        {
            // A positive countdown shows as minutes and seconds with the child decoration; zero or
            // less blanks both.
            int cd = Singleton<MallMode>.Instance.GetFristPayTipsCD();
            if (cd > 0)
            {
                lab_firstPayCD.text = TimeUtil.GetTimeMmss(cd);
                go_firstPayCDChild.SetActive_EX(true);
            }
            else
            {
                lab_firstPayCD.text = string.Empty;
                go_firstPayCDChild.SetActive_EX(false);
            }
        }

        public override void Update()
        {
            // Push-goods icon: it is shown while an id is set and its countdown is still ahead of
            // Time.time. The label shows the remaining seconds rounded by Convert.ToInt32; 3725.4
            // s becomes 3725, shown as 01:02:05.
            if (Singleton<MallMode>.Instance.PushGoodsID != 0 &&
                Singleton<MallMode>.Instance.PushGoodsCountdown > Time.time)
            {
                // Uses isActiveAndEnabled so the button is only added while hidden and only
                // removed while shown, not on every frame.
                if (!btnPushGoods.isActiveAndEnabled)
                {
                    modifyButtonList(true, btnPushGoods, false);
                }
                _labPushGoodsZaixian.text = TimeUtil.GetTimeHhmmss(Convert.ToInt32(Singleton<MallMode>.Instance.PushGoodsCountdown - Time.time));
            }
            else
            {
                if (btnPushGoods.isActiveAndEnabled)
                {
                    modifyButtonList(true, btnPushGoods, true);
                }
            }

            // Runs every frame. CountDownOnline refreshes only when the whole second changes, and
            // CountDownloadGift limits itself to 0.2 s.
            CountDownOnline(RealTime.deltaTime);
            CountDownloadGift();
            if (needCheckFunOpen)
            {
                UpdateButtonByOpenState();
            }

            // Once-per-second block for red dots, time labels and time-gated icons.
            if (Time.time > nextShowTipsTime)
            {
                ShowSpriteDeedTime();
                ShowFirstPayDesc();

                // The next tick is one second from now, not from the last tick, so slow frames do
                // not queue catch-up runs.
                nextShowTipsTime = Time.time + 1f;
                SetHHHD(hhd_Leichong, Singleton<CActivityMode>.Instance.LeiChongTip);
                SetHHHD(hhd_Shouchong, Singleton<MallMode>.Instance.ShowTips);
                // Counts down the auction focus-tip counter by one per tick; see
                // hideShowHuangGuEquiptTips.
                hideShowHuangGuEquiptTips();

                // btnLeiChong is listed only while dailyPayId is non-zero and function 436 is
                // open.
                modifyButtonList(true, btnLeiChong, Singleton<CActivityMode>.Instance.dailyPayId == 0 || !OpenLevelLimitManager.CheckOpenState(436, false));
                // btnShouChong is listed only while the first-pay reward has not been collected
                // and function 43 is open.
                modifyButtonList(true, btnShouChong, !(Singleton<MallMode>.Instance.firstPayStatus != MallMode.FirstPayStatus.HASGET
                    && OpenLevelLimitManager.CheckOpenState(43, false)));

                modifyButtonList(true, btn_bingo, true);

                modifyButtonList(true, btn_KingWar, !(OpenLevelLimitManager.CheckOpenState(480, false) && GameConfig.isFuncOpen(480)));
                modifyButtonList(true, btn_newYearAct, !(OpenLevelLimitManager.CheckOpenState(478, false) && !Singleton<NewYearActivityMode>.Instance.IsOutTime()));
                SetHHHD(hhhd_newYear, Singleton<NewYearActivityMode>.Instance.ShowTips);
                modifyButtonList(true, btn_spriteDeed, !(Singleton<SpriteDeedDModel>.Instance.IsActivityOutTime && OpenLevelLimitManager.CheckOpenState(463, false)));

                SetHHHD(hhhd_loginReward, Singleton<ActivityMode>.Instance.CanGetLoginReward());
               
                SetHHHD(hhhd_PushGoods, isClickPushGoods);
                SetHHHD(hhhd_auction, Singleton<AuctionMode>.Instance.ShowTips);
                SetHHHD(hhhd_lilian, Singleton<ExperienceMode>.Instance.IsShowTips);
                Singleton<ExperienceMode>.Instance.UpdateCheckLimitActOpeningEnd();
                SetHHHD(hhhd_shangcheng, Singleton<MallMode>.Instance.CreditRedPoint || Singleton<MallMode>.Instance.VipRedPoint || Singleton<MallMode>.Instance.ShowGetAwardTips);
                SetHHHD(hhhd_btn_dungeonBoss, Singleton<WorldLeaderMode>.Instance.HasRemainTimes || Singleton<VoidLordMode>.Instance.HasTimes || Singleton<BloodBossModel>.Instance.ShowTips
                    || Singleton<GuildBossMode>.Instance.ShowTips || Singleton<VIPBossMode>.Instance.ShowTips || Singleton<DarkBossModel>.Instance.ShowTips);
                SetHHHD(hhhd_btn_giftrecharge, Singleton<GitCornucopiaMode>.Instance.ShowGitRechargeHHHd);
                SetHHHD(hhhd_btn_LordTreasure, false);
                // The hundred-fold dot needs the reward to be uncollected and the per-player
                // PlayerPrefs flag from HundredOnClock to still be 0.
                SetHHHD(hhhd_hundred, !Singleton<ActivityMode>.Instance.isGetHundred && PlayerPrefs.GetInt(MeVo.instance.Id + "ShowHundredTips", 0) == 0);
                SetHHHD(hhhd_btnShow, Singleton<CActivityMode>.Instance.LeiChongTip || Singleton<MallMode>.Instance.ShowTips
                    || Singleton<CarnivalModel>.Instance.ShowTips||Singleton<BingoModel>.Instance.HHHDFlag);

                SetHHHD(hhhd_bingo, Singleton<BingoModel>.Instance.HHHDFlag);
                SetHHHD(hhhd_GratiaGiftShop, Singleton<GratiaGiftShopMode>.Instance.ShowTips);
                SetHHHD(hhhd_KingWar, Singleton<KingWarMode>.Instance.ShowTips);
                SetHHHD(hhhd_TaierPass, Singleton<TaierPassMode>.Instance.CanGetPassportLevelReward || Singleton<TaierPassMode>.Instance.CanGetPassportTaskReward);
                SetHHHD(hhhd_btn_compete, Singleton<ActivityMode>.Instance.ShowRankActiviyTip || Singleton<NewServerActivityMode>.Instance.ShowTip(485));
                SetHHHD(hhhd_xmyj, Singleton<BloodRuinMode>.Instance.ShowTips);
                SetHHHD(hhhd_newServerGift, Singleton<NewServerActivityMode>.Instance.ShowTips);
                SetHHHD(hhhd_spriteDeed, !Singleton<SpriteDeedDModel>.Instance.HasDeedSprite());

                // btn_compete leaves the list only when the rank activity is closed and function
                // 485 has timed out or is closed. It shares this rule with updateActBtnState.
                modifyButtonList(true, btn_compete,
                    !Singleton<ActivityMode>.Instance.CheckRankOpenState() && (
                        Singleton<NewServerActivityMode>.Instance.IsOutTime(485) ||
                            !OpenLevelLimitManager.CheckOpenState(485, false)), false); //登顶竞技与开服庆典同开服时间，所以合并在一起做判断

                if (hhhd_huodong != null)
                {
                    SetHHHD(hhhd_huodong, Singleton<NewServerActivityMode>.Instance.ShowTips && OpenLevelLimitManager.CheckOpenState(483, false)
                        || Singleton<ActivityMode>.Instance.ShowRankActiviyTip && OpenLevelLimitManager.CheckOpenState(482, false)
                        || Singleton<NewServerActivityMode>.Instance.ShowTip(485) && OpenLevelLimitManager.CheckOpenState(485, false)); //6.10 把新服庆典调整到这里来
                }

                modifyButtonList(true, btn_newServerGift, !(Singleton<NewServerActivityMode>.Instance.ShowGiftTip && OpenLevelLimitManager.CheckOpenState(501, false)), false);
                modifyButtonList(true, btn_TeilTreasure, !OpenLevelLimitManager.CheckOpenState(553, false), false);
                modifyButtonList(true, btn_HangUp, !OpenLevelLimitManager.CheckOpenState(561, false), false);

                // Shows the hang-up tip once per HangUpMode flag, and only while its button is on
                // screen. A timer hides it after 30 s if the object still exists.
                if(!Singleton<HangUpMode>.Instance.ShowHangUpTips  && btn_HangUp.isActiveAndEnabled )
                {
                    Tips_HangUp.SetActive(true);

                    vp_Timer.In(30f, () =>
                    {
                        if (Tips_HangUp)
                        {
                            Tips_HangUp.SetActive(false);
                        }
                    });

                    Singleton<HangUpMode>.Instance.ShowHangUpTips = true;
                }

                SetHHHD(hhhd_TeilTreasure, Singleton<TeilTreasureModel>.Instance.ShowTips);
                ShowFirstPayEffect();

                ShowWeddingTime();
                ShowGuildslayTime();
                ShowGoodsLimitsShopTime();
                ShowLordTreasureTime();

                // Sign and login-reward dots follow their models only from level 10; below that
                // they keep what HandleAfterOpenView set.
                if (MeVo.instance.Level >= 10)
                {
                    SetHHHD(hhhd_Sign, Singleton<LoginAwardMode>.Instance.ShowTips);
                    SetHHHD(hhd_LoginReward, Singleton<ActivityMode>.Instance.LevelTips || _showOnlineHit
                    || Singleton<ActivityMode>.Instance.ZhanliTips || Singleton<ActivityMode>.Instance.ReturnTips || Singleton<LoginAwardMode>.Instance.ShowTips
                    || Singleton<ActivityMode>.Instance.CheckLoginTips() || Singleton<ActivityMode>.Instance.Status.Count < Singleton<ActivityMode>.Instance.Day
                    || Singleton<CActivityMode>.Instance.ShowTips || Singleton<MoneyTreeMode>.Instance.ShowTips);

                }
            }

            // On map 20003 during main task 100034 the exit button is always hidden. Elsewhere it
            // is hidden only when the map's hide_btn_close equals 1. Its position comes from the
            // exit placement methods.
            if (MapParser.Instance.MapId == 20003 && Singleton<TaskModel>.Instance.GetMainTaskId() == 100034)
            {
                btnExit.SetActive(false);
            }
            else
            {
                btnExit.SetActive(MapParser.Instance.MapVo.hide_btn_close != 1);
            }

            // Cleared before the call, so the relayout runs at most once per frame, after every
            // change above.
            if (needUpdateButtonStatus)
            {
                needUpdateButtonStatus = false;
                UpdateButtonOpenStatus(true);
            }
        }

        /// <summary>
        /// Changes the sprite only when its state differs and then queues a relayout, because
        /// filter mode decides icon visibility from these dots. The sprite must have been found in
        /// Init.
        /// </summary>
        void SetHHHD(UISprite hhhd, bool visible)
        {
            SetHHHD(hhhd.gameObject, visible);
        }

        void SetHHHD(GameObject hhhd, bool visible)
        {
            if (hhhd.gameObject.activeSelf != visible)
            {
                hhhd.gameObject.SetActive(visible);
                needUpdateButtonStatus = true;
            }
        }

        /// <summary>
        /// 神树刷新时间
        /// </summary>
        private void ShowLordTreasureTime()
        {
            // While the treasure is open, shows the remaining seconds as hh:mm:ss. Above 356400
            // the label is blank, and once expired it reads 0. When closed, it removes the button
            // if still shown.
            if (Singleton<LordTreasureMode>.Instance.IsOpen)
            {
                int remain = Singleton<LordTreasureMode>.Instance.timeExpire - SystemData.ServerTime.Instance.Timestamp;
                if (remain > 356400)
                {
                    LordTreasureGodTreeTime.text = string.Empty;
                    return;
                }

                if (remain <= 0)
                {
                    remain = 0;
                }
                LordTreasureGodTreeTime.text = TimeUtil.GetTimeHhmmss(remain);
            }
            else
            {
                if (btn_LordTreasure.gameObject.activeSelf)
                {
                    modifyButtonList(true, btn_LordTreasure, true);
                }
            }
        }

        private void ShowGoodsLimitsShopTime()
        {
            if (Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.IsOpen)
            {
                // The deadline is compared with Time.realtimeSinceStartup: a deadline of 5000 at
                // 4400 leaves 600, shown as 00:10:00.
                int remain = (int)(Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.Time - Time.realtimeSinceStartup);

                if (remain <= 0)
                {
                    remain = 0;
                }
                lab_GoodsLimitsShop.text = TimeUtil.GetTimeHhmmss(remain);
            }

            // 弹出福利购买界面
            if (Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.canShow)
            {
                // Opens the limit shop automatically once. It needs a non-paying player, no log
                // view open, map 10000, a half-safe spot and a non-zero tile under the player;
                // canShow is then cleared.
                if (!Singleton<MallMode>.Instance.IsPay && !Singleton<ExperienceMode>.Instance.isOpenLogview && MeVo.instance.mapId == 10000)
                {
                    if (MapParser.Instance.isHalf_Safe(AppMap.Instance.me.gameObject.transform.position.x, AppMap.Instance.me.gameObject.transform.position.z))
                    {
                        // World position to tile index is ×5 then truncated. x 12.34 and z 8.1
                        // give column 61 and row 40, so tiles[40, 61] is read, with z as the row.
                        int posX = (int)(AppMap.Instance.me.gameObject.transform.position.x * 5);
                        int posZ = (int)(AppMap.Instance.me.gameObject.transform.position.z * 5);
                        if (MapParser.Instance.mapDataVo.tiles[posZ, posX] != 0)
                        {
                            Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopView>.Instance.OpenView();
                            Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.canShow = false;
                        }
                    }
                }
            }

        }

        private void ShowGuildslayTime()
        {
           
        }

        private void ShowWeddingTime()
        {
            
        }

        /// <summary>
        /// Keeps the first-pay effect in step with MallMode.ShowEffect: it destroys the effect when
        /// off and loads the prefab when on and missing. bLoadingEffect blocks a second load while
        /// one is pending, since Update calls this every second. The callback first destroys an
        /// effect that appeared meanwhile.
        /// </summary>
        public void ShowFirstPayEffect()
        {
            if (bLoadingEffect)
            {
                return;
            }

            GameObject effect = NGUITools.FindChild(btnShouChong.gameObject, "effect");
            if (!Singleton<MallMode>.Instance.ShowEffect)//条件为false，代表不显示光效
            {
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                    effect = null;
                }
                return;
            }
            if (effect != null)
            {
                return;
            }
            string url = UrlUtils.GetUIEffectUrl("30060");
            bLoadingEffect = true;
            AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
            {
                bLoadingEffect = false;

                if (prefab != null)
                {
                    effect = NGUITools.FindChild(btnShouChong.gameObject, "effect");
                    if (effect != null)
                    {
                        GameObject.Destroy(effect);
                        effect = null;
                    }
                    GameObject go = UnityEngine.Object.Instantiate(prefab);
                    CommonEffectControler.DoGameObject(go, url);

                    // The effect takes a layer based on this view's layer: NGUI maps to Viewport,
                    // and anything else maps to TopUI.
                    switch (LayerMask.LayerToName(gameObject.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                            break;
                    }

                    // Built inactive and shown only after parenting and placement. Setting
                    // transform.parent keeps the world scale, so the prefab's local scale is
                    // stored first and restored after reparenting.
                    go.SetActive(false);//解决突然显示还要等准备好
                    go.name = "effect";
                    Vector3 localScale = go.transform.localScale;
                    go.transform.parent = btnShouChong.transform;
                    go.transform.localPosition = new Vector3(2, 5, 0);
                    go.transform.localScale = localScale;
                    go.transform.localEulerAngles = Vector3.zero;

                    go.SetActive(true);
                }

            });

        }
        /// <summary>
        /// 在新场景切换后调用
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Runs after every open. It resets the dots to their start values (first-pay on, most
            // others off), rewires the exit button, hides the whole view on type 7, marry, guild
            // and party maps, reapplies activity icons and first-login popups, and finally applies
            // the map's main_icon mode.
            SetActive(true);//激活主界面右侧图标
            lab_firstPayCD.text = string.Empty;
            SetHHHD(hhhd_Sign, false);
            SetHHHD(hhd_download, false);
            SetHHHD(hhd_LoginReward, false);
            SetHHHD(hhd_Shouchong, true);
            
            SetHHHD(hhhd_loginReward, false);
            SetHHHD(hhhd_xmyj, false);
            SetHHHD(hhhd_btnShow, false);
            SetHHHD(hhhd_btn_giftrecharge, false);
            SetHHHD(hhhd_btn_LordTreasure, false);
            SetHHHD(hhhd_hundred, false);
            SetHHHD(hhhd_TaierPass, false);
            SetHHHD(hhhd_bingo, Singleton<BingoModel>.Instance.HHHDFlag);
            SetHHHD(hhhd_GratiaGiftShop, Singleton<GratiaGiftShopMode>.Instance.ShowTips);
            SetHHHD(hhhd_KingWar, Singleton<KingWarMode>.Instance.ShowTips);
            Singleton<MainActiveThingView>.Instance.CloseView();
            btnExit.onClick = StopGame;

            UpdateOnlineInfo(-1);

            if (MapParser.Instance.MapVo.type == 7 || MapParser.Instance.IsMarryMap ||
                MapParser.Instance.IsGuildMap || MapParser.Instance.IsPartyMap)
            {
                gameObject.SetActive(false);
            }

            // The exit button is allowed everywhere except mirror copies.
            showExit = !MapParser.Instance.IsMirrorCopy;//镜像副本不显示离开副本按钮

            updateActBtnState();

            // The announcement opens once: the IsFirst flag is cleared right after.
            if (Singleton<MailMode>.Instance.IsOpenFirstGongGao && Singleton<MailMode>.Instance.IsFirst)
            {
                Singleton<MailView>.Instance.OpenView();
                Singleton<MailMode>.Instance.IsFirst = false;
            }

            if (Singleton<ChatSmallView>.Instance.firstLogin)
            {
                Singleton<ExperienceMode>.Instance.OpenFindBackView();
            }
            Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopControl>.Instance.Sen_5_40();
            Singleton<LoginAwardMode>.Instance.OpenActivityOpenHint();
            CanShowFirstPayTips();
            // Run after the icon refresh above so the main_icon mode decides the final placement
            // and filter state.
            SetDefaultMainIconState();

            CheckShowSomethingFrist();
            showHuangGuEquiptTips();

        }

        /// <summary>
        /// Loads the per-job texture named hgsb_&lt;job&gt;. It then shows the auction package
        /// bubble with that icon and wires its click: type 1 opens guide 401, other types open
        /// guide 456, and the bubble hides. The callback checks that btnAuction still exists.
        /// </summary>
        public void ShowHuangGuEquiptTips(byte type, int job)
        {
            AssetManager.Instance.LoadAsset<Texture>("UI/Main/texture/hgsb_" + job + ".assetbundle", (Texture res) =>
            {

                if (btnAuction)
                {
                    btnAuction.FindInChild<Button>("go_package").onClick = (o) =>
                    {
                        if (type == 1)
                        {
                            UIGuideConst.openByUIGuideID2(401);
                        }
                        else
                        {
                            UIGuideConst.openByUIGuideID2(456);
                        }
                        btnAuctionTips.SetActive_EX(false);
                    };

                    btnAuctionTips.SetActive_EX(true);
                    btnAuction.FindInChild<UITexture>("go_package/sp_icon").mainTexture = res;

                }

            });
        }
        /// <summary>
        /// Called once per second tick. Traced with a counter of 3: the ticks take it to 2, 1, then
        /// 0. The next tick hides the bubble and moves the counter to -1, after which nothing
        /// changes.
        /// </summary>
        void hideShowHuangGuEquiptTips()
        {
            if (Singleton<AuctionMode>.Instance.AuctionHouseFocusTipsTime == 0)
            {
                btnAuctionTips.SetActive_EX(false);
            }
            if (Singleton<AuctionMode>.Instance.AuctionHouseFocusTipsTime >= 0)
            {
                Singleton<AuctionMode>.Instance.AuctionHouseFocusTipsTime--;
            }
        }
        void showHuangGuEquiptTips()
        {
            // Visible only while the counter is positive, so it agrees with the countdown above.
            btnAuctionTips.SetActive_EX(Singleton<AuctionMode>.Instance.AuctionHouseFocusTipsTime > 0);
        }

        private void CheckShowSomethingFrist()
        {
            if (Singleton<GratiaGiftShopMode>.Instance.CanShowBuyGiftTips())
            {
                btn_GratiaGiftShop.FindChild("go_package").SetActive_EX(true);
                // The icon sprite is kflb_ followed by the buyable index plus one, so index 0
                // shows kflb_1.
                btn_GratiaGiftShop.FindInChild<UISprite>("go_package/sp_icon").SetItemIcon("kflb_" + (Singleton<GratiaGiftShopMode>.Instance.GetCanBuyGiftIndex() + 1));
            }
        }

        private void OnSomeBtnClick(Button btn)
        {
            // Only the gratia shop button has extra handling. Its package bubble closes on the
            // first click while the shop is open, just like the bubble's own click.
            if (btn == btn_GratiaGiftShop)//王者特权八日连续充值礼包
            {
                if (Singleton<GratiaGiftShopMode>.Instance.IsOpen
                    && btn_GratiaGiftShop.FindChild("go_package").activeSelf)
                {
                    Singleton<GratiaGiftShopMode>.Instance.fristClick = true;
                    btn_GratiaGiftShop.FindChild("go_package").SetActive_EX(false);
                }
            }
        }

        private void OnDungeoBossInfoUpate(object sender, int code)
        {
            // Shared by three models, so it filters by sender and code. The dot recomputes only on
            // VoidLord's start code, ZorkDoorBoss code 1, or WorldLeader codes 1 and 4.
            if ((sender == Singleton<VoidLordMode>.Instance && code == Singleton<VoidLordMode>.Instance.UPDATE_START) ||
                (sender == Singleton<ZorkDoorBossMode>.Instance && code == 1) ||
                (sender == Singleton<WorldLeaderMode>.Instance && (code == 1 || code == 4)))
            {
                SetHHHD(hhhd_btn_dungeonBoss, Singleton<WorldLeaderMode>.Instance.HasRemainTimes || Singleton<VoidLordMode>.Instance.HasTimes || Singleton<ZorkDoorBossMode>.Instance.ShowTips
                    || Singleton<BloodBossModel>.Instance.ShowTips || Singleton<GuildBossMode>.Instance.ShowTips || Singleton<DarkBossModel>.Instance.ShowTips);
            }
        }

        private void updateActBtnState()
        {
            // Re-evaluates the activity icons on each open. An icon leaves the list when its model
            // reports closed and is added back otherwise.
            modifyButtonList(true, btn_act_10, !Singleton<TeamCopyMode>.Instance.ShowTips, false);
            modifyButtonList(true, btnLilian, !Singleton<ExperienceMode>.Instance.IsOpen);
            modifyButtonList(true, btnShangCheng, !OpenLevelLimitManager.CheckOpenState(46, false));
            modifyButtonList(true, btn_act_158, !Singleton<StarMazeMode>.Instance.ShowTips, false);
            modifyButtonList(true, btn_mTask, !Singleton<GuildMode>.Instance.IsMTaskMatch, false);
            modifyButtonList(true, btn_ctd, !Singleton<CrossTeamDuelMode>.Instance.IsStart, false);//跨服组队决斗
            modifyButtonList(true, btn_party, !Singleton<PartyMode>.Instance.IsStart, false);// 宴会活动
            modifyButtonList(true, btn_hundred, Singleton<ActivityMode>.Instance.isGetHundred, false);
            modifyButtonList(true, btn_GoodsLimitsShop, !Singleton<GoodsLimitsShopMode>.Instance.IsOpen, false);
            modifyButtonList(true, btn_GratiaGiftShop, !Singleton<GratiaGiftShopMode>.Instance.IsOpen, false);
            modifyButtonList(true, btn_LordTreasure, !Singleton<LordTreasureMode>.Instance.IsOpen, false);
            resetGodnessTime();
            // The invite icon is hidden when the feature is off or when today's local flag from
            // SetQQInviteLocalValue is 1.
            bool qqInviteOn = GameConfig.QQInviteFriend;
            int qqInviteLocalValue = GetQQInviteLocalValue();//获得本地当天是否还提示
            modifyButtonList(true, btnQQInvite, !qqInviteOn || qqInviteLocalValue == 1, false);
            modifyButtonList(true, btn_compete, !Singleton<ActivityMode>.Instance.CheckRankOpenState() && (
                        Singleton<NewServerActivityMode>.Instance.IsOutTime(485) ||
                            !OpenLevelLimitManager.CheckOpenState(485, false)), false); //登顶竞技与开服庆典同开服时间，所以合并在一起做判断
            // The only call here that keeps the default rePosition; modifyButtonList does not read
            // that argument.
            modifyButtonList(true, btn_TaierPass, !(OpenLevelLimitManager.CheckOpenState(479, false) && Singleton<TaierPassMode>.Instance.IsActivityOpen), true);//通行证
        }

        private int GetQQInviteLocalValue()
        {
            // The key is accountName followed by server date digits, packed as year × 10000 +
            // month × 100 + day. A new key each day means yesterday's flag no longer applies. An
            // unset key returns 0.
            DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int value = now.Year * 10000 + now.Month * 100 + now.Day;
            int outAct = LocalVarManager.GetInt(MeVo.instance.accountName + value.ToString(), 0, true);

            return outAct;
        }

        public void SetQQInviteLocalValue()
        {
            DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            int value = now.Year * 10000 + now.Month * 100 + now.Day;
            // Stores 1 under today's key and removes the icon at once; updateActBtnState keeps it
            // removed for the rest of that day.
            LocalVarManager.SetInt(MeVo.instance.accountName + value.ToString(), 1, true);

            modifyButtonList(true, btnQQInvite, true);
        }

        private void setExperienceActBtn(Button btn, int typeValue)
        {
            // Kept by its activity id, so the activity's start and end (UpdateExperienceActBtn)
            // show and hide it.
            experienceActBtnDic[typeValue] = btn;
            // The click removes the first-appearance effect, asks ExperienceMode to open the item
            // for this activity id, then runs OnSomeBtnClick for per-button extras.
            btn.onClick = go =>
                {
                    // 点击了关闭光效
                    GameObject effect = NGUITools.FindChild(go, "effect");
                    if (effect != null)
                    { 
                        ShowFirstActEffect(go.GetComponent<Button>(), false);
                    }
                    Singleton<ExperienceMode>.Instance.OpenExperieItem(typeValue);
                    OnSomeBtnClick(btn);
                };
            // Starts hidden until a relayout shows it as opened.
            btn.SetActive(false);
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<FuncRecommendTip2View>.Instance.CloseView();
            // A guide callback still pending at close runs once and is cleared, so it cannot fire
            // after the view is gone.
            if (guideDelegate != null)
            {
                guideDelegate();
                guideDelegate = null;
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Every += here has a matching -= in CancelUpdateHandler. ActivityMode carries three
            // handlers and GratiaGiftShopMode two, and OnDungeoBossInfoUpate serves three models
            // by checking the sender. A new subscription must be added to both methods.
            Singleton<GratiaGiftShopMode>.Instance.dataUpdated += UpdateGratiaGiftShop;
            Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.dataUpdated += UpdateGoodsLimitsShop;
            Singleton<GuideModel>.Instance.dataUpdated += GuideDataUpdate;
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateOnlineInfoHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam += UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleDataHandler;
            Singleton<ActivityMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdated += TaskDataUpdated;
            Singleton<GratiaGiftShopMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GitCornucopiaMode>.Instance.dataUpdated += GitCornucopiaDataUpdated;
            Singleton<ActivityMode>.Instance.dataUpdated += UpdateSevenDay;

            Singleton<WorldLeaderMode>.Instance.dataUpdated += OnDungeoBossInfoUpate;
            Singleton<VoidLordMode>.Instance.dataUpdated += OnDungeoBossInfoUpate;
            Singleton<ZorkDoorBossMode>.Instance.dataUpdated += OnDungeoBossInfoUpate;
            Singleton<BingoModel>.Instance.dataUpdated += BingoInfoUpdate;
            Singleton<TaierPassMode>.Instance.dataUpdated += TaierPassInfoUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GratiaGiftShopMode>.Instance.dataUpdated -= UpdateGratiaGiftShop;
            Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.dataUpdated -= UpdateGoodsLimitsShop;
            Singleton<GuideModel>.Instance.dataUpdated -= GuideDataUpdate;
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateOnlineInfoHandler;
            Singleton<ExperienceMode>.Instance.dataUpdatedWithParam -= UpdateExperienceActBtn;
            Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleDataHandler;
            Singleton<ActivityMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GratiaGiftShopMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TaskModel>.Instance.dataUpdated -= TaskDataUpdated;
            Singleton<GitCornucopiaMode>.Instance.dataUpdated -= GitCornucopiaDataUpdated;
            Singleton<ActivityMode>.Instance.dataUpdated -= UpdateSevenDay;

            Singleton<WorldLeaderMode>.Instance.dataUpdated -= OnDungeoBossInfoUpate;
            Singleton<VoidLordMode>.Instance.dataUpdated -= OnDungeoBossInfoUpate;
            Singleton<ZorkDoorBossMode>.Instance.dataUpdated -= OnDungeoBossInfoUpate;
            Singleton<BingoModel>.Instance.dataUpdated -= BingoInfoUpdate;
            Singleton<TaierPassMode>.Instance.dataUpdated -= TaierPassInfoUpdate;
        }

        void TaierPassInfoUpdate(object sender, int code)
        {
            // Only code 1 re-evaluates the pass icon, using the same gate as updateActBtnState and
            // level-up.
            if (code == 1)
            {
                modifyButtonList(true, btn_TaierPass, !(OpenLevelLimitManager.CheckOpenState(479, false) && Singleton<TaierPassMode>.Instance.IsActivityOpen), true);
            }
        }

        void BingoInfoUpdate(object sender, int code)
        {
            // Only code 1 refreshes the bingo dot between per-second ticks.
            if (code == 1)
            {
                SetHHHD(hhhd_bingo, Singleton<BingoModel>.Instance.HHHDFlag);
            }
        }

        private void UpdateDevil(object sender, int code)
        {
        }

        private void UpdateSevenDay(object sender, int code)
        {
        }

        public void GitCornucopiaDataUpdated(object sender, int code)
        {
            // Codes 1 and 4 both re-run the same recharge gate.
            if (code == 1)
            {
                UpdateGitTips();
            }
            else if (code == 4)
            {
                UpdateGitTips();
            }
        }

        public void UpdateGitTips()
        {
            // Uses the same gate as InitButtonOpen, which decides whether btn_giftrecharge starts
            // in the list.
            if (Singleton<GitCornucopiaMode>.Instance.IsRechargeOpen && OpenLevelLimitManager.CheckOpenState(312, false))
            {

               modifyButtonList(true, btn_giftrecharge, false);

            }
            else
            {
                modifyButtonList(true, btn_giftrecharge, true);
            }
        }

        void TaskDataUpdated(object sender, int code)
        {
        }

        public override void DataUpdated(object sender, int code)
        {
            // Shared by two models. ActivityMode code 18 refreshes the login gift.
            // GratiaGiftShopMode's update code tries to open its view, while UpdateGratiaGiftShop
            // handles the same code for the icon.
            if (sender == Singleton<ActivityMode>.Instance)
            {
                if (code == 18)
                {
                    updateLoginGift();
                }
            }
            else if (sender == Singleton<GratiaGiftShopMode>.Instance)
            {
                if (code == Singleton<GratiaGiftShopMode>.Instance.UPDATE_GRATIAGIFTSHOP)
                {
                    Singleton<GratiaGiftShopMode>.Instance.TryOpenGratiaGiftShopView();
                }
            }
        }

        private void UpdateDateSiege(object sender, int code)
        {
        } 

        private void resetGodnessTime()
        {
            // While the event runs, godnessLightEndTime is scheduled through vp_Timer with a
            // one-second delay. Otherwise timers are cancelled by that name.
            if (Singleton<GoddessLightMode>.Instance.IsBegin())
            {
                vp_Timer.In(1f, godnessLightEndTime, 100000000);
            }
            else
            {
                vp_Timer.CancelAll("godnessLightEndTime");
            }
        }

        private void godnessLightEndTime()
        {
            if (labelGodnessLight == null)
            {
                return;
            }
            // Shows the seconds left to the goddess event end as mm:ss, and only when the label
            // exists.
            labelGodnessLight.text = TimeUtil.GetTimeMmss((int)(Singleton<GoddessLightMode>.Instance.endTime - ServerTime.Instance.Timestamp));
        }

        private void GuideDataUpdate(object sender, int code)
        {
            // When the current guide target sits directly under horizontal while
            // MainTopGongNengView is open, ShowView(false) is sent to that view. openButtonAdd
            // withholds every icon while it is open.
            if (code == 1)
            {
                Transform target = Singleton<GuideView>.Instance.GetGuideItemTf();
                if (target != null && target.parent == horizontalPar.transform && Singleton<MainTopGongNengView>.Instance.IsOpened)
                {
                    Singleton<MainTopGongNengView>.Instance.ShowView(false);
                }
            }
        }

        private void UpdateRoleDataHandler(object sender, int code)
        {
            // Reacts only to the level-up code. It refreshes level tips, the pass and recharge
            // icons, item-use prompts, the level-card prompt, the first-pay tip, the gratia shop
            // view and its package bubble, in that order.
            if (Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO == code)
            {
                //活动等级
                Singleton<ActivityMode>.Instance.checkLevelTips();
                updateLoginGift();
                modifyButtonList(true, btn_TaierPass, !(OpenLevelLimitManager.CheckOpenState(479, false) && Singleton<TaierPassMode>.Instance.IsActivityOpen), true);//通行证

                UpdateGitTips();

                UpGoodsMindUse();
                HintBuyLevelCard();
                ShowFirstPayTips();
                Singleton<GratiaGiftShopMode>.Instance.TryOpenGratiaGiftShopView();
                CheckShowSomethingFrist();
            }
        }

        private void CanShowFirstPayTips()//如果现在的地图是4.1皇族广场，就会弹首充出来
        {
            // Only on the Is4_1 map, and only once per arming: the flag is cleared first. The tip
            // opens after one second if this view is still open. ShowFirstPayTips arms the flag
            // when a level trigger happens on another map.
            if (MapParser.Instance.Is4_1)
            {
                if (Singleton<MallMode>.Instance.CanShowFirstPayTips)
                {
                    Singleton<MallMode>.Instance.CanShowFirstPayTips = false;

                    if (Singleton<MallMode>.Instance.GetCanFristPayTipsShow())
                    {
                        vp_Timer.In(1f, () =>
                        {
                            if (IsOpened)
                            {
                                Singleton<FuncRecommendTip2View>.Instance.OpenView(btnShouChong.gameObject);
                            }
                        });
                    }
                }
            }
        }

        //弹首充
        private void ShowFirstPayTips()
        {
            // Reads the trigger levels from misc row 1016 as rows of numbers and acts on the first
            // match only. On Is4_1, a first-column match opens the tip after 1 s and other columns
            // open it at once with extra arguments. Elsewhere it arms CanShowFirstPayTips for
            // later. Example: row [30, 35] at level 35 matches j 1 and opens at once.
            SysMiscClient fistPaySystipsType = BaseDataMgr.instance.GetDataById<SysMiscClient>(1016);
            if (fistPaySystipsType != null && fistPaySystipsType.num != null)
            {
                for (int i = 0; i < fistPaySystipsType.num.Length; i++)
                {
                    for (int j = 0; j < fistPaySystipsType.num[i].Length; j++)
                    {
                        if (MeVo.instance.Level == (int)fistPaySystipsType.num[i][j]
                            && Singleton<MallMode>.Instance.GetCanFristPayTipsShow())
                        {
                            if (MapParser.Instance.Is4_1)
                            {

                                if (j == 0)
                                {
                                    vp_Timer.In(1f, () =>
                                    {
                                        Singleton<FuncRecommendTip2View>.Instance.OpenView(btnShouChong.gameObject);
                                    });
                                }
                                else
                                {
                                    Singleton<FuncRecommendTip2View>.Instance.OpenView(btnShouChong.gameObject, 0, false);
                                }
                            }
                            else
                            {
                                Singleton<MallMode>.Instance.CanShowFirstPayTips = true;
                            }
                            return;
                        }
                    }
                }
            }



        }

        private void HintBuyLevelCard()//元宝商城礼包
        {
            // Level 59 opens the level-card prompt unless item 100039 is in the discount list,
            // closing another prompt first. Level 65 closes the prompt if it is the level-card
            // type. Both need this view active in the hierarchy.
            if (MeVo.instance.Level == 59)//等级卡
            {
                if (!Singleton<MainTopRightView>.Instance.gameObject.activeInHierarchy)
                    return;
                if (Singleton<MallMode>.Instance.MallDiscountGoodsMsgList.Contains(100039))
                    return;
                if (Singleton<MainActiveThingView>.Instance.IsOpened)
                    Singleton<MainActiveThingView>.Instance.CloseView();

                Singleton<MainActiveThingView>.Instance.OpenView(MainActiveThingView.Type.LevelCard);
            }
            else if (MeVo.instance.Level == 65)//等级卡达到65级的时候，关闭
            {
                if (!Singleton<MainTopRightView>.Instance.gameObject.activeInHierarchy)
                    return;
                if (Singleton<MainActiveThingView>.Instance.type == MainActiveThingView.Type.LevelCard
                    && Singleton<MainActiveThingView>.Instance.IsOpened)
                    Singleton<MainActiveThingView>.Instance.CloseView();
            }
        }

        private void UpGoodsMindUse()
        {
            // Collects held goods of the four ids for the first threshold the level-up crossed:
            // 60, 100, 130 or 149. Each higher threshold also includes the lower ids, highest
            // first. Only the first matching branch runs, so a jump from level 50 to 150 takes the
            // 60 branch.
            List<PGoods> first = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100039);
            List<PGoods> sencond = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100040);
            List<PGoods> third = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100041);
            List<PGoods> four = Singleton<GoodsMode>.Instance.GetSameGoodsIdListByGoodsId(100042);
            List<PGoods> finlGoodsMindUseList = new List<PGoods>();

            if (Singleton<RoleMode>.Instance.oldLevel < 60 && Singleton<RoleMode>.Instance.newLevel >= 60)
            {

                if (first.Count > 0)
                    finlGoodsMindUseList.AddRange(first);
            }
            else if (Singleton<RoleMode>.Instance.oldLevel < 100 && Singleton<RoleMode>.Instance.newLevel >= 100)
            {

                if (sencond.Count > 0)
                    finlGoodsMindUseList.AddRange(sencond);
                if (first.Count > 0)
                    finlGoodsMindUseList.AddRange(first);
            }
            else if (Singleton<RoleMode>.Instance.oldLevel < 130 && Singleton<RoleMode>.Instance.newLevel >= 130)
            {

                if (third.Count > 0)
                    finlGoodsMindUseList.AddRange(third);
                if (sencond.Count > 0)
                    finlGoodsMindUseList.AddRange(sencond);
                if (first.Count > 0)
                    finlGoodsMindUseList.AddRange(first);
            }
            else if (Singleton<RoleMode>.Instance.oldLevel < 149 && Singleton<RoleMode>.Instance.newLevel >= 149)
            {
                if (four.Count > 0)
                    finlGoodsMindUseList.AddRange(four);
                if (third.Count > 0)
                    finlGoodsMindUseList.AddRange(third);
                if (sencond.Count > 0)
                    finlGoodsMindUseList.AddRange(sencond);
                if (first.Count > 0)
                    finlGoodsMindUseList.AddRange(first);
            }


            // Adds only goods whose id is not already queued on GoodsMindUseView, then opens the
            // list when anything is queued, including earlier entries.
            for (int i = 0; i < finlGoodsMindUseList.Count; i++)
            {
                if (Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance.pgoods.Find(delegate(PGoods o)
                {
                    return o.id == finlGoodsMindUseList[i].id;
                }) == null)
                {
                    Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance.pgoods.Add(finlGoodsMindUseList[i]);

                }
            }

            if (Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance.pgoods.Count > 0)
            {

                Singleton<Assets.Scripts.com.game.module.Tips.GoodsMindUseView>.Instance.OpenListView();

            }
        }

        /// <summary>
        /// 历练次数活动列表中，判断每个活动的红点与是否开启状态并通知到这里来
        /// </summary>
        private void UpdateExperienceActBtn(object sender, int code, object param)
        {
            // Code 9 is ignored. Other codes carry an ExperienceActBtnUpdateEvent whose type
            // selects the button. State true adds the button and false removes it and clears its
            // effect record. A newly shown button also triggers ShowView(false) on an open
            // MainTopGongNengView outside tutorials. The state is then copied into
            // dailyXianshiLimitHhhds when that type is tracked.
            if (code != 9)
            {
                ExperienceActBtnUpdateEvent eventData = param as ExperienceActBtnUpdateEvent;
                Button btn = null;
                if (experienceActBtnDic.ContainsKey(eventData.type))
                {
                    btn = experienceActBtnDic[eventData.type];
                }

                if (btn != null)
                {
                    bool isActitve = btn.gameObject.activeSelf;

                    modifyButtonList(true, btn, !eventData.state);
                    // 红点消失了，设置红点标志为false
                    if (!eventData.state)
                    {
                        dictEffect.Remove(btn);
                    }

                    // 在新手教学期间不刷新
                    if (!isActitve && eventData.state && Singleton<MainTopGongNengView>.Instance.IsOpened && !Singleton<GuideModel>.Instance.IsShowGuide)
                    {
                        Singleton<MainTopGongNengView>.Instance.ShowView(false);
                    }
                }

                if (Singleton<ExperienceMode>.Instance.dailyXianshiLimitHhhds.ContainsKey(eventData.type))
                {
                    Singleton<ExperienceMode>.Instance.dailyXianshiLimitHhhds[eventData.type] = eventData.state;
                }
            }
        }

        private void updateLoginGift()
        {
        }

        private void UpdateRankHandler(object sender, int code)
        {
        }

        private void UpdateGoodsLimitsShop(object sender, int code)
        {
            // Reacts only to the limit-shop update code and re-evaluates the icon from IsOpen.
            if (code == Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.UPDATE_LIMITSHOP)
            {
                modifyButtonList(true, btn_GoodsLimitsShop, !Singleton<Com.Game.Module.GoodsLimitsShop.GoodsLimitsShopMode>.Instance.IsOpen, true);
            }
        }

        private void UpdateGratiaGiftShop(object sender, int code)
        {
            // Reacts only to the gratia shop update code.
            if (code == Singleton<GratiaGiftShopMode>.Instance.UPDATE_GRATIAGIFTSHOP)
            {
                modifyButtonList(true, btn_GratiaGiftShop, !Singleton<GratiaGiftShopMode>.Instance.IsOpen, true);
            }
        }

        private void UpdateOnlineInfoHandler(object sender, int code)
        {
            // Codes 3 and 4 are ignored. Code 23 re-evaluates the hundred-fold icon, and codes 201
            // and 202 add and remove btn_compete.
            if (code == 3 || code == 4)
            {
                return;
            }

            if (code == 23)
            {
                modifyButtonList(true, btn_hundred, Singleton<ActivityMode>.Instance.isGetHundred, true);
            }

            if (code == 201)
            {
                modifyButtonList(true, btn_compete, false, true);
            }
            if (code == 202)
            {
                modifyButtonList(true, btn_compete, true, true);
            }
        }
         

        private void GuildTreasureTime()
        {
        }

        /// <summary>
        /// 更新下载按钮
        /// </summary>
        private void CountDownloadGift()
        {
            // Runs every 0.2 s. If the icon's visible state disagrees with showBtn, both sides are
            // recalculated. While shown, the label reads a localized word once downloading is
            // done, or else the progress with two decimals: 30 of 120 files gives 25.00%.
            if (m_DownBtnUpdateTime < Time.time)
            {
                m_DownBtnUpdateTime = Time.time + 0.2f;
                bool showBtn = AppStart.isSubPackage && (!Singleton<LoginAwardMode>.Instance.SplitStatus || !GameDownLoadingManager.instance.GetDownloadFinish());
                if (btn_download.isActiveAndEnabled != showBtn)
                {
                    UpdateButtonOpenStatus(true);
                    UpdateButtonOpenStatus(false);
                }

                if (showBtn)
                {
                    if (GameDownLoadingManager.instance.GetDownloadFinish())
                    {
                        lab_downlaod.text = LanguageManager.GetWord("MainTopRightView_600");
                    }
                    else
                    {
                        int totalCount = GameDownLoadingManager.instance.totalCount;
                        int curCount = GameDownLoadingManager.instance.DownCount();
                        float rate = curCount * 1f / totalCount;
                        lab_downlaod.text = string.Format("{0:f}%", rate * 100);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes only when OnlineGiftTime is 0 or its whole-second value changes. 59.8 and then
        /// 59.2 stay on second 59 and do not refresh; 58.9 does.
        /// </summary>
        private void CountDownOnline(float value)
        {
            bool allGet = Singleton<ActivityView>.Instance.CheckAllGet();
            if (Singleton<ActivityMode>.Instance.OnlineGiftTime == 0 || lastSecond != (int)Singleton<ActivityMode>.Instance.OnlineGiftTime)
            {
                lastSecond = (int)Singleton<ActivityMode>.Instance.OnlineGiftTime;
                UpdateOnlineInfo(Singleton<ActivityMode>.Instance.OnlineGiftTime);
            }

        }

        /// <summary>
        /// -1 cannot match a whole second of the timer, so the first call always refreshes.
        /// </summary>
        int lastSecond = -1;

        /// <summary>
        /// Copies ShowOnlineGiftTips into _showOnlineHit, which feeds the login-reward dot in
        /// Update from level 10. The time argument is not read.
        /// </summary>
        private void UpdateOnlineInfo(float time)
        {
            if (Singleton<ActivityMode>.Instance.ShowOnlineGiftTips)
            {
                _showOnlineHit = true;
            }
            else
            {
                _showOnlineHit = false;
            }
        }

        public void EndPlay()
        {
        }

        void MoveTo(BaseDisplay display)
        {
            // Returns quietly when the target or its GameObject is gone, before the shield view
            // opens.
            if (display == null)
                return;
            if (display.gameObject == null)
                return;
            Singleton<Com.Game.Module.AutoShieldView.AutoShieldView>.Instance.OpenView();
            AutoRoad.intance.moveTo(display, null);
        }

        /// <summary>
        /// Receives every UI click once registered. A click on anything other than guideObj runs
        /// the pending callback. Both fields are then cleared, so the callback runs at most once.
        /// </summary>
        private void GuideGlobalHandler(GameObject target)
        {
            if (guideObj != target && guideDelegate != null)
            {
                guideDelegate();
            }
            guideDelegate = null;
            guideObj = null;
        }

        /// <summary>
        /// Takes over UICamera's global click slot, which HidePopMenu clears and ShowPopMenu
        /// replaces; opening or hiding a popup menu drops this guide handler.
        /// </summary>
        public void SetGuildeGlobaHandler(UIWidgetContainer.GuideDelegate handler, GameObject go)
        {
            guideDelegate = handler;
            guideObj = go;
            UICamera.SetUIGlobalClickHandler(GuideGlobalHandler, false);
        }
                
        /// <summary>
        /// False destroys the effect. True loads it if missing. There is no pending-load guard
        /// here, so the callback destroys an effect that appeared during the load before attaching
        /// the new one.
        /// </summary>
        public void ShowFirstActEffect(Button btn, bool isShowEffect)
        {
            GameObject effect = NGUITools.FindChild(btn.gameObject, "effect");
            if (!isShowEffect)
            {
                if (effect != null)
                {
                    GameObject.Destroy(effect);
                    effect = null;
                }
                return;
            }
            if (effect != null)
            {
                return;
            }
            string url = UrlUtils.GetUIEffectUrl("30060");

            AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
            {
                if (prefab != null)
                {
                    effect = NGUITools.FindChild(btn.gameObject, "effect");
                    
                    if (effect != null)
                    {
                        GameObject.Destroy(effect);
                        effect = null;
                    }
                    GameObject go = UnityEngine.Object.Instantiate(prefab);
                    CommonEffectControler.DoGameObject(go, url);

                    switch (LayerMask.LayerToName(gameObject.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                            break;
                    }

                    go.SetActive(false);//解决突然显示还要等准备好
                    go.name = "effect";
                    Vector3 localScale = go.transform.localScale;
                    go.transform.parent = btn.transform;
                    go.transform.localPosition = new Vector3(2, 5, 0);
                    go.transform.localScale = localScale;
                    go.transform.localEulerAngles = Vector3.zero;

                    go.SetActive(true);
                }

            });

        }

        /// <summary>
        /// 把新开启的按钮加入顶部图标，并重置其他按钮的位置
        /// </summary>
        public void AddFlyTargetButton(GameObject target)
        {
            // Adds the target's Button to both lists directly, bypassing CalculateOpenedButton's
            // filters. It records each button's local position, relays out, and then animates.
            // Buttons whose new y equals their old y are put back and tweened to the new spot, and
            // buttons that changed row jump there. The flown button stays hidden.
            if (_allButtonsTop == null || _openedButtonsTop == null)
            {
                return;
            }

            // Takes the Button on target or below it; target must carry one, since the lists are
            // edited without a null check.
            Button button = NGUITools.FindInChild<Button>(target);
            if (!_allButtonsTop.Contains(button))
            {
                _allButtonsTop.Add(button);
            }

            if (!_openedButtonsTop.Contains(button))
            {
                _openedButtonsTop.Add(button);
            }

            Dictionary<Button, Vector3> buttonPosition = new Dictionary<Button, Vector3>();

            foreach (Button btn in _allButtonsTop)
            {
                buttonPosition[btn] = btn.transform.localPosition; //原始顺序
            }

            SetButtonPositionTop();

            foreach (Button btn in _allButtonsTop)
            {
                if (btn == button)
                {
                    btn.SetActive(false);
                    continue;
                }

                if (!CheckButtonVisible(btn))
                {
                    continue;
                }

                Vector3 t = btn.transform.localPosition;
                if (t.y == buttonPosition[btn].y && btn.gameObject.activeSelf)
                {
                    btn.transform.localPosition = buttonPosition[btn];
                    // When each tween ends it removes itself. After another 0.5 s, automatic task
                    // finding resumes unless FunOpenMgr still has a callback pending.
                    TweenPosition tween = TweenPosition.Begin(btn.gameObject, 0.5f, t, 0.5f, UITweener.Method.EaseIn);
                    tween.OnEnd.Add(new EventDelegate(() =>
                    {
                        NGUITools.RemoveComponent<TweenPosition>(tween.gameObject);

                        vp_Timer.In(0.5f, () =>
                            {
                                if (!FunOpenMgr.Instance.havCallBack())
                                {
                                    Singleton<TaskModel>.Instance.AutoFindTask(false);
                                }
                            });
                    }));
                }
            }
        }

        /// <summary>
        /// For each menu key, the original is hidden and a clone takes its place: the clone is
        /// inserted in _allButtonsTop at the original's index, or appended if the original was not
        /// listed, and added to firstRow when the original is there. Child buttons are hidden,
        /// raised by 4000 depth so they draw over the icons, and close the popup when clicked.
        /// </summary>
        private void InitMenu()
        {
            menu = new Dictionary<Button, List<Button>>();

            foreach (Button btn in menu.Keys)
            {
                btn.SetActive(false);
                Button clone = NGUITools.AddChild(btn.transform.parent.gameObject, btn.gameObject).GetComponent<Button>();
                if (btn == btn_huodong)
                    hhhd_huodong = clone.FindChild("hhhd");
                cloneDic[btn.gameObject] = clone.gameObject;

                int index = _allButtonsTop.IndexOf(btn);
                clone.onClick = OnClickMenu;
                if (index == -1)
                {
                    _allButtonsTop.Add(clone);
                }
                else
                {
                    _allButtonsTop.Insert(index, clone);
                }

                if (firstRow.IndexOf(btn) != -1)
                {
                    firstRow.Add(clone);
                }

                List<Button> cList = menu[btn];

                foreach (Button btn1 in cList)
                {
                    btn1.SetActive(false); //还原
                    UISprite[] spt = btn1.gameObject.GetComponentsInChildren<UISprite>(true);
                    UILabel[] lab = btn1.gameObject.GetComponentsInChildren<UILabel>(true);
                    foreach (UISprite s in spt)
                    {
                        s.depth += 4000;
                    }
                    foreach (UILabel l in lab)
                    {
                        l.depth += 4000;
                    }
                    btn1.onClick += (o) =>
                    {
                        HidePopMenu();
                    };
                }
            }
        }


        public void HidePopMenu()
        {
            // Also empties UICamera's global click slot, so any guide handler set by
            // SetGuildeGlobaHandler is dropped too. The shown children are deactivated and
            // forgotten.
            UICamera.SetUIGlobalClickHandler(null, false);
            NGUITools.SetActive(menuBg, false);
            clickMenuGo = null;
            isShowMenu = false;
            if (openMenuList != null)
            {
                foreach (Button btn in openMenuList)
                {
                    btn.SetActive(false);
                }
                openMenuList = null;
            }
        }


        private void ShowPopMenu()
        {
            NGUITools.SetActive(menuBg, true);
            isShowMenu = true;
            // During a forced guide no global click handler is set. lastClickTime is recorded so
            // OnClickMenu ignores menu clicks for the next second.
            if (GuideScriptManager.Instance.IsInGuide
                && GuideScriptManager.Instance.Isforce)
            {
                lastClickTime = Time.time;
                return;
            }
            UICamera.SetUIGlobalClickHandler(GlobalHandler, false);
        }

        private void GlobalHandler(GameObject target)
        {
            // Closes the menu unless the click hit the clicked clone or another menu clone. The
            // close is deferred to a zero-delay timer instead of running inside the click
            // dispatch.
            if (target != null && target != clickMenuGo)
            {//点击的不是当前菜单按钮时隐藏菜单
                bool findClickOtherTTT = false;
                foreach (Button btn in menu.Keys)
                {
                    if (IsCloneFromResource(target, btn.gameObject))
                    {
                        findClickOtherTTT = true;//在menu的点击范围内
                        break;
                    }
                }
                if (!findClickOtherTTT)
                {
                    vp_Timer.In(0f, () =>
                    {
                        HidePopMenu();
                    });
                }
            }
        }

        private bool IsCloneFromResource(GameObject go, GameObject resource)
        {
            // True only when resource is a menu original and go is its recorded clone.
            if (cloneDic.ContainsKey(resource))
            {
                return cloneDic[resource] == go;
            }
            return false;
        }

        bool IsInOpenList(Button btn)
        {
            if (_openedButtonsTop == null)
            {
                return false;
            }

            // False when no top calculation has run yet.
            return _openedButtonsTop.IndexOf(btn) == -1 ? false : true;
        }



        /// <summary>
        /// Walks up at most num levels. num 1 only checks the direct parent, and num 5 reaches the
        /// fifth ancestor. A null parent or an exhausted count returns false.
        /// </summary>
        private bool IsChild(Transform parent, Transform child, int num = 1)
        {
            if (num == 0)
            {
                return false;
            }
            if (child.parent == null)
            {
                return false;
            }
            if (child.parent == parent)
            {
                return true;
            }
            num--;
            return IsChild(parent, child.parent, num);
        }

        private void OnClickMenu(GameObject go)
        {
            // During a forced guide, clicks within one second of the menu opening are ignored, so
            // the popup survives the guide's own click.
            if (GuideScriptManager.Instance.IsInGuide
                && GuideScriptManager.Instance.Isforce
                && Time.time - lastClickTime < 1)
            {
                return;
            }

            // A second click on the same clone closes the menu; any other click closes the current
            // menu and opens this clone's.
            if (isShowMenu && go == clickMenuGo)//第二次点击
            {
                HidePopMenu();
                return;
            }
            HidePopMenu();
            clickMenuGo = go;//记录第一次点击的元素
            ShowPopMenu();

            List<Button> cList = null;
            foreach (Button btn in menu.Keys)
            {
                if (IsCloneFromResource(go, btn.gameObject))
                {
                    cList = menu[btn];
                    break;
                }
            }
            if (cList == null)
            {
                HidePopMenu();
                return;
            }
            // Only children already in _openedButtonsTop are shown; with none open the menu closes
            // again.
            openMenuList = new List<Button>();
            foreach (Button btn in cList)
            {
                if (IsInOpenList(btn))
                {
                    openMenuList.Add(btn);//添加已开放的子菜单
                }
            }
            int count = openMenuList.Count;

            if (count < 1)
            {
                HidePopMenu();
                return;
            }
            Vector3 originalPos = Vector3.zero;
            // When container is not within five levels under the clicked clone's grandparent,
            // GuideView's recorded original position is used. A zero result falls back to the
            // clone's local position.
            if (!IsChild(clickMenuGo.transform.parent.parent, container.transform, 5))
            {
                originalPos = Singleton<GuideView>.Instance.GetOriginalPos(clickMenuGo);
            }
            if (originalPos == Vector3.zero)
            {
                originalPos = clickMenuGo.transform.localPosition;
            }
            int dir = 1;
            int dleft = -396;
            int rowsize = 79;
            float csize = -60;
            float rsize = -65;
            float cmarign = -10;
            int column = 3;
            // Column count is picked from these exact x positions: 6, 5 or 4 columns, and 3 by
            // default. It is later capped by the number of open children.
            if (originalPos.x == 126 ||
                originalPos.x == -174)
            {
                column = 6;
            }
            else if (originalPos.x == 66 ||
                originalPos.x == -114)
            {
                column = 5;
            }
            else if (originalPos.x == -54 || originalPos.x == 6)
            {
                column = 4;
            }

            // Icons left of x 6 open the menu the other way: children step +60, the frame is
            // mirrored by a -1 x scale, and the frame and margin offsets change sides.
            if (originalPos.x < 6)
            {
                csize = 60;
                dleft = 281;
                dir = -1;
                cmarign = 10;
            }
            menuBg.transform.localScale = new Vector3(dir, 1, 1);
            float left = 0;
            // Narrow menus shift the frame by (column / 2 - 6) × csize. With 3 columns and csize
            // -60 that is (1.5 - 6) × -60 = 270.
            column = Math.Min(count, column);
            if (column < 6)
            {
                left = (column / 2f - 6f) * csize;
            }
            // Clicks on an icon directly under horizontal move the frame and the children 60 units
            // further.
            if (IsChild(horizontalTrans, clickMenuGo.transform, 1))
            {//如果点击的是横排的图标，则在X轴偏移60
                dleft += 60;
                cmarign += 60;
            }

            menuBg.transform.localPosition = new Vector3(originalPos.x + dleft + left, originalPos.y + rowsize, 0);
            float startX = originalPos.x + cmarign;
            float startY = originalPos.y;

            // Children are reparented to the first row and laid out by row. With 3 columns, child
            // 4 goes one column across (i % 3 = 1) and two rows down, at y = startY - 130.
            for (int i = 0; i < count; i++)//打开所有子菜单
            {
                Button btn = openMenuList[i];
                float x = startX + (i % column) * csize;
                float y = startY + rsize * (1 + (i / column));
                btn.transform.parent = topRowTrans;
                btn.transform.localPosition = new Vector3(x, y, 0);
                btn.SetActive(true);
                GameObject ef = NGUITools.FindChild(btn.gameObject, "effect");
                if (ef != null)
                {
                    UISprite[] spt = ef.GetComponentsInChildren<UISprite>(true);
                    foreach (UISprite s in spt)
                    {
                        s.depth = 8000;
                    }
                }
            }

            // Frame size: 60 per column wide, and 70 per row plus 10 high. 4 children in 3 columns
            // give 180 × 150.
            menuBg.SetDimensions(column * 60, 70 * (1 + (count - 1) / column) + 10);//计算菜单外边框图片大小
        }

        /// <summary>
        /// Menu children are never laid out as icons, and neither are hidden menu originals. A
        /// clone is visible only while one of its children is opened, and it is deactivated
        /// otherwise. Every other button passes.
        /// </summary>
        private bool CheckButtonVisible(Button btn)
        {
            foreach (List<Button> btns in menu.Values)//遍历菜单子项
            {
                foreach (Button btn1 in btns)
                {
                    if (btn == btn1)
                    {
                        return false;
                    }
                }
            }

            foreach (Button menuBtn in menu.Keys)
            {
                if (btn == menuBtn)
                {
                    return false;
                }
                if (IsCloneFromResource(btn.gameObject, menuBtn.gameObject))
                {
                    foreach (Button btn1 in menu[menuBtn])
                    {
                        if (IsInOpenList(btn1))
                        {
                            return true;
                        }
                    }
                    btn.SetActive(false);
                    return false;
                }
            }
            return true;
        }

    }
} 
