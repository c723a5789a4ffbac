/*
 * Runs the activity screen: a left column of toggles and a right area where one reward or info
 * panel is shown per selected toggle. Init binds the prefab's children, hides tabs that the build
 * mode or current data switch off, and creates the fixed reward panels, keyed by type number in
 * viewDic. HandleAfterOpenView asks ActivityMode for every activity's data and opens the waiting
 * view. The replies come back through UpdateHandler, which is subscribed to both ActivityMode and
 * CActivityMode; by event code it fills panels, clones tabs for time-limited and gift-return
 * activities, and sets red-dot hints. Every toggle routes into CheckBoxStateChange, which closes
 * all the singleton sub-views and then shows the panel that matches curTab.
 */
using com.game;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.CActivity;
using Com.Game.Module.Waiting;
using LitJson;
using com.game.utils;
using com.game.module.LoginAward;
using com.game.module.Activity;
using com.game.consts;
using com.game.vo;
using com.game.Main;
namespace Com.Game.Module.Activity
{
    /// <summary>
    /// 活动界面
    /// </summary>
    public class ActivityView : BaseView<ActivityView>
    {
        /// <summary>
        /// Chooses the tab the screen starts on. OpenView(ActivityType) stores the value in
        /// defType. HandleAfterOpenView selects a toggle from it, and so does UpdateHandler code 3
        /// when that reply is the one that activates the root. A value that has no branch in those
        /// switches leaves the selection with whichever toggle is already on.
        /// </summary>
        public enum ActivityType
        {
            /// <summary>
            /// Each named value here is only compared inside the defType switches; the numeric
            /// value of a member is never read, so new members can go anywhere in the list.
            /// </summary>
            LOGIN,
            LEVEL,
            ONLINE,
            TEST_PAYBACK,
            GongGao,
            ZhanLi,
            LoginLimitTime,
            FbInvite,
            Award,
            Gift,
            MonthlyCard,
            GrowthFund,
            EightDay,
            Tree
        }
        /// <summary>
        /// Prefix for the names of cloned gift-return tabs. setGiftReturnTogInfo appends the
        /// activity id, and CheckBoxStateChange splits the name on '_' and parses element 1, so the
        /// prefix must contain exactly one underscore. For example, id 12 gives "giftReturn_12",
        /// which splits into "giftReturn" and "12".
        /// </summary>
        const string GIFT_RETURN_TAG = "giftReturn_";
        #region 左侧TAB
        //活动列表总父物体
        /// <summary>
        /// 限时活动TAB选项
        /// </summary>
        UIToggle tab_xsdl;
        /// <summary>
        /// 限时活动右侧界面
        /// </summary>
        GameObject right_xsdl;
        /// <summary>
        /// 动态创建的每个活动TAB
        /// </summary>
        Dictionary<uint, UIToggle> ActivityTabList;
        /// <summary>
        /// 活动列表grid
        /// </summary>
        GameObject ActivityGridObj;
        /// <summary>
        /// 每日奖励
        /// </summary>
        UIToggle tab_mrjl;
        /// <summary>
        /// 开服特惠
        /// </summary>
        UIToggle tab_hg;
        /// <summary>
        /// 微信
        /// </summary>
        UIToggle tab_wx;
        /// <summary>
        /// 等级
        /// </summary>
        UIToggle tab_dj;
        /// <summary>
        /// 战力
        /// </summary>
        UIToggle tab_zl;
        /// <summary>
        /// 每日礼包
        /// </summary>
        UIToggle tab_gift;
        /// <summary>
        /// 月卡
        /// </summary>
        UIToggle tab_monthlyCard;
        /// <summary>
        /// 成长基金
        /// </summary>
        UIToggle tab_growthFund;
        /// <summary>
        /// 充值活动选项
        /// </summary>
        UIToggle tab_payback;
        /// <summary>
        /// dmm 邀请 臉書邀請是分享界面
        /// </summary>
        UIToggle tab_fbinvite;
        /// <summary>
        /// 绑定脸书账号
        /// </summary>
        UIToggle tab_bind;
        /// <summary>
        /// 邀请码
        /// </summary>
        UIToggle tab_yq;
        /// <summary>
        /// 好评返利
        /// </summary>
        UIToggle tab_hp;
        /// <summary>
        /// 关注微信
        /// </summary>
        UIToggle tab_gzwx;
        /// <summary>
        /// 七日登陆奖励
        /// </summary>
        UIToggle tab_seven_day;
        /// <summary>
        /// 摇钱树
        /// </summary>
        UIToggle tab_tree;
        /// <summary>
        /// 进入到活动界面的活动类型
        /// </summary>
        ActivityType defType = ActivityType.Award;
        /// <summary>
        /// 滚动条
        /// </summary>
        UIScrollView tabScrollView;
        /// <summary>
        /// 左侧的 grid
        /// </summary>
        UIGrid tabGrid;
        //右侧主界面 
        /// <summary>
        /// 当前选中的TAB
        /// </summary>
        UIToggle curTab;
        /// <summary>
        /// 玩家回归活动
        /// </summary>
        Dictionary<uint,UISprite> dicGiftReturn = new Dictionary<uint, UISprite>();
        /// <summary>
        /// 玩家回归活动重用
        /// </summary>
        List<GameObject> listGiftReturnTog = new List<GameObject>();
        /// <summary>
        /// 每个回归活动的描述
        /// </summary>
        Dictionary<uint, string> dicDesc = new Dictionary<uint, string>();
        /// <summary>
        /// 邀请码活动页面
        /// </summary>
        ActivityInvitationCodeView invitationCode = new ActivityInvitationCodeView();
        /// <summary>
        /// 关注微信页面
        /// </summary>
        ActivityAttentionWXView attentionWX = new ActivityAttentionWXView();
        /// <summary>
        /// 活动view的字典
        /// </summary>
        Dictionary<int, ActivityRewardView> viewDic = new Dictionary<int, ActivityRewardView>();
        /// <summary>
        /// 充值返利活动
        /// </summary>
        GameObject paybackObj;
        /// <summary>
        /// 微信活动
        /// </summary>
        GameObject weixinObj;
        /// <summary>
        /// 好评返利
        /// </summary>
        GameObject hpflObj;
        /// <summary>
        /// Drag area over the background. Several tab branches of CheckBoxStateChange point its
        /// scrollView at the selected reward panel, so dragging the background scrolls whichever
        /// panel is current.
        /// </summary>
        UIDragScrollView scrollView;
        /// <summary>
        /// Upper description text. CheckBoxStateChange resets it to font size 18 and a left pivot
        /// every time a tab turns on. Only the weixin branch changes these to 22 and centred, so
        /// the reset keeps that style from leaking into other tabs.
        /// </summary>
        UILabel descLabel;
        /// <summary>
        /// Second description line. It is set by the payback branch and cleared by UpdateHandler
        /// codes 12 and 13. Other tabs leave whatever text it held last.
        /// </summary>
        UILabel descLabelDown;
        /// <summary>
        /// 关闭按键
        /// </summary>
        Button btnClose;
        /// <summary>
        /// FB邀请
        /// </summary>
        GameObject fbInviteObj;
        /// <summary>
        /// 插入订阅有奖成就
        /// </summary>
        public EventDelegate.Callback GuideAwardCallback;
        /// <summary>
        /// 引导插入手
        /// </summary>
        public Button guideButton;
        /// <summary>
        /// 好评返利领取
        /// </summary>
        Button btn_hpGet;
        /// <summary>
        /// 每日礼包提示
        /// </summary>
        UISprite tip_dailyGift;
        /// <summary>
        /// 月卡提示
        /// </summary>
        UISprite tip_monthlyCard;
        /// <summary>
        /// 成长基金提示
        /// </summary>
        UISprite tip_growthFund;
        /// <summary>
        /// 每日奖励红点提示
        /// </summary>
        UISprite hhhd_mrjl;
        /// <summary>
        /// 新手大礼红点提示
        /// </summary>
        UISprite hhhd_xsdl;
        /// <summary>
        /// 开服特惠红点提示
        /// </summary>
        UISprite hhhd_hg;
        /// <summary>
        /// 微信红点提示
        /// </summary>
        UISprite hhhd_wx;
        /// <summary>
        /// 等级红点提示
        /// </summary>
        UISprite hhhd_dj;
        /// <summary>
        /// 充值返利活动红点提示
        /// </summary>
        UISprite hhhd_payback;
        /// <summary>
        /// 摇钱树红点提示
        /// </summary>
        UISprite hhhd_tree;
        /// <summary>
        /// 战力红点提示
        /// </summary>
        UISprite hhhd_zl;
        /// <summary>
        /// 绑定fb红点提示
        /// </summary>
        UISprite hhhd_bind;
        /// <summary>
        /// 邀请码红点提示
        /// </summary>
        UISprite hhhd_yq;
        /// <summary>
        /// 七天登陆红点提示
        /// </summary>
        UISprite hhhd_sevenDay;
        /// <summary>
        /// 充值返利活动滚动条
        /// </summary>
        UIScrollView paybackScrollView;
        /// <summary>
        /// 公告毒
        /// </summary>
        UIToggle[] tabGongGao;
        /// <summary>
        /// 公告菜单
        /// </summary>
        GameObject gongGaoObj;
        /// <summary>
        /// 公告菜单
        /// </summary>
        GameObject tab_gonggao;
        /// <summary>
        /// 活动描述背景
        /// </summary>
        GameObject descObj;
        /// <summary>
        /// 关注微信页面obj
        /// </summary>
        GameObject attentionwx;
        /// <summary>
        /// 公告文本
        /// </summary>
        UILabel lblGongGao;
        /// <summary>
        /// 公告标题
        /// </summary>
        UILabel lblTitle;
        /// <summary>
        /// 公告滚动栏
        /// </summary>
        UIScrollView activityScrollview;
        /// <summary>
        /// 公告面板
        /// </summary>
        UIPanel scrollPanel;
        /// <summary>
        /// 公告面板初始裁剪偏移
        /// </summary>
        Vector2 Initpos = Vector2.zero;
        /// <summary>
        /// 公告滚动栏初始位置
        /// </summary>
        Vector3 InitScrollPos = Vector3.zero;
        /// <summary>
        /// 记录活动截止时间 专门处理在线时长活动
        /// </summary>
        float lastTime;
        /// <summary>
        /// 记录当前活动列表初始大小 防止服务器发来空数据
        /// </summary>
        int initNum;

        #endregion
        #region 代码创建界面

        /// <summary>
        /// 资源路劲
        /// </summary>
        public override string url
        {
            // Every child path searched in Init, such as "left/grid/..." or "right_...", is
            // relative to the root of this asset bundle's prefab, so node names in the prefab must
            // keep matching those strings.
            get { return "UI/Activity/ActivityView.assetbundle"; }
        }
        /// <summary>
        /// 层级
        /// </summary>
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        /// <summary>
        /// 展现动画类型
        /// </summary>
        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }
        /// <summary>
        /// 是否显示货币
        /// </summary>
        public override bool IsShowMoney
        {
            get { return true; }
        }
        /// <summary>
        /// 是否销毁
        /// </summary>
        public override bool isDestroy
        {
            // Returns false to the base view. The state built in Init and by UpdateHandler (cloned
            // tabs, viewDic, the gift-return pool) is only released in Destroy below.
            get { return false; }
        }
        /// <summary>
        /// 是否全屏模式
        /// </summary>
        public override bool IsFullUI
        {
            get { return false; }
        }
        /// <summary>
        /// 是否需要隐藏主界面
        /// </summary>
        public override bool IsHideMainView
        {
            // Returns true, so the base view is told to hide the main view while this screen is
            // up.
            get { return true; }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Destroy()
        {
            // Calls the base first, then drops references to the prefab's widgets so they are not
            // held after the prefab goes.
            base.Destroy();
            btnClose = null;
            this.scrollView = null;
            this.descLabel = null;
            this.descLabelDown = null;
            tab_hg = null;
            tab_dj = null;
            tab_mrjl = null;
            tab_payback = null;
            tab_zl = null;
            tab_fbinvite = null;
            tab_hp = null;
            tab_gzwx = null;
            tab_gift = null;
            tab_tree = null;
            tab_monthlyCard = null;
            tab_growthFund = null;
            tip_dailyGift = null;
            tip_monthlyCard = null;
            tip_growthFund = null;
            hhhd_mrjl = null;
            hhhd_dj = null;
            hhhd_payback = null;
            hhhd_tree = null;
            paybackScrollView = null;
            tabScrollView = null;
            tabGrid = null;
            // Clearing viewDic matters because Init fills it with Dictionary.Add, which throws on
            // a key that is already present. A later Init on a fresh prefab therefore needs the
            // dictionary to be empty.
            viewDic.Clear();
            paybackObj = null;
            tabGongGao = null;
            // Init pointed each of these singletons at a child of this prefab. Clear is called on
            // all of them so they do not keep working against objects that belong to the destroyed
            // view.
            LoginAwardView.Instance.Clear();
            GiftReturnView.Instance.Clear();
            LoginSevenDayView.Instance.Clear();
            DailyGiftView.Instance.Clear();
            MonthlyCardView.Instance.Clear();
            GrowthFundView.Instance.Clear();
            MoneyTreeView.Instance.Clear();
        }
        /// <summary>
        /// Binds widgets, wires callbacks and creates the fixed panels. Order matters here: toggles
        /// are found before the hint sprites that are searched beneath them, the grid's reposition
        /// hook is attached before the first Reposition, and viewDic is filled before any
        /// UpdateHandler reply can index it.
        /// </summary>
        protected override void Init()
        {
            tab_tree = this.FindInChild<UIToggle>("left/grid/tog_tree");
           
            tab_gift = this.FindInChild<UIToggle>("left/grid/tog_dailyGift");
           
            tab_monthlyCard = this.FindInChild<UIToggle>("left/grid/tog_monthlyCard");
            
            // The growth-fund toggle is hidden right after lookup. Its tips sprite is still
            // fetched below, and defType GrowthFund can still set its value in UpdateHandler code
            // 3.
            tab_growthFund = this.FindInChild<UIToggle>("left/grid/tog_growthFund");
            //测试关闭成长基金
            tab_growthFund.SetActive(false);

            // These singletons receive their root objects here. CheckBoxStateChange later calls
            // OpenView on them, so these assignments must exist before any tab can be selected.
            DailyGiftView.Instance.gameObject = FindChild("dailyGift");
            MonthlyCardView.Instance.gameObject = FindChild("monthlyCard");
            GrowthFundView.Instance.gameObject = FindChild("growthFund");
            // Keyed by server activity id. It holds only the tabs cloned for time-limited
            // activities in UpdateHandler code 100. A new dictionary is created on each Init, so
            // tabs cloned into an earlier prefab are no longer tracked.
            ActivityTabList = new Dictionary<uint, UIToggle>();
            //限时活动TAB选项
            tab_xsdl = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/act_xhdl");
            // tab_xsdl and right_xsdl act as templates. Both stay hidden, and code 100 clones them
            // once per time-limited activity and activates only the clones. Because tab_xsdl sits
            // inside left/grid, the label recolouring at the end of Init is copied into every
            // later clone.
            tab_xsdl.SetActive(false);
            right_xsdl = NGUITools.FindChild(gameObject, "right_xsdl");
            // 隐藏新手大礼右侧动态加载界面
            right_xsdl.SetActive(false);

            btnClose = NGUITools.FindInChild<Button>(gameObject, "btn_close");
            // The close button and closeOnClick both end in the same CloseView call.
            btnClose.onClick = (GameObject obj) =>
            {
                CloseView();
            };
            // 活动描述面板相关
            scrollView = NGUITools.FindInChild<UIDragScrollView>(gameObject, "bg/jinshukuang/diban");
            // descLabel, descLabelDown and descObj form the shared description block above the
            // reward panels. Each tab branch decides whether descObj is shown.
            descLabel = NGUITools.FindInChild<UILabel>(gameObject, "desc/label");
            descLabelDown = NGUITools.FindInChild<UILabel>(gameObject, "desc/labeldown");
            descObj = NGUITools.FindChild(gameObject, "desc");

            // fb邀请相关
            fbInviteObj = NGUITools.FindChild(gameObject, "invitehead");
            // The share and invite head is hidden here and again at the start of every tab switch.
            // Only the fb invite branch of CheckBoxStateChange turns it back on.
            fbInviteObj.SetActive(false);

            // Wires the three share buttons. The line-share button keeps its handler, but its
            // object is switched off on the next line.
            NGUITools.FindInChild<Button>(gameObject, "invitehead/btn_fb_share").onClick = fbshareOnClick;
            NGUITools.FindInChild<Button>(gameObject, "invitehead/btn_fb_invite").onClick = inviteOnClick;
            NGUITools.FindInChild<Button>(gameObject, "invitehead/btn_line_share").onClick = lineShareOnClick;
            NGUITools.FindChild(gameObject, "invitehead/btn_line_share").SetActive(false);
            
            // 好评返利
            btn_hpGet = NGUITools.FindInChild<Button>(gameObject, "right_hp/btn_get");
            // The button's action depends on ActivityMode.hpflState when it is clicked. Its label
            // text is set in UpdateHandler code 17.
            btn_hpGet.onClick = onHpflClick;

            // 左侧活动列表相关
            ActivityGridObj = NGUITools.FindChild(gameObject, "left/grid");
            // The tab node names must match the prefab exactly, because each result is
            // dereferenced straight away to find its "hhhd" or "tips" hint child.
            tab_mrjl = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/900tab_mrjl");
            tab_yq = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/999_yq");
            tab_dj = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/902tab_dj");
            tab_zl = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/902tab_zl");
            tab_wx = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/903tab_wx");
            tab_bind = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/906tab_bind");
            tab_fbinvite = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/908tab_fbinvite");
            tab_hg = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/901tab_hg");
            tab_hp = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/904tab_zy");
            tab_seven_day = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/seven_day");
            tab_payback = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/905tab_payback");
            tab_gonggao = NGUITools.FindChild(gameObject, "left/grid/tab000");
            tab_gzwx = NGUITools.FindInChild<UIToggle>(gameObject, "left/grid/909tab_gzwx");
            
            // 活动红点提示相关
            hhhd_mrjl = NGUITools.FindInChild<UISprite>(tab_mrjl.gameObject, "hhhd");
            // The hint sprite is the "hhhd" child of each tab. The tree tab is the exception and
            // uses "tips".
            hhhd_yq = NGUITools.FindInChild<UISprite>(tab_yq.gameObject, "hhhd");
            hhhd_sevenDay = NGUITools.FindInChild<UISprite>(tab_seven_day.gameObject, "hhhd");
            hhhd_hg = NGUITools.FindInChild<UISprite>(tab_hg.gameObject, "hhhd");
            hhhd_wx = NGUITools.FindInChild<UISprite>(tab_wx.gameObject, "hhhd");
            hhhd_dj = NGUITools.FindInChild<UISprite>(tab_dj.gameObject, "hhhd");
            hhhd_tree = NGUITools.FindInChild<UISprite>(tab_tree.gameObject, "tips");
            hhhd_payback = NGUITools.FindInChild<UISprite>(tab_payback.gameObject, "hhhd");
            hhhd_zl = NGUITools.FindInChild<UISprite>(tab_zl.gameObject, "hhhd");
            hhhd_bind = NGUITools.FindInChild<UISprite>(tab_bind.gameObject, "hhhd");
            tip_dailyGift = tab_gift.FindInChild<UISprite>("tips");
            tip_monthlyCard = tab_monthlyCard.FindInChild<UISprite>("tips");
            tip_growthFund = tab_growthFund.FindInChild<UISprite>("tips");

            // Starting hint states. The daily-award and tree hints are then driven every frame
            // from Update. Weixin and payback hints stay on until the player has opened those
            // tabs, which set isWeiXinSee and isTestModeSee to true.
            NGUITools.SetActive(hhhd_mrjl, false);
            LoginAwardMode.Instance.ApplySignInfo();
            NGUITools.SetActive(hhhd_dj, false);
            NGUITools.SetActive(hhhd_zl, false);
            NGUITools.SetActive(hhhd_wx, !ActivityMode.Instance.isWeiXinSee);
            NGUITools.SetActive(hhhd_bind, false);
            NGUITools.SetActive(hhhd_yq, false);
            NGUITools.SetActive(hhhd_hg, false);
            NGUITools.SetActive(hhhd_sevenDay, false);
            NGUITools.SetActive(hhhd_payback, !ActivityMode.Instance.isTestModeSee);
            //滚动条刷新相关
            tabScrollView = this.FindInChild<UIScrollView>("left");
            tabGrid = this.FindInChild<UIGrid>("left/grid");
            // Hooking ResetPosition onto onReposition means that every later tabGrid.Reposition,
            // after tabs are shown, hidden or cloned, also snaps the left scroll view back into
            // range.
            tabGrid.onReposition += tabScrollView.ResetPosition;
            //处理支付宝支付活动界面暂时关闭
            tab_payback.SetActive(false);
            // Payback and hp start hidden. hp is shown again by UpdateHandler code 17 when
            // hpflState is 0 or 1. Nothing in this view shows payback again.
            tab_hp.SetActive(false);
            //---------------------------------------------------
            tab_tree.onStateChange
      = tab_gift.onStateChange
      = tab_monthlyCard.onStateChange
      = tab_growthFund.onStateChange
      = tab_mrjl.onStateChange
      = tab_hp.onStateChange
      = tab_hg.onStateChange
      = tab_wx.onStateChange
      = tab_dj.onStateChange
      = tab_payback.onStateChange
      = tab_zl.onStateChange
      = tab_bind.onStateChange
      = tab_fbinvite.onStateChange
      = tab_yq.onStateChange = tab_gzwx.onStateChange = tab_xsdl.onStateChange = tab_seven_day.onStateChange
                = CheckBoxStateChange;
            //-----------------------------------------------------
            ActivityRewardView reward1 = new ActivityRewardView();
            // Each fixed reward panel is built on one right-side child and stored under its type
            // number. UpdateHandler and CheckBoxStateChange fetch the panels by those same
            // numbers. The panel under 1000004 is driven by codes 3 and 4 from the online-gift
            // data. Time-limited panels are later added under their server ids, so those ids must
            // not equal any key used here.
            reward1.type = 1000004;
            reward1.buildView(NGUITools.FindChild(gameObject, "right_zx"));
            viewDic.Add(reward1.type, reward1);
            //---------------------------------------------------
            reward1 = new ActivityRewardView();
            // Panel under 1000003: filled by codes 5 and 6 from the player level and the claimed
            // level gifts, and shown through tab_dj.
            reward1.type = 1000003;
            reward1.buildView(NGUITools.FindChild(gameObject, "right_dj"));
            viewDic.Add(reward1.type, reward1);
            //---------------------------------------------------
            reward1 = new ActivityRewardView();
            // Panel under 1000005: filled by codes 8 and 9 from the player's FightPoint, and shown
            // through tab_zl.
            reward1.type = 1000005;
            reward1.buildView(NGUITools.FindChild(gameObject, "right_zl"));
            viewDic.Add(reward1.type, reward1);
            //--------------------------------------------------
            reward1 = new ActivityRewardView();
            // Panel under 1000006: hidden by code 11 once the bind reward state is no longer Not.
            reward1.type = 1000006;
            reward1.buildView(NGUITools.FindChild(gameObject, "right_bind"));
            viewDic.Add(reward1.type, reward1);
            //-------------------------------------------
            reward1 = new ActivityRewardView();
            // Panel under 1000010: filled by codes 12 and 13 from InviteNum and FbInviteRewards.
            reward1.type = 1000010;
            reward1.buildView(NGUITools.FindChild(gameObject, "right_fbinvite"));
            viewDic.Add(reward1.type, reward1);
            //--------------------------------------------------
            reward1 = new ActivityRewardView();
            // Panel under 10000: filled by codes 20 and 21 from ReturnLandingList, and shown
            // through tab_hg.
            reward1.type = 10000;
            reward1.buildView(NGUITools.FindChild(gameObject, "right_hg"));
            viewDic.Add(reward1.type, reward1);

            //邀请码活动界面
            invitationCode.buildView(NGUITools.FindChild(gameObject, "right_yq"));
            // Hands right-side children to the singleton views that CheckBoxStateChange opens for
            // the daily-award and seven-day tabs.
            LoginAwardView.Instance.gameObject = NGUITools.FindChild(gameObject, "right_award");
            LoginSevenDayView.Instance.gameObject = NGUITools.FindChild(gameObject, "LoginSevenDayView");
            paybackObj = NGUITools.FindChild(gameObject, "right_payback");
            paybackObj.SetActive(false);
            weixinObj = NGUITools.FindChild(gameObject, "right_wx");
            hpflObj = NGUITools.FindChild(gameObject, "right_hp");
            hpflObj.SetActive(false);
            //关注微信活动界面
            attentionwx = NGUITools.FindChild(gameObject, "right_gzwx");
            // The follow-weixin panel starts hidden. The tab branch for it only hides the
            // description block, so showing this panel is left to the toggle's own linked objects.
            attentionwx.SetActive(false);
            // The || short-circuits, so list is never read when the message is null. buildView
            // runs only when there is at least one entry. Otherwise the tab is hidden and the
            // panel is never built.
            if (ActivityMode.Instance.AttentionWXmsg == null 
                || ActivityMode.Instance.AttentionWXmsg.list.Count == 0)
                tab_gzwx.SetActive(false);
            else
            attentionWX.buildView(attentionwx);
            // References for the notice panel. showGongGao later records the scroll panel's
            // starting clip offset and position, and each notice selection restores them.
            gongGaoObj = NGUITools.FindChild(gameObject, "right_gonggao");
            lblGongGao = NGUITools.FindInChild<UILabel>(gameObject, "right_gonggao/panel/gonggao");
            lblTitle = NGUITools.FindInChild<UILabel>(gameObject, "right_gonggao/desc/label");
            activityScrollview = NGUITools.FindInChild<UIScrollView>(gameObject, "right_gonggao/panel");
            scrollPanel = activityScrollview.GetComponent<UIPanel>();

            //更新微信页面的数据
            if (ActivityMode.Instance.WeixinGift == null || GameConst.IsFantiVer())
            {
                // When WeixinGift is null, or when IsFantiVer is true, the tab and its panel are
                // hidden. The weixin branch of CheckBoxStateChange reads WeixinGift fields without
                // a null check, so it relies on this tab being unreachable when the data is null.
                tab_wx.SetActive(false);
                weixinObj.SetActive(false);
            }
            else
                NGUITools.FindInChild<UILabel>(tab_wx.gameObject, "name").text = ActivityMode.Instance.WeixinGift.title;


            //分享与激请关闭
            if (!GameConst.IsBrateZoTw())
            {
                // The fb invite and bind tabs appear only when IsBrateZoTw is true. Even then,
                // bind is shown only while BindAccountRewardState is still Not.
                tab_fbinvite.SetActive(false);
                tab_bind.SetActive(false);
            }
            else
            {
                tab_fbinvite.SetActive(true);
                tab_bind.SetActive(ActivityMode.Instance.BindAccountRewardState == BindAcountAwardType.Not);
            }


            //邀请码活动界面
            if (GameConfig.isFuncOpen(20002))
            {
                // Visibility of the invitation-code tab follows GameConfig.isFuncOpen for this
                // function id. When it is closed, the invitation view is hidden as well.
                tab_yq.SetActive(true);
            }
            else
            {
                tab_yq.SetActive(false);
                invitationCode.Hide();
            }

            // TW_CHECK mode overrides the choices above. It must run after them, because it turns
            // off tabs that the earlier branches may have enabled.
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                tab_fbinvite.SetActive(false);
                tab_bind.SetActive(false);
                tab_yq.SetActive(false);
                invitationCode.Hide();
            }

            // Gives the gift-return and money-tree singletons their root objects before any tab
            // can open them.
            GiftReturnView.Instance.gameObject = FindChild("right_giftReturn");
            MoneyTreeView.Instance.gameObject = FindChild("right_tree");
            //20160澳门月天活动界面暂时关闭
            tab_hg.SetActive(false);
            // Repositions once after all the hides above, which also resets the left scroll view
            // through the onReposition hook.
            tabGrid.Reposition();
            //更换活动界面标签的颜色
            int num = ActivityGridObj.transform.childCount;
            while (num > 0)
            {
                Transform t = ActivityGridObj.transform.GetChild(--num);
                if (t != null)
                {
                    // This sets the highlighted state's label colour and adds an outline. The same
                    // pattern follows for the unselected background label.
                    UILabel lableHighlight = t.Find("hightlight").GetComponentInChildren<UILabel>();
                    if (lableHighlight != null)
                    {

                        lableHighlight.color = new Color32(255, 232, 142, 255);
                        lableHighlight.effectStyle = UILabel.Effect.Outline;
                        lableHighlight.effectDistance = new Vector2(0.2f, 0.2f);
                        lableHighlight.effectColor = new Color32(122, 38, 12, 255);
                    }
                    UILabel lableBackground = t.Find("background").GetComponentInChildren<UILabel>();
                    if (lableBackground != null)
                    {
                        lableBackground.color = new Color32(209, 193, 177, 255);
                        lableBackground.effectStyle = UILabel.Effect.Outline;
                        lableBackground.effectDistance = new Vector2(0.2f, 0.2f);
                        lableBackground.effectColor = new Color32(63, 40, 33, 255);
                    }
                }
            }
            //为了看到右侧 在匹配模式里面就将剧中模式更改
            this.transform.localPosition = Vector2.right * 20;
        }
        #endregion

        /// <summary>
        /// 注册每次打开走的回调
        /// </summary>
		public override  void RegisterUpdateHandler()
        {
            // Both models raise dataUpdated with an integer code. One handler serves both, and it
            // tells them apart by sender.
            ActivityMode.Instance.dataUpdated += UpdateHandler;
            CActivityMode.Instance.dataUpdated += UpdateHandler;
        }
        /// <summary>
        ///  取消监听
        /// </summary>
        public override void CancelUpdateHandler()
        {
            // Must remove exactly what RegisterUpdateHandler added. Each += left in place would
            // otherwise make UpdateHandler run once more per event.
            ActivityMode.Instance.dataUpdated -= UpdateHandler;
            CActivityMode.Instance.dataUpdated -= UpdateHandler;
        }

        /// <summary>
        /// Runs every frame. If the root has been switched off while the waiting view is closed,
        /// the whole view is closed. Every 60th frame while lastTime is above 0, lastTime follows
        /// OnlineGiftTime whenever it has dropped by at least 1. Once it reaches 0 or less, online
        /// info is requested again. Example: lastTime 1 and OnlineGiftTime 0 give lastTime 0 and
        /// one request; the check then stays off until the code 3 reply sets lastTime again.
        /// </summary>
        public override void Update()
        {
            //处理在线时长活动领取完毕界面的自动关闭
            if (gameObject != null && !gameObject.activeSelf && !WaitingView.Instance.IsOpened)
            {
                CloseView();
                return;
            }
            if ((lastTime > 0) && (Time.frameCount % 60 == 0))
            {
                if (lastTime - ActivityMode.Instance.OnlineGiftTime >= 1)
                {
                    lastTime = ActivityMode.Instance.OnlineGiftTime;
                }
                if (lastTime <= 0)
                {
                    ActivityMode.Instance.ApplyOnlineGiftInfo();
                }
            }
            //每日奖励红点提示状态
            NGUITools.SetActive(hhhd_mrjl, LoginAwardMode.Instance.ShowTips);
            // Both hints are polled every frame from their models instead of being set by events.
            NGUITools.SetActive(hhhd_tree, MoneyTreeMode.Instance.ShowTips);
        }

        /// <summary>
        /// 更新数据方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        void UpdateHandler(object sender, int code)
        {
            //这里处理逻辑更新界面
            if (sender == ActivityMode.Instance)
            {
                // Handles the ActivityMode codes. Each code refreshes one activity: 100/200
                // time-limited logins, 1/2 seven-day, 3/4 online gifts, 5/6 level, 8/9 fight
                // power, 11 bind, 12/13 fb invite, 17 hp reward, 19 gift return, 20/21 return
                // landing. Codes that appear in both models mean different things, which is why
                // the sender check comes first.
                switch (code)
                {
                    case 100:
                        // Only activities inside their time span get a tab. ContainsKey makes
                        // repeated code 100 events skip ids that already have one. The tab
                        // dictionary is keyed by Value.id, while case 200 and the tab branch look
                        // loginActivityList up by that same key, so pair.Key and Value.id must be
                        // equal.
                        foreach (KeyValuePair<uint, PCustomDataType.PLoginActivity> pair in ActivityMode.Instance.loginActivityList)
                        {
                            if (ActivityMode.Instance.CheckLoginActInTimeSpan(pair.Key))
                            {
                                if (!ActivityTabList.ContainsKey(pair.Value.id))
                                {
                                    //动态面板添加  读取策划表相关设置
                                    //1、动态添加左侧TAB
                                    GameObject newTabGo = NGUITools.AddChild(ActivityGridObj, tab_xsdl.gameObject);
                                    // Clones the hidden template tab into the grid and routes it
                                    // to the shared toggle handler.
                                    UIToggle newTab = NGUITools.FindInChild<UIToggle>(newTabGo, null);
                                    newTab.onStateChange = CheckBoxStateChange;
                                    ActivityTabList.Add(pair.Value.id, newTab);
                                    //2、动态添加右侧活动界面  
                                    newTabGo = NGUITools.AddChild(gameObject, right_xsdl.gameObject);
                                    // The clone of the right-panel template is parented to the
                                    // view root at a fixed position and stays hidden until its tab
                                    // turns it on.
                                    newTabGo.transform.localPosition = new Vector3(108.5f, -91f, 0);
                                    newTabGo.SetActive(false);
                                    ActivityRewardView newView = new ActivityRewardView();
                                    newView.type = (int)pair.Value.id;
                                    newView.buildView(newTabGo);
                                    newView.SetLoginLimitTimeData(pair.Value);
                                    viewDic.Add(newView.type, newView);
                                    newTab.gameObject.SetActive(true);

                                    // The cloned toggle copies the template's UIToggledObjects
                                    // list, which points at the template panel. Clearing the list
                                    // and adding the new panel makes this tab show its own panel.
                                    NGUITools.FindInChild<UIToggledObjects>(newTab.gameObject, null).activate.Clear();
                                    NGUITools.FindInChild<UIToggledObjects>(newTab.gameObject, null).activate.Add(newTabGo);

                                    // The hint follows CheckActTips for this activity. Case 200
                                    // recomputes it after each claim.
                                    NGUITools.SetActive(NGUITools.FindInChild<UISprite>(newTab.gameObject, "hhhd"), ActivityMode.Instance.CheckActTips(pair.Key));
                                }
                            }
                        }
                        // Repositioning the grid after any clones also resets the left scroll
                        // view.
                        tabGrid.Reposition();
                        break;
                    case 200:
                        foreach (KeyValuePair<uint, UIToggle> pair in ActivityTabList)
                        {
                            if (curTab == pair.Value)
                            {
                                // Case 200 applies a claim result only to the tab that is
                                // currently selected. The break on null state leaves the loop,
                                // which also leaves the case.
                                ActivityRewardView view = viewDic[(int)pair.Key];
                                PCustomDataType.PLoginActivityState state =
                                    ActivityMode.Instance.loginLimitTimeReward;
                                if (state == null) break;
                                if (ActivityMode.Instance.loginActivityList[pair.Key].type == 2)
                                {
                                    view.setItemResttime(0,
                                        ActivityMode.Instance.loginActivityList[pair.Key].restTime);
                                }
                                else
                                {
                                    // Type 2 activities show a remaining time on item 0. The
                                    // others mark item day-1, so day 3 updates item 2.
                                    view.setItemStatus(state.day - 1, (StatusReward)state.state);
                                }
                                // The reward record is cleared after use, so the same result is
                                // not applied twice.
                                ActivityMode.Instance.loginLimitTimeReward = null;
                                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(curTab.gameObject, "hhhd"),
                                    ActivityMode.Instance.CheckActTips(pair.Key));
                                break;
                            }
                        }
                        break;
                    case 1:
                        // The seven-day tab stays while fewer than 8 status entries exist. The
                        // hint is on while entries trail Day: for example, Day 5 with 3 entries
                        // turns it on.
                        tab_seven_day.SetActive(ActivityMode.Instance.Status.Count < 8);
                        NGUITools.SetActive(hhhd_sevenDay,
                            (ActivityMode.Instance.Status.Count < ActivityMode.Instance.Day)
                            );
                        break;
                    case 2:
                        NGUITools.SetActive(hhhd_sevenDay,
                            (ActivityMode.Instance.Status.Count < ActivityMode.Instance.Day)
                            );
                        break;
                    case 3://初始化在线时长
                        // Online-gift setup. The panel stays visible while fewer gifts are claimed
                        // than it lists.
                        ActivityRewardView view1 = viewDic[1000004];
                        //没领取完 隐藏提示
                        view1.view.SetActive(ActivityMode.Instance.OnlineGiftList.Count < view1.giftList.Count);

                        tabGrid.Reposition();
                        // When the root is still inactive, this reply activates it and picks the
                        // starting tab from defType.
                        if (!gameObject.activeInHierarchy)
                        {
                            gameObject.SetActive(true);
                            switch (defType)
                            {
                                case ActivityType.LEVEL:
                                    tab_dj.value = true;
                                    break;
                                case ActivityType.ONLINE:

                                    break;
                                case ActivityType.LoginLimitTime:
                                    tab_xsdl.value = true;
                                    break;
                                case ActivityType.Award:
                                    tab_mrjl.value = true;
                                    break;
                                case ActivityType.Gift:
                                    tab_gift.value = true;
                                    break;
                                case ActivityType.Tree:
                                    tab_tree.value = true;
                                    break;
                                case ActivityType.MonthlyCard:
                                    tab_monthlyCard.value = true;
                                    break;
                                case ActivityType.GrowthFund:
                                    tab_growthFund.value = true;
                                    break;
                            }
                            // Fallback: if neither the level nor the time-limited tab is active
                            // but the fight tab is, the fight tab is selected.
                            if (!tab_dj.gameObject.activeInHierarchy
                                && !tab_xsdl.gameObject.activeInHierarchy
                                && tab_zl.gameObject.activeInHierarchy)
                            {
                                tab_zl.value = true;
                            }
                        }
                        // Closes the waiting view that HandleAfterOpenView opened, so this reply
                        // is what ends the wait.
                        WaitingView.Instance.CloseView();

                        // Restarts the countdown that Update watches.
                        lastTime = ActivityMode.Instance.OnlineGiftTime;
                        for (int i = 0; i < view1.giftList.Count; i++)
                        {
                            // OnlineGiftList holds 1-based indexes of claimed gifts. With list
                            // [1,2], OnlineGiftType 3 and 5 gifts: items 0 and 1 become OK, item 2
                            // becomes Get, and items 3 and 4 keep their previous state.
                            if (ActivityMode.Instance.OnlineGiftList.IndexOf((byte)(i + 1)) != -1)
                            {
                                view1.setItemStatus(i, StatusReward.OK);
                            }
                            else
                            {
                                if (i < ActivityMode.Instance.OnlineGiftType)
                                {
                                    view1.setItemStatus(i, StatusReward.Get);
                                }
                                gongGaoObj.SetActive(false);
                                descObj.SetActive(true);
                            }
                        }
                        view1.InitItemList();
                        break;
                    case 4:
                        view1 = viewDic[1000004];
                        //完成领取让提示隐藏
                        byte index = (byte)(ActivityMode.Instance.OnlineGiftList[ActivityMode.Instance.OnlineGiftList.Count - 1] - 1);
                        view1.setItemStatus(index, StatusReward.OK);
                        // lastTime is refreshed from OnlineGiftTime here, so Update resumes its
                        // countdown toward the next gift.
                        if (index < view1.giftList.Count)
                        {
                            lastTime = ActivityMode.Instance.OnlineGiftTime;
                            ActivityItem item = view1.itemDic[index];
                        }
                        break;
                    case 5:
                        //达人有礼
                        view1 = viewDic[1000003];
                        if (ActivityMode.Instance.LevelRewardIsEnd)
                        {
                            tab_dj.SetActive(false);
                            view1.Hide();
                        }
                        else
                        {
                            // levelIndex counts the gifts the player's level reaches. Each reached
                            // gift is marked Get, and claimed ones are then overwritten with OK.
                            int levelIndex = 0;
                            for (int i = 0; i < view1.giftList.Count; i++)
                            {
                                if (view1.giftList[i].type <= MeVo.instance.Level)
                                {
                                    view1.setItemStatus(i, StatusReward.Get);
                                    levelIndex++;
                                }
                            }

                            // LevelGiftList is 1-based. A 0 entry is skipped, because subtracting
                            // 1 would wrap the byte.
                            foreach (byte i in ActivityMode.Instance.LevelGiftList)
                            {
                                if (i > 0)
                                    view1.setItemStatus((byte)(i - 1), StatusReward.OK);
                            }

                            // The hint shows when more gifts are reached than claimed. Level 30
                            // with thresholds 10, 20, 30 and 40 reaches 3; with [1,2] claimed, 3 >
                            // 2 and the hint turns on.
                            ActivityMode.Instance.LevelTips = levelIndex > ActivityMode.Instance.LevelGiftList.Count;
                            NGUITools.SetActive(hhhd_dj, ActivityMode.Instance.LevelTips);
                            view1.InitItemList();
                        }
                        break;
                    case 6:
                        //达人有礼
                        view1 = viewDic[1000003];
                        // After a claim, the item is marked OK and the hint is rebuilt by scanning
                        // statusList for any item still in Get.
                        view1.setItemStatus(ActivityMode.Instance.LevelGiftType - 1, StatusReward.OK);
                        ActivityMode.Instance.LevelTips = false;
                        foreach (StatusReward value in view1.statusList.Values)
                        {
                            if (value == StatusReward.Get)
                            {
                                ActivityMode.Instance.LevelTips = true;
                                break;
                            }
                        }
                        NGUITools.SetActive(hhhd_dj, ActivityMode.Instance.LevelTips);
                        ActivityItem item1 = view1.itemDic[(byte)(ActivityMode.Instance.LevelGiftType - 1)];
                        break;
                    case 8:
                        //达人有礼
                        view1 = viewDic[1000005];
                        // Same flow as code 5, but against FightPoint, comparing each threshold
                        // after casting it to ulong.
                        if (ActivityMode.Instance.ZhanRewardIsEnd)
                        {
                            tab_zl.SetActive(false);
                            view1.Hide();
                        }
                        else
                        {
                            int fightIndex = 0;
                            for (int i = 0; i < view1.giftList.Count; i++)
                            {
                                if ((ulong)view1.giftList[i].type <= MeVo.instance.FightPoint)
                                {
                                    view1.setItemStatus(i, StatusReward.Get);
                                    fightIndex++;
                                }
                            }
                            foreach (byte i in ActivityMode.Instance.ZhanliGiftList)
                            {
                                if (i > 0)
                                    view1.setItemStatus((byte)(i - 1), StatusReward.OK);
                            }
                            ActivityMode.Instance.ZhanliTips = fightIndex > ActivityMode.Instance.ZhanliGiftList.Count;
                            NGUITools.SetActive(hhhd_zl, ActivityMode.Instance.ZhanliTips);
                            view1.InitItemList();
                        }
                        break;
                    case 9:
                        view1 =
                         viewDic[1000005];
                        // Same as code 6 for fight power: the claimed item turns OK and the hint
                        // reflects any remaining Get.
                        view1.setItemStatus((int)(ActivityMode.Instance.ZhanliGiftType - 1), StatusReward.OK);
                        ActivityMode.Instance.ZhanliTips = false;
                        foreach (StatusReward value in view1.statusList.Values)
                        {
                            if (value == StatusReward.Get)
                            {
                                ActivityMode.Instance.ZhanliTips = true;
                                break;
                            }
                        }
                        NGUITools.SetActive(hhhd_zl, ActivityMode.Instance.ZhanliTips);
                        ActivityItem fightItem = view1.itemDic[(byte)(ActivityMode.Instance.ZhanliGiftType - 1)];
                        break;
                    //绑定脸书
                    case 11:
                        view1 = viewDic[1000006];
                        // Once the bind reward is no longer Not, the panel and tab are removed and
                        // the grid is closed up.
                        if (ActivityMode.Instance.BindAccountRewardState != BindAcountAwardType.Not)
                        {
                            view1.Hide();
                            tab_bind.SetActive(false);
                            tabGrid.Reposition();
                        }
                        break;
                    case 12:
                    case 13:
                        //fb邀请活动
                        view1 = viewDic[1000010];
                        // Codes 12 and 13 share this path. Both refresh the invite count and item
                        // states, but only 12 rebuilds the item list.
                        descLabel.text = LanguageManager.GetWord("ActivityView_1400") + ActivityMode.Instance.InviteNum;
                        descLabelDown.text = string.Empty;
                        for (int i = 0; i < view1.giftList.Count; i++)
                        {
                            // FbInviteRewards is indexed in step with giftList, so it needs at
                            // least as many entries. With InviteNum 5, thresholds 3, 5, 10 and
                            // states [0,1,1]: item 0 becomes OK, item 1 becomes Get, and item 2 is
                            // left as it was.
                            if (ActivityMode.Instance.FbInviteRewards[i].state == 0)
                            {
                                view1.setItemStatus(i, StatusReward.OK);
                            }
                            else if (view1.giftList[i].type <= ActivityMode.Instance.InviteNum)
                            {
                                view1.setItemStatus(i, StatusReward.Get);
                            }
                        }
                        if (code != 13)
                        {
                            view1.InitItemList();
                        }
                        break;
                    case 17:
                        List<PCustomDataType.PGoodsSimple> reward = ActivityMode.Instance.list_hpflReward;
                        // Uses return rather than break, so a null list ends the whole handler.
                        if (reward == null)
                        {
                            return;
                        }
                        // Fills at most 4 slots, named "right_hp/0" to "right_hp/3". A slot is
                        // filled only when a reward exists for it.
                        for (int i = 0; i < reward.Count && i < 4; i++)
                        {
                            ItemContainer rewardItem = NGUITools.FindChild(gameObject, "right_hp/" + i).AddComponent<ItemContainer>();
                            rewardItem.initContainer();
                            rewardItem.setGoods(reward[i].id, 0, true);
                            rewardItem.setItemCount(reward[i].count, true, false, false);
                            rewardItem.SetBind(reward[i].bind);
                            rewardItem.updateGoodsSprite();
                        }

                        // State 0 and state 1 show the tab and panel, each with its own button
                        // text. Any other state hides both.
                        switch (ActivityMode.Instance.hpflState)
                        {
                            case 0:
                                btn_hpGet.label.text = LanguageManager.GetWord("ActivityView_1900");
                                tab_hp.SetActive(true);
                                hpflObj.SetActive(true);
                                tabGrid.Reposition();
                                break;
                            case 1:
                                tab_hp.SetActive(true);
                                hpflObj.SetActive(true);
                                tabGrid.Reposition();
                                btn_hpGet.label.text = LanguageManager.GetWord("ActivityView_2000");
                                break;
                            default:
                                tab_hp.SetActive(false);
                                hpflObj.SetActive(false);
                                tabGrid.Reposition();
                                break;
                        }
                        break;
                    case 7:
                        break;
                    // Rebuilds the gift-return tabs from ListGiftReturn.
                    case 19:
                        updateGiftReturnTog();
                        break;
                    //回归活动
                    case 20:
                        // An empty ReturnLandingList leaves tab_hg hidden. Only element 0 feeds
                        // the panel, which is also the only entry the tab branch reads.
                        if (ActivityMode.Instance.ReturnLandingList.Count > 0)
                        {
                            tab_hg.SetActive(true);
                            tabGrid.Reposition();
                            view1 = viewDic[10000];
                            view1.SetReturnLandingData(ActivityMode.Instance.ReturnLandingList[0]);
                            //初始化的tips显示判断刷新调用回归判断之后的判断
                            NGUITools.SetActive(hhhd_hg, ActivityMode.Instance.CheckReturnLandingGiftTips());

                        }
                        break;
                    case 21:
                        if (ActivityMode.Instance.ReturnLandingList.Count > 0)
                        {
                            view1 = viewDic[10000];
                            // ReturnLandingGiftDay 0 means nothing has been claimed yet. A claim
                            // marks that day and gift type OK.
                            if (ActivityMode.Instance.ReturnLandingGiftDay == 0)
                            {
                                //未领取过礼包
                                break;
                            }
                            //设置领取后的状态
                            view1.setItemStatus(ActivityMode.Instance.ReturnLandingGiftDay - 1, ActivityMode.Instance.ReturnLandingGiftType, StatusReward.OK);
                            ActivityMode.Instance.loginLimitTimeReward = null;
                            // Both stored claim values are reset, so a repeated event does not
                            // mark the same item again.
                            ActivityMode.Instance.ReturnLandingGiftDay = 0;
                            NGUITools.SetActive(hhhd_hg, ActivityMode.Instance.CheckReturnLandingGiftTips());
                        }
                        break;
                    case 22:
                        break;
                }
            }
            //老板提出的每日礼包活动
            else if (sender == CActivityMode.Instance)
            {
                // CActivityMode codes 1, 2 and 3 each only set the tips sprite of one tab from the
                // model's flag.
                switch (code)
                {
                    //每日礼包
                    case 1:
                        NGUITools.SetActive(tip_dailyGift, CActivityMode.Instance.dailyGiftTip);
                        break;
                    //月卡活动1
                    case 2:
                        NGUITools.SetActive(tip_monthlyCard, CActivityMode.Instance.monthlyCardTip);
                        break;
                    case 3:
                        NGUITools.SetActive(tip_growthFund, CActivityMode.Instance.growthFundTip);
                        break;
                    default:
                        break;
                }
            }
        }

        void updateGiftReturnTog()
        {
            // Keeps a pool of cloned tabs. A null list returns without touching the tabs that
            // already exist.
            List<PCustomDataType.PCostReturnGift> vos = ActivityMode.Instance.ListGiftReturn;
            if (vos == null)
            {
                return;
            }
            // Loops to the larger count. With 4 entries and 2 pooled tabs: tabs 0 and 1 are
            // updated, and 2 and 3 are cloned. With 3 entries and 5 pooled: tabs 0 to 2 are
            // updated, and 3 and 4 are hidden.
            int max = System.Math.Max(vos.Count, listGiftReturnTog.Count);
            for (int i = 0; i < max; i++)
            {
                if (i >= listGiftReturnTog.Count)
                {
                    // 创建tog
                    GameObject tmpGo = NGUITools.AddChild(tabGrid.gameObject, tab_gonggao.gameObject);
                    // Clones are copies of the notice tab template, so they share its look and
                    // toggle setup.
                    listGiftReturnTog.Add(tmpGo);
                    // 设置信息
                    setGiftReturnTogInfo(tmpGo, vos[i]);
                }
                else if (i >= vos.Count)
                {
                    // 隐藏
                    listGiftReturnTog[i].SetActive(false);
                }
                else
                {
                    // 设置信息
                    setGiftReturnTogInfo(listGiftReturnTog[i], vos[i]);
                }
            }
            tabGrid.Reposition();
        }

        void setGiftReturnTogInfo(GameObject go, PCustomDataType.PCostReturnGift vo)
        {
            // Each activation renames the tab from its id and recaches its text, so a pooled tab
            // can serve a different id on the next rebuild.
            go.SetActive(true);
            go.name = GIFT_RETURN_TAG + vo.id;
            // The cached description is shown by the tab branch. It is the activity text plus a
            // start-to-end time range on a second line.
            dicDesc[vo.id] = vo.desc
                + "\n" + LanguageManager.GetWord("ActivityView_1300")
                + TimeUtil.GetTimeYyyymmddHhmm(vo.startTime) + "-" + TimeUtil.GetTimeYyyymmddHhmm(vo.endTime);
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.tag;
            go.GetComponent<UIToggle>().onStateChange = CheckBoxStateChange;
            dicGiftReturn[vo.id] = NGUITools.FindInChild<UISprite>(go, "hhhd");
            // The hint is only ever turned on here, never off. CheckBoxStateChange turns it off
            // per tab and clears the shared flag once every hint is off.
            if (ActivityMode.IsShowGiftReturnTips)
            {
                NGUITools.SetActive(dicGiftReturn[vo.id], true);
            }
        }

        /// <summary>
        /// 在线奖励是否全部领取
        /// </summary>
        /// <returns></returns>
        public bool CheckAllGet()
        {
            // Returns true only when OnlineGiftList has 6 or more entries. A null list counts as
            // false.
            if (ActivityMode.Instance.OnlineGiftList == null ||
                ActivityMode.Instance.OnlineGiftList.Count < 6)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 打开窗口之后发送消息
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            // Sends all the data requests. The replies arrive later through UpdateHandler.
            ActivityMode.Instance.ApplyReturnLandingInfo();
            ActivityMode.Instance.ApplyLoginLimitTimeInfo();
            ActivityMode.Instance.ApplyDayInfo();
            ActivityMode.Instance.ApplyOnlineGiftInfo();
            ActivityMode.Instance.ApplyLevelGiftInfo();
            ActivityMode.Instance.ApplyZhanliGiftInfo();
            ActivityMode.Instance.ApplyFbInviteInfo();
            ActivityMode.Instance.SendhpflInfo();
            // showGongGao runs before updateGiftReturnTog, and both add clones to tabGrid. When
            // notices exist, showGongGao also sets defType to GongGao, and that value matches no
            // selection branch below.
            showGongGao();
            updateGiftReturnTog();

            // This waiting view is closed by UpdateHandler code 3.
            WaitingView.Instance.OpenView(true, null);

            //提示活动
            NGUITools.SetActive(tip_dailyGift, CActivityMode.Instance.dailyGiftTip);
            // Tips are taken from CActivityMode's current flags at open time. Later changes come
            // in through UpdateHandler.
            NGUITools.SetActive(tip_monthlyCard, CActivityMode.Instance.monthlyCardTip);
            NGUITools.SetActive(tip_growthFund, CActivityMode.Instance.growthFundTip);
            //引导需要的!
            switch (defType)
            {
                case ActivityType.LOGIN:
                    break;
                case ActivityType.LEVEL:
                    // Tab selection is handed to vp_Timer with zero delay rather than done inside
                    // this call. The other cases do the same, and several use ForceSetValueTrue.
                    vp_Timer.In(0f,
                         delegate ()
                         {
                             tab_dj.value = true;
                         }
                     );
                    break;
                case ActivityType.ONLINE:
                    break;
                case ActivityType.TEST_PAYBACK:
                    break;
                case ActivityType.GongGao:
                    break;
                case ActivityType.ZhanLi:
                    break;
                case ActivityType.LoginLimitTime:
                    break;
                case ActivityType.FbInvite:
                    break;
                case ActivityType.Award:
                    vp_Timer.In(0f,
                       delegate ()
                       {
                           tab_mrjl.ForceSetValueTrue();
                       }
                   );
                    break;
                case ActivityType.Gift:
                    vp_Timer.In(0f,
                      delegate ()
                      {
                          tab_gift.ForceSetValueTrue();
                      }
                  );
                    break;
                case ActivityType.Tree:
                    vp_Timer.In(0f,
                      delegate ()
                      {
                          tab_tree.ForceSetValueTrue();
                      }
                  );
                    break;
                case ActivityType.MonthlyCard:
                    vp_Timer.In(0f,
                      delegate ()
                      {
                          tab_monthlyCard.ForceSetValueTrue();
                      }
                  );
                    break;
                case ActivityType.GrowthFund:
                    break;
                case ActivityType.EightDay:
                    vp_Timer.In(0f,
                      delegate ()
                      {
                          tab_seven_day.ForceSetValueTrue();
                      }
                  );
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 关闭界面之前的逻辑
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            // Closes the invitation and follow views and each singleton sub-view, so none stays
            // open after this screen.
            invitationCode.Hide();
            attentionWX.Hide();
            GiftReturnView.Instance.CloseView();
            LoginAwardView.Instance.CloseView();
            LoginSevenDayView.Instance.CloseView();
            DailyGiftView.Instance.CloseView();
            MonthlyCardView.Instance.CloseView();
            GrowthFundView.Instance.CloseView();
            MoneyTreeView.Instance.CloseView();
        }
        /// <summary>
        /// TAB选项卡集体切换
        /// </summary>
        /// <param name="state"></param>
        private void CheckBoxStateChange(bool state)
        {
            // Only the toggle being turned on is handled. Calls for a toggle turning off do
            // nothing.
            if (state)
            {
                // Resets the description style that the weixin branch changes.
                descLabel.fontSize = 18;
                descLabel.pivot = UIWidget.Pivot.Left;
                // UIToggle.current identifies which toggle fired, because every tab shares this
                // callback.
                curTab = UIToggle.current;
                // All singleton sub-views are closed first. The branch below then opens at most
                // one of them.
                GiftReturnView.Instance.CloseView();
                LoginAwardView.Instance.CloseView();
                LoginSevenDayView.Instance.CloseView();
                DailyGiftView.Instance.CloseView();
                MonthlyCardView.Instance.CloseView();
                GrowthFundView.Instance.CloseView();
                MoneyTreeView.Instance.CloseView();

                // Hidden on every switch. Only the fb invite branch shows it again.
                fbInviteObj.SetActive(false);

                if (curTab == tab_yq)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);

                }
                else if (curTab == tab_gift)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    DailyGiftView.Instance.OpenView();

                }
                else if (curTab == tab_monthlyCard)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    MonthlyCardView.Instance.OpenView();

                }
                else if (curTab == tab_growthFund)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    GrowthFundView.Instance.OpenView();
                }
                else if (curTab == tab_mrjl)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    LoginAwardView.Instance.OpenView();
                } else if (curTab == tab_tree) {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    MoneyTreeView.Instance.OpenView();
                } else if (tab_seven_day == curTab)
                {
                    LoginSevenDayView.Instance.OpenView();
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                }
                else if (curTab == tab_hg)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    // Reads ReturnLandingList[0], so this relies on tab_hg being shown only by
                    // code 20 when the list is not empty. Dates are coloured cyan through inline
                    // colour tags.
                    string info = LanguageManager.GetWord("ActivityView_2800") + string.Format("[00FFFF]{0}[-]", TimeUtil.GetTimeYyyymmdd2(ActivityMode.Instance.ReturnLandingList[0].startTime)
                        + LanguageManager.GetWord("ActivityView_2900") + TimeUtil.GetTimeYyyymmdd2(ActivityMode.Instance.ReturnLandingList[0].endTime) + "\n");

                    string tipInfo = string.Format(LanguageManager.GetWord("ActivityView_3000"), string.Format("[00FFFF]{0}[-]", TimeUtil.GetTimeYyyymmdd2(ActivityMode.Instance.ReturnLandingList[0].leaveTime)), string.Format("[00FFFF]{0}[-]", ActivityMode.Instance.ReturnLandingList[0].leaveLvl));
                    descLabel.text = info + tipInfo + ActivityMode.Instance.ReturnLandingList[0].desc;
                    ActivityRewardView view = viewDic[10000];
                    // The background drag is pointed at this panel, and the view then scrolls to
                    // the first claimable item.
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_dj)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    ActivityRewardView view = viewDic[1000003];
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_zl)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1100");
                    ActivityRewardView view = viewDic[1000005];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    MoveToNextCanGet(view);
                }
                else if (curTab == tab_payback)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    paybackScrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "right_payback/panel");
                    descLabel.text = LanguageManager.GetWord("ActivityView_800");
                    descLabelDown.text = LanguageManager.GetWord("ActivityView_4300");
                    NGUITools.SetActive(hhhd_payback, false);
                    // Visiting the tab marks payback as seen, so the hint is not turned back on at
                    // the next Init.
                    ActivityMode.Instance.isTestModeSee = true;
                }
                else if (curTab == tab_wx)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.fontSize = 22;
                    descLabel.pivot = UIWidget.Pivot.Center;
                    // The weixin tab uses a larger, centred description. The next tab switch
                    // restores the defaults.
                    descLabel.text = ActivityMode.Instance.WeixinGift.top;
                    NGUITools.FindInChild<UILabel>(weixinObj, "time").text = (TimeUtil.GetTimeYyyymmdd2(ActivityMode.Instance.WeixinGift.startTime) + "~"
                        + TimeUtil.GetTimeYyyymmdd2(ActivityMode.Instance.WeixinGift.endTime));
                    NGUITools.FindInChild<UILabel>(weixinObj, "rule").text = ActivityMode.Instance.WeixinGift.rule;
                    NGUITools.FindInChild<UILabel>(weixinObj, "way").text = ActivityMode.Instance.WeixinGift.way;

                    // Fills up to 3 item slots. AddMissingComponent keeps a repeated selection
                    // from stacking ItemContainer components.
                    for (int i = 0; i < 3 && i < ActivityMode.Instance.WeixinGift.goods.Count; ++i)
                    {
                        ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(weixinObj, "items/" + i)).initContainer();
                        item.setGoods(ActivityMode.Instance.WeixinGift.goods[i].id, 0, true);
                        item.setItemCount(ActivityMode.Instance.WeixinGift.goods[i].count, true, false, false);
                        item.SetBind(ActivityMode.Instance.WeixinGift.goods[i].bind);
                        item.updateGoodsSprite();
                    }

                    NGUITools.SetActive(hhhd_wx, false);
                    ActivityMode.Instance.isWeiXinSee = true;
                }
                else if (curTab == tab_bind)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1500");
                    ActivityRewardView view = viewDic[1000006];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    scrollView.scrollView.ResetPosition();
                    // Item 0 is set to Get every time this tab is selected.
                    view.setItemStatus(0, StatusReward.Get);
                    view.InitItemList();
                }
                else if (curTab == tab_fbinvite)
                {
                    // The share and invite head is shown only for this tab, and the description
                    // shows the current invite count.
                    fbInviteObj.SetActive(true);
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(true);
                    descLabel.text = LanguageManager.GetWord("ActivityView_1600") + ActivityMode.Instance.InviteNum;

                    ActivityRewardView view = viewDic[1000010];
                    scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                    scrollView.scrollView.ResetPosition();
                    view.InitItemList();
                }
                else if (curTab == tab_hp)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                    hpflObj.SetActive(true);
                }
                else if (tab_gzwx == curTab)
                {
                    gongGaoObj.SetActive(false);
                    descObj.SetActive(false);
                }
                else if (listGiftReturnTog.Contains(curTab.gameObject))
                {
                    // 获得回归活动id
                    uint id = uint.Parse(curTab.gameObject.name.Split('_')[1]);

                    // 活动消息
                    GiftReturnView.Instance.ActivityId = id;

                    // The id comes from the tab name that setGiftReturnTogInfo set, and it selects
                    // both the description and the hint sprite.
                    descObj.SetActive(true);

                    descLabel.text = dicDesc[id];

                    GiftReturnView.Instance.OpenView();

                    // 消除通知
                    NGUITools.SetActive(dicGiftReturn[id], false);

                    // 设置滚动条
                    scrollView.scrollView = GiftReturnView.Instance.gameObject.GetComponent<UIScrollView>();

                    // After this tab's hint is hidden, all gift-return hints are checked. When
                    // none remain active, the shared flag is cleared, so later rebuilds do not
                    // turn them on again.
                    bool noTips = true;
                    foreach (KeyValuePair<uint, UISprite> kv in dicGiftReturn)
                    {
                        if (kv.Value.gameObject.activeSelf)
                        {
                            noTips = false;
                        }
                    }
                    if (noTips)
                    {
                        ActivityMode.IsShowGiftReturnTips = false;
                    }
                }
                else if (tabGongGao != null && System.Array.IndexOf(tabGongGao, curTab) >= 0)
                {
                    // Notice tabs are named by their order value, which is parsed back to ushort
                    // to fetch the notice.
                    for (int i = 0; i < tabGongGao.Length; i++)
                    {
                        if (curTab == tabGongGao[i])
                        {
                            // Restores the clip offset and scroll position recorded in
                            // showGongGao, so each notice opens at its top.
                            scrollPanel.clipOffset = Initpos;
                            activityScrollview.transform.position = InitScrollPos;
                            descObj.SetActive(false);
                            gongGaoObj.SetActive(true);
                            PCustomDataType.PActivityNotice notice = ActivityMode.Instance.GetGongGaoInfo(ushort.Parse(curTab.name));
                            lblTitle.text = notice.title;
                            lblGongGao.text = notice.content;
                            break;
                        }
                    }
                }
                //右侧限时礼包的切换
                else
                {
                    // Any other toggle is looked up among the cloned time-limited tabs. A toggle
                    // that matches none of the branches changes nothing on the right side.
                    foreach (KeyValuePair<uint, UIToggle> pair in ActivityTabList)
                    {
                        if (curTab == pair.Value)
                        {
                            gongGaoObj.SetActive(false);
                            descObj.SetActive(true);
                            descLabel.text = ActivityMode.Instance.loginActivityList[pair.Key].desc;
                            ActivityRewardView view = viewDic[(int)pair.Key];
                            scrollView.scrollView = view.view.GetComponent<UIScrollView>();
                            MoveToNextCanGet(view);
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only forwards to the base view. The overload below sets defType first.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
        }
        public void OpenView(ActivityType type)
        {
            // defType must be set before opening, because HandleAfterOpenView reads it. It is
            // never reset, so a later OpenView() without a type reuses the last value.
            defType = type;
            OpenView();
        }
        /// <summary>
        /// 压缩领取活动界面的长度
        /// </summary>
        /// <param name="view">任何一个已经就绪的物体</param>
        private void MoveToNextCanGet(ActivityRewardView view)
        {
            // Finds the first item in Get state and scrolls the panel to it. With no such item,
            // nothing moves.
            UIPanel panel = view.view.GetComponentInChildren<UIPanel>();
            // Records the clip centre in the parent's space before the panel moves.
            Vector3 t = panel.transform.localPosition + new Vector3(panel.clipOffset.x, panel.clipOffset.y);
            foreach (ActivityItem item in view.itemDic.Values)
            {
                if (item.status == StatusReward.Get)
                {
                    const int iOffset = 130;
                    Vector3[] temp;
                    // worldCorners[1] is the panel's top-left corner. Only the vertical distance
                    // to the item is kept.
                    Vector3 back = item.transform.position - (temp = panel.worldCorners)[1];
                    back.x = 0;
                    back.z = 0;
                    // Moving the panel by that distance brings the item level with the top edge.
                    panel.transform.position -= back;
                    // Then the panel is shifted down by half of iOffset, 65 units, so the item
                    // sits below the edge.
                    back = panel.transform.localPosition;
                    back.y -= iOffset * 0.5f;
                    panel.transform.localPosition = back;

                    // Setting clipOffset to the recorded centre minus the new position keeps the
                    // clip region in place. Example: if the panel moved to local y 200, clipOffset
                    // y becomes -200, so the content scrolls while the window stays still.
                    panel.clipOffset = t - panel.transform.localPosition;
                    break;
                }
            }
        }
        /// <summary>
        ///记录配置表的公告信息初始化的时候
        /// </summary>
        private void showGongGao()
        {
            // Removes any notice tabs from an earlier opening before building new ones.
            if (tabGongGao != null)
            {
                for (int i = 0; i < tabGongGao.Length; i++)
                {
                    if (tabGongGao[i] != null)
                    {
                        // Destroy waits for the frame's end; hidden now, the grid skips them.
                        tabGongGao[i].gameObject.SetActive(false);
                        GameObject.Destroy(tabGongGao[i].gameObject);
                    }
                }
                tabGongGao = null;
            }
            // Builds one tab per notice from gongGaoMsg.
            if (ActivityMode.Instance.isGongGao)
            {
                Proto.GiftActivityNoticeMsg_29_40 info = ActivityMode.Instance.gongGaoMsg;
                tabGongGao = new UIToggle[info.info.Count];
                for (int i = 0; i < info.info.Count; i++)
                {
                    GameObject go = GameObject.Instantiate(tab_gonggao);
                    go.gameObject.transform.parent = tabGrid.transform;
                    go.gameObject.transform.localPosition = Vector3.zero;
                    go.gameObject.transform.localScale = Vector3.one;
                    UIToggle gift = go.GetComponent<UIToggle>();
                    if (gift != null)
                    {
                        gift.SetActive(true);
                        // The order value becomes the tab name, which the notice branch parses to
                        // look up content.
                        gift.name = info.info[i].order.ToString();
                        gift.onStateChange = CheckBoxStateChange;
                        tabGongGao[i] = gift;
                        NGUITools.FindInChild<UILabel>(gift.gameObject, "name").text = info.info[i].tag;
                    }
                }
                // Selects the first notice on open.
                tabGongGao[0].value = true;
                //因为界面 有公告存在的情况下 内容必然比较多 那么默认拥护当前拥挤的界面
                defType = ActivityType.GongGao;
                // Records the starting scroll state that each notice selection restores.
                Initpos = scrollPanel.clipOffset;
                InitScrollPos = activityScrollview.gameObject.transform.position;
            }
            else
            {
                // With no notices, the template tab and the notice panel are both hidden.
                tab_gonggao.SetActive(false);
                gongGaoObj.SetActive(false);
            }
            tabGrid.Reposition();
        }
        private void setTabTrue()
        {
            // Selects the first active tab among daily award, level and fight power, checked in
            // that order.
            UIToggle[] l = new UIToggle[3] { tab_mrjl, tab_dj, tab_zl };
            for (int i = 0; i < l.Length; i++)
            {
                if (l[i].gameObject.activeSelf)
                {
                    l[i].value = true;
                    break;
                }
            }
        }
        /// <summary>
        /// 好友邀请按键
        /// </summary>
        /// <param name="go"></param>
        public void inviteOnClick(GameObject go)
        {
            // 没有获得缓存的fb好友列表
            if (ActivityMode.Instance.InvitableFbfriends == null)
            {
                //发送获得fb好友列表
                MySDKManager.extFunc("getInvitableFriends", string.Empty);
            }
            else
            {
                // When no invitable friend list is cached, the native SDK is asked for one through
                // extFunc. Otherwise the friend list view opens.
                FbFriendListView.Instance.OpenView();
            }
        }
        /// <summary>
        /// 分享line
        /// </summary>
        /// <param name="go"></param>
        public static void lineShareOnClick(GameObject go)
        {
            // Sends a JSON payload whose content field holds the player's invite code, formatted
            // into localized text, to the SDK's line-share function.
            JsonData jd = new JsonData();
            jd["content"] = string.Format(LanguageManager.GetWord("ActivityView_2100"), ActivityMode.Instance.ICode.myCode);
            MySDKManager.extFunc("lineshare", JsonMapper.ToJson(jd));
        }
        /// <summary>
        /// 分享確認fb分享
        /// </summary>
        /// <param name="go"></param>
        public static void fbshareOnClick(GameObject go)
        {
            // Builds the fb share payload: localized title, explain text with the invite code,
            // description, a target page and an image link.
            JsonData jd = new JsonData();
            jd["title"] = LanguageManager.GetWord("ActivityView_2300");
            jd["explain"] = string.Format(LanguageManager.GetWord("ActivityView_2400"), ActivityMode.Instance.ICode.myCode);
            jd["desc"] = LanguageManager.GetWord("ActivityView_2500");
            jd["toUrl"] = "http://www.share.example/html/game/";
            jd["imageUrl"] = "https://www.share.example/uploads/allimg/160427/94224_1719383611.png";
            MySDKManager.extFunc("fbshare", JsonMapper.ToJson(jd));
        }

        void onHpflClick(GameObject go)
        {
            // State 0 opens hpflUrl when it is not empty, then sends the claim. State 1 only sends
            // the claim. Any other state does nothing.
            switch (ActivityMode.Instance.hpflState)
            {
                case 0: //领取

                    if (!string.IsNullOrEmpty(ActivityMode.Instance.hpflUrl))
                    {
                        Application.OpenURL(ActivityMode.Instance.hpflUrl);
                    }

                    ActivityMode.Instance.SendGethpflReward();
                    break;
                case 1: //已领取，再领一次
                    ActivityMode.Instance.SendGethpflReward();
                    break;
            }

        }


        void closeOnClick(GameObject obj)
        {
            // Gives the same result as the close button's lambda in Init.
            CloseView();
        }
    }
}
