/*
 * Renders one row of an activity list for either a daily activity or a timed activity, and routes
 * its join and add buttons to the matching game systems. Init must run first to find the child
 * widgets, then one of the public InitData overloads loads the row's fields from its activity
 * record. Both overloads finish by calling the private InitData, which wires the join button,
 * draws the icon and badges, and fills the progress text through UpdateLiveness, and then Show.
 * Update then calls Show and updateAddTips so that button states follow changes in server data.
 */
using com.game.module.Experience;
using com.game.module.test;
using Com.Game.Module.Arena;
using Com.Game.Module.Copy;
using Com.Game.Module.LevelingPlace;
using Com.Game.Module.OffHook;
using Com.Game.Module.Role;
using com.game.module.WorldLeader;
using com.game.module.Tips;
using Assets.Scripts.com.game.module.BloodTask;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.DungeonEnter;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;





/// <summary>
/// The attribute marks the class for XLua stateless hotfix patching. Rows are reused: every
/// InitData call resets the shared fields, which is why both overloads null out the other activity
/// record.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ExperienceItem : ItemRender
{
    /// <summary>
    /// Badge codes read from the record's jb array, numbered from 1 (recommend = 1 through ItemTips
    /// = 8). SetJb ignores any value outside this range.
    /// </summary>
    enum JbType
    {
        recommend = 1,
        singlePlayer,
        teamPlay,
        timeLimited,
        expTips,
        goldTips,
        euiptTips,
        ItemTips
    }

    /// <summary>
    /// Slide-out tween. UpdateLiveness adds it to the row only when a reward is waiting, and the
    /// join click uses it only in that same case.
    /// </summary>
    private TweenPosition tw_P;
    private UILabel findbackTimes; //找回次数
    private UILabel m_name;
    private UISprite m_teamTask;    //组队
    private UISprite m_limitTask;    //限时
    private UILabel m_times;
    private UILabel m_energy;
    private Button m_btnJoin;
    private Button m_btnAdd;
    private GameObject m_btnAdd_hhhd;
    private UILabel m_levelNeed;
    private UILabel m_countDown;
    private ItemContainer m_taskIcon;
    private GameObject m_uiEffect;

    /// <summary>
    /// Exactly one of m_taskDailyVo and m_taskLimitVo is non-null after an InitData call. The join
    /// click and UpdateLiveness use this to tell the row kind.
    /// </summary>
    private uint m_taskID;
    public SysDailyActivityVo m_taskDailyVo;
    public SysCrontabActivity m_taskLimitVo;

    private bool m_isOpen;
    private uint m_isLimit;
    private GameObject m_thisObj;
    /// <summary>
    /// The most activity points this row can give, min(each × m_limitNum, vo.max). For example,
    /// each = 5, a limit of 4 and max = 15 give min(20, 15) = 15.
    /// </summary>
    private int maxGet;
    private int eachGet;
    /// <summary>
    /// Daily limit on attempts. It starts as vo.limit and is replaced by the server's totalTimes
    /// whenever ExperienceMode has an entry for this task. A value of 0 means SetRemain shows the
    /// fallback text and never reports completion.
    /// </summary>
    private uint m_limitNum;
    private string m_timesName;
    private uint m_showRedPoint;
    private string m_icon;
    private int m_color;
    /// <summary>
    /// Badge codes from the record. InitIcon applies them in order, so a later code that uses the
    /// same sprite overrides an earlier one.
    /// </summary>
    private uint[] m_jb;
    private string m_strName;

    private UnityEngine.Color32 c_notOpen = new Color32(35, 112, 218, 255);
    private UnityEngine.Color32 c_grey = new Color32(83, 83, 83, 255);
    private string startStr = LanguageManager.GetWord("ExperienceItem_1000");
    private string str2 = LanguageManager.GetWord("ExperienceItem_1100");

    /// <summary>
    /// The time of the last InitData. Update compares against it and it is not reset there, so
    /// after one second has passed Show and updateAddTips run on every frame until the next
    /// InitData.
    /// </summary>
    private float timer;
    /// <summary>
    /// Whether the player's level reaches the task's open level. Only the timed-activity InitData
    /// assigns it, and Show does nothing while it is false.
    /// </summary>
    private bool m_isLevelOpen;
    public uint TaskID
    {
        get { return m_taskID; }
    }

    public bool ActivityIsOpen
    {
        get { return m_isOpen; }
    }

    /// <summary>
    /// Finds the labels, sprites and buttons by child name under this row. Both InitData overloads
    /// dereference these widgets, so this call must come first. The team and limit badges and the
    /// countdown start hidden until the data calls show them.
    /// </summary>
    public void Init()
    {
        GameObject obj = gameObject;
        this.m_thisObj = obj;
        findbackTimes = NGUITools.FindInChild<UILabel>(obj, "times");
        m_name = NGUITools.FindInChild<UILabel>(obj, "title");
        m_teamTask = NGUITools.FindInChild<UISprite>(obj, "r_jb");
        NGUITools.SetActive(m_teamTask, false);
        m_limitTask = NGUITools.FindInChild<UISprite>(obj, "l_jb");
        NGUITools.SetActive(m_limitTask, false);
        m_energy = NGUITools.FindInChild<UILabel>(obj, "v1");
        m_times = NGUITools.FindInChild<UILabel>(obj, "v0");
        m_levelNeed = NGUITools.FindInChild<UILabel>(obj, "lvl");
        m_countDown = NGUITools.FindInChild<UILabel>(obj, "countdowntime");
        NGUITools.SetActive(m_countDown, false);
        m_btnJoin = NGUITools.FindInChild<Button>(obj, "join");
        m_btnAdd = NGUITools.FindInChild<Button>(obj, "add");
        this.m_btnAdd_hhhd = NGUITools.FindChild(m_btnAdd.gameObject, "hhhd");

        // Adds an ItemContainer to the "item/0" child if it has none, with its own tips turned
        // off. The tap handler set in InitData opens ActivityTips for this row.
        m_taskIcon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "item/0")).initContainer();
        m_taskIcon.setTipsActive(false);

        m_uiEffect = m_btnJoin.FindChild("ui_effect");
    }

    //每日活动初始化
    public void InitData(SysDailyActivityVo vo)
    {
        // Daily-activity setup. It first restores the widgets that the timed overload hides or
        // relabels, then decides whether the add button appears by calling SetAddTimes.
        if (m_btnJoin != null) NGUITools.SetActive(m_btnJoin.label, true);
        NGUITools.SetActive(m_countDown, false);
        NGUITools.SetActive(m_times, true);
        NGUITools.SetActive(m_energy, true);
        m_btnJoin.isEnabled = true;
        
        m_btnAdd.SetActive(SetAddTimes(vo));

        timer = Time.realtimeSinceStartup;

        m_taskLimitVo = null;
        m_taskDailyVo = vo;
        m_taskID = (uint)vo.id;
        eachGet = vo.each;
        m_strName = vo.name;

        m_limitNum = (uint)vo.limit;

        PCustomDataType.PRewardFind findBack = GetFindBaskInfo(vo);

        // The recovery line shows only when a matching recovery entry exists with already > 0.
        // Otherwise it is cleared so a reused row shows nothing.
        findbackTimes.text = findBack != null && findBack.already > 0 ? string.Format("[925d3c](找回次数：[00aeee]{0}[-])", findBack.already) : string.Empty;
        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint)vo.id))
        {
            // The server's totalTimes takes over from the configured limit before maxGet is
            // computed below.
            m_limitNum = Singleton<ExperienceMode>.Instance.Infos[(uint)vo.id].totalTimes;
        }
        m_timesName = vo.times;
        m_showRedPoint = vo.hd;
        m_isLimit = vo.is_limit;
        m_icon = vo.icon;
        m_color = vo.color;
        m_jb = vo.jb;
        maxGet = Mathf.Min(vo.each * (int)m_limitNum, vo.max);

        // When the activity is closed, the join button is hidden and the level line shows the open
        // level with the "开启" suffix instead.
        m_isOpen = Singleton<ExperienceMode>.Instance.CheckActivityIsOpen(vo);

        NGUITools.SetActive(m_levelNeed, !m_isOpen);
        m_btnJoin.SetActive(m_isOpen);

        m_uiEffect.SetActive_EX(false);

        m_taskIcon.onClick = (go) =>
        {
            Singleton<ActivityTips>.Instance.openViewByVO(vo);
        };

        if (!m_isOpen)
        {
            m_levelNeed.text = VoUtils.GetLevelString((uint)OpenLevelLimitManager.GetOpenLevel((int)m_taskID), false)[0] + "开启";
        }
        InitData();
        Show();
    }

    //日常限时活动初始化
    public void InitData(SysCrontabActivity vo)
    {
        // Timed-activity setup. The energy line and the add button are always hidden for these
        // rows, and the times label shows the activity's time text.
        if (m_btnJoin != null) NGUITools.SetActive(m_btnJoin.label, true);
        NGUITools.SetActive(m_countDown, false);
        NGUITools.SetActive(m_energy,false);
        NGUITools.SetActive(m_times, true);
        m_btnAdd.SetActive(false);

        timer = Time.realtimeSinceStartup;

        m_taskDailyVo = null;
        m_taskLimitVo = vo;
        m_taskID = vo.id;
        m_strName = vo.name;
        m_showRedPoint = vo.hd;
        m_isLimit = 1;
        m_icon = vo.icon;
        m_color = vo.color;
        m_jb = vo.jb;
        m_isLevelOpen = OpenLevelLimitManager.GetOpenLevel((int)m_taskID) <= MeVo.instance.Level;

        findbackTimes.text = string.Empty;
        // State codes from GetActivityState as used here: 1 means running (label "参加", enabled,
        // effect shown), 2 means not yet started (label "未开启", enabled, highlight forced on), and
        // any other value gives "已结束" with the button disabled.
        int state = ExperienceMode.GetActivityState(vo.key);

        // Any state of 1 or lower counts as open, but only when the level requirement is met. The
        // join button's visibility depends on the level alone.
        m_isOpen = m_isLevelOpen && state <= 1;

        m_btnJoin.SetActive(m_isLevelOpen);
        NGUITools.SetActive(m_levelNeed, !m_isLevelOpen);
        NGUITools.SetActive(m_energy, false);
        m_btnJoin.label.text = state == 1 ? "参加" : state == 2 ? "未开启" : "已结束";
        m_btnJoin.isEnabled = state == 1 || state == 2;
        m_btnJoin.label.color = Color.white;

        m_uiEffect.SetActive_EX(state == 1);
        if (state == 1)
        {
        }
        else if (state == 2)
        {
            if (m_btnJoin.highLight != null) NGUITools.SetActive(m_btnJoin.highLight, true);
            if (m_btnJoin.disable != null) NGUITools.SetActive(m_btnJoin.disable, false);
        }
        else
        {
            //disable状态
        }
        m_taskIcon.onClick = (go) =>
        {
            Singleton<ActivityTips>.Instance.openViewByVO(vo);
        };

        if (!m_isLevelOpen)
        {
            m_levelNeed.text = VoUtils.GetLevelString((uint)OpenLevelLimitManager.GetOpenLevel((int)m_taskID), false)[0] + "开启";
        }
        m_times.text = "[925d3c]活动时间:[129f31]" + vo.instruction;

        InitData();
        Show();
    }

    /// <summary>
    /// Shared tail of both setups. It installs the join handler before UpdateLiveness runs, so
    /// UpdateLiveness can replace the handler for task 298.
    /// </summary>
    private void InitData()
    {
        // Daily row: a waiting reward (isReward == 1) slides the row 500 units left, and the
        // reward request is sent when the tween ends. Otherwise the click goes to ExperienceView.
        // Timed row: a running activity enters, one not yet started opens its tips, and any other
        // state does nothing.
        this.m_btnJoin.onClick = (GameObject obj) =>
        {
            Singleton<ExperienceView>.Instance.OnItemJobBtnClickCB();
            if (m_taskDailyVo != null)
            {
                if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(m_taskID))
                {
                    PCustomDataType.PLiveness liveness = Singleton<ExperienceMode>.Instance.Infos[m_taskID];
                    if (liveness != null && liveness.isReward == 1)
                    {
                        tw_P.from = new Vector3(0, gameObject.transform.localPosition.y, 0);
                        tw_P.to = new Vector3(-500, gameObject.transform.localPosition.y, 0);
                        tw_P.Begin();
                    }
                    else
                    {
                        Singleton<ExperienceView>.Instance.ItemOnClick(this);
                    }
                }
                else
                {
                    Singleton<ExperienceView>.Instance.ItemOnClick(this);
                }
            }
            else if (m_taskLimitVo != null)
            {
                int state = ExperienceMode.GetActivityState(m_taskLimitVo.key);
                if (state == 1)
                {
                    Singleton<ExperienceView>.Instance.ItemOnClick(this);
                }
                else if (state == 2)
                {
                    Singleton<ActivityTips>.Instance.openViewByVO(m_taskLimitVo);
                }
            }
        };

        InitIcon();

        UpdateLiveness();
        this.m_name.text = m_strName;
    }

    /// <summary>
    /// Looks up the recovery entry whose id equals the record's find_id. It returns null when there
    /// is none, and the caller checks for that.
    /// </summary>
    private PCustomDataType.PRewardFind GetFindBaskInfo(SysDailyActivityVo vo)
    {
        List<PCustomDataType.PRewardFind> list = Singleton<ExperienceMode>.Instance.GetFindBackList();
        PCustomDataType.PRewardFind find = list.Find(o => o.id == vo.find_id);

        return find;
    }

    /// <summary>
    /// Set by SetAddTimes only for activities whose add button needs refreshing each frame (117,
    /// 497, 484). Other activities leave it at 0, and updateAddTips skips 0. The timed overload
    /// does not reset it.
    /// </summary>
    private uint curDailyActivityId = 0;

    //活动增加次数（按钮隐藏和仅限活动使用)
    private bool SetAddTimes(SysDailyActivityVo vo)
    {
        // Binds the add button's handler for the few daily activities that have one and returns
        // whether the button should be visible. For 18 and 513 the button always shows. For 497
        // and 484 it shows only while the cost-item count is non-zero. Every other id hides it.
        curDailyActivityId = 0;
        if (vo.id == 18)//斗技boss
        {
            m_btnAdd.onClick = (go) =>
            {
                Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<ArenaMode>.Instance.myArenaVo.buyTimes, 1042u, 10, null, null, 18);//购买斗技并开启
            };
            return true;
        }
        else if (vo.id == 117)//世界BOSS
        {
            m_btnAdd.onClick = (go) =>
            {
                // If the player holds the ticket item, one is used directly. Otherwise the
                // purchase confirmation opens with the boss's remaining count.
                uint goodsId = Singleton<WorldLeaderMode>.Instance.GetGoodsId();
                if (goodsId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
                {
                    Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(goodsId), 1);
                }
                else
                {
                    Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<WorldLeaderMode>.Instance.bossInfo.remain, 1038u, 8, null, null);//购买世界boss并开启
                }
            };
            curDailyActivityId = 117;
            return true;
        }
        else if (vo.id == 513)//财宝战
        {
            m_btnAdd.onClick = (go) => 
            {
                Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<MiningWarMode>.Instance.info.buyTimes, 1043u, 0, null, null, 511);
            };
            return true;
        }
        else if (vo.id == 497)//暗黑boss
        {
            m_btnAdd.onClick = (go) =>
            {
                // Uses one cost item if the bag has any. Otherwise it opens the guide for getting
                // that item.
                uint goodsId = Singleton<DarkBossModel>.Instance.GetCostGoodId();
                if (goodsId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
                {
                    Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(goodsId), 1);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
                }
            };
            curDailyActivityId = 497;
            return Singleton<DarkBossModel>.Instance.CostItemNum != 0;
        }
        else if (vo.id == 484)//爬塔
        {
            m_btnAdd.onClick = (go) =>
            {
                // The guide opens and one item is used only when the item record exists and has a
                // non-zero direction. Otherwise the click does nothing.
                uint id = 100069;
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                if (item != null && item.direction != 0)
                {
                    UIGuideConst.openByUIGuideID(item.direction, id);
                    Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(id), 1);
                }
            };
            curDailyActivityId = 484;
            return Singleton<CopyMode>.Instance.CostItemNum != 0;
        }
        return false;
    }

    /// <summary>
    /// Runs from Update. For the activities recorded by SetAddTimes it keeps the add button's red
    /// dot, and for 497 and 484 the button itself, in step with the current cost-item count. The
    /// m_taskLimitVo check keeps them hidden when the row was last set up as a timed activity.
    /// </summary>
    private void updateAddTips()
    {
        if (curDailyActivityId == 117)
        {
            m_btnAdd_hhhd.SetActive(Singleton<WorldLeaderMode>.Instance.CostItemNum != 0);
        }
        else if (curDailyActivityId == 497)
        {
            m_btnAdd_hhhd.SetActive(m_taskLimitVo == null && Singleton<DarkBossModel>.Instance.CostItemNum != 0);
            m_btnAdd.SetActive(m_taskLimitVo == null && Singleton<DarkBossModel>.Instance.CostItemNum != 0);
        }
        else if (curDailyActivityId == 484)
        {
            m_btnAdd_hhhd.SetActive(m_taskLimitVo == null && Singleton<CopyMode>.Instance.CostItemNum != 0);
            m_btnAdd.SetActive(m_taskLimitVo == null && Singleton<CopyMode>.Instance.CostItemNum != 0);
        }
    }

    /// <summary>
    /// Sets the icon sprite, then the frame background and border chosen by m_color, with the
    /// border fixed at 96 × 96. It then shows a badge for each jb code.
    /// </summary>
    private void InitIcon()
    {
		NGUITools.FindInChild<UISprite>(this.m_taskIcon.gameObject, ItemContainer.IC_ICON).SetCommon(m_icon.ToString());
        UISprite effect_background = NGUITools.FindInChild<UISprite>(m_taskIcon.gameObject, ItemContainer.IC_EFFECT_BACKGROUND);
        UISprite color_border = NGUITools.FindInChild<UISprite>(m_taskIcon.gameObject, ItemContainer.IC_COLOR_BORDER);
        effect_background.SetCommon(UIUtils.getItemFrameBg(m_color));
        color_border.SetCommon(UIUtils.getItemFrameBorder(m_color));
        color_border.SetDimensions(96, 96);

        foreach (uint jb in m_jb)
        {
            SetJb((JbType)jb);
        }
    }

    /// <summary>
    /// Codes 2 and 3 put a single or team sprite on the right badge. Every other known code uses
    /// the left badge, so when both codes target the same badge the last one wins.
    /// </summary>
    private void SetJb(JbType jbType)
    {
        switch (jbType)
        {
            case JbType.recommend:
                m_limitTask.spriteName = "mall_14";
                NGUITools.SetActive(m_limitTask, true);
                break;
            case JbType.singlePlayer:
                m_teamTask.spriteName = "danren";
                NGUITools.SetActive(m_teamTask, true);
                break;
            case JbType.teamPlay:
                m_teamTask.spriteName = "zudui";
                NGUITools.SetActive(m_teamTask, true);
                break;
            case JbType.timeLimited:
                m_limitTask.spriteName = "xianshi";
                NGUITools.SetActive(m_limitTask, true);
                break;
            case JbType.expTips:
                m_limitTask.spriteName = "mall_52";
                NGUITools.SetActive(m_limitTask, true);
                break;
            case JbType.goldTips:
                m_limitTask.spriteName = "mall_53";
                NGUITools.SetActive(m_limitTask, true);
                break;
            case JbType.euiptTips:
                m_limitTask.spriteName = "mall_54";
                NGUITools.SetActive(m_limitTask, true);
                break;
            case JbType.ItemTips:
                m_limitTask.spriteName = "mall_55";
                NGUITools.SetActive(m_limitTask, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// It first restores the default join-button look (btn_main2, 105 × 48, "参加", no red dot) so a
    /// reused row drops any reward styling. Timed rows stop there.
    /// </summary>
    public void UpdateLiveness()
    {
        UISprite hightlight = NGUITools.FindInChild<UISprite>(m_thisObj, "join/hightlight");
        UISprite background = NGUITools.FindInChild<UISprite>(m_thisObj, "join/background");
        hightlight.spriteName = "btn_main2";
        background.spriteName = "btn_main2";
        hightlight.SetDimensions(105, 48);
        background.SetDimensions(105, 48);
        this.m_btnJoin.label.text = "参加";
        m_btnJoin.FindChild("hhhd").SetActive_EX(false);

        if (m_taskDailyVo == null)
        {
            return;
        }

        int count = 0;
        int value = 0;
        PCustomDataType.PLiveness p = null;
        if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(m_taskID))
        {
            p = Singleton<ExperienceMode>.Instance.Infos[m_taskID];
            count = p.count;
            value = p.value;
            // A non-zero server totalTimes replaces m_limitNum. SetRemain reads this updated
            // value.
            if (p.totalTimes > 0)
            {
                m_limitNum = p.totalTimes;
            }
        }

        // Task 319 shows points earned against maxGet in place of the times line, and a countdown
        // from LevelingPlaceMode. When no message has arrived the countdown shows 00:00:00.
        if (m_taskID == 319)
        {
            NGUITools.SetActive(m_times, false);
            m_energy.text = "[129f31]" + LanguageManager.GetWord("ExperienceItem_400") + (maxGet > 0 ? string.Format("[925d3c]{0}[-]", value + "/" + maxGet) : "[925d3c]" + LanguageManager.GetWord("ExperienceItem_500"));

            string str = Singleton<LevelingPlaceMode>.Instance.Levelmsg != null ? TimeUtil.GetTimeHhmmss(Singleton<LevelingPlaceMode>.Instance.Levelmsg.time) : "00:00:00";

            m_countDown.text = string.Format(LanguageManager.GetWord("LevelingPlace_100"), string.Empty, str);
            NGUITools.SetActive(m_countDown, true);
        }
        else if (m_taskID == 298)
        {
            //自动任务
            m_btnJoin.label.text = string.Empty;
            hightlight.spriteName = "btn_AddS";
            background.spriteName = "btn_AddS";
            hightlight.SetDimensions(52, 52);
            background.SetDimensions(52, 52);
            NGUITools.SetActive(m_times, false);
            NGUITools.SetActive(m_energy, false);
            NGUITools.SetActive(m_btnJoin.label, false);
            m_btnJoin.onClick = (GameObject obj) =>
            {
                Singleton<ExperienceView>.Instance.OnItemJobBtnClickCB();
                UIGuideConst.openByUIGuideID((int)m_taskID);
            };

            string str = Singleton<OffHookMode>.Instance.info != null ? TimeUtil.GetTimeHhmmss((int)Singleton<OffHookMode>.Instance.info.remainTime) : "00:00:00";

            m_countDown.text = string.Format(LanguageManager.GetWord("LevelingPlace_100"), string.Empty, str);
            NGUITools.SetActive(m_countDown, true);
        }
        else
        {
            if (m_taskDailyVo.each == 0)
            {
                m_energy.text = string.Empty;
            }
            else
            {
                m_energy.text = string.Format("[925d3c]每次可获得[129f31]{0}[-]点活跃度", m_taskDailyVo.each);
            }
            // Experience and gold dungeons take their count from DailyDungeonMode. Task 459
            // computes the count from BloodTaskMode and clamps it at 0. Every other task passes
            // the server's used count.
            if (Singleton<DailyDungeonMode>.Instance.IsExpDungeon(m_taskID))
            {
                SetRemain(Singleton<DailyDungeonMode>.Instance.remainExp, p);
            }
            else if (Singleton<DailyDungeonMode>.Instance.IsGoldDungeon(m_taskID))
            {
                SetRemain(Singleton<DailyDungeonMode>.Instance.remainGold, p);
            }
            else if (m_taskID == 459)//赤月巢穴
            {
                int maxNum = Singleton<BloodTaskMode>.Instance.TeamTaskMaxNum;
                int remainNum = maxNum - Singleton<BloodTaskMode>.Instance.TeamTaksNum;
                if (remainNum <= 0)
                {
                    remainNum = 0;
                }
                m_times.text = string.Format("[925d3c]剩余次数: [129f31]{0}/{1}[-]", remainNum, maxNum);
            }
            else
            {
                SetRemain((uint)count, p);
            }

            // A waiting reward changes the label to "领取", after any "已完成" set by SetRemain. It
            // also adds a stopped 0.5 s BounceIn TweenPosition. The tween's end sends the claim
            // for this task and records its id as the claimed one.
            if (p != null && p.isReward == 1)
            {
                this.m_btnJoin.label.text = "领取";
                hightlight.spriteName = "btn_main3";
                background.spriteName = "btn_main3";
                m_btnJoin.FindChild("hhhd").SetActive_EX(true);

                tw_P = NGUITools.AddMissingComponent<TweenPosition>(this.gameObject);
                tw_P.enabled = false;
                tw_P.method = UITweener.Method.BounceIn;
                tw_P.duration = 0.5f;
                EventDelegate.Add(tw_P.OnEnd, () =>
                {
                    Singleton<ExperienceControl>.Instance.Send_53_6(m_taskID);//设置任务已领取
                    Singleton<ExperienceMode>.Instance.isGetRewardId = m_taskID;
                });
            }
        }
    }
    /// <summary>
    /// Refreshes a timed row's button from the current state, using the same label and enable rules
    /// as the timed InitData. Daily rows are not changed here.
    /// </summary>
    private void Show()
    {
        if (!m_isLevelOpen)
        {
            return;
        }

        if (m_taskLimitVo != null)
        {
            int state = ExperienceMode.GetActivityState(m_taskLimitVo.key);
            m_btnJoin.isEnabled = state == 1 || state == 2;
            m_btnJoin.label.text = state == 1 ? "参加" : state == 2 ? "未开启" : "已结束";
            m_btnJoin.label.color = Color.white;
            m_uiEffect.SetActive_EX(state == 1);
        }
    }

    /// <summary>
    /// Polling hook. It starts to act only after at least one second has passed since the last
    /// InitData.
    /// </summary>
    public void Update()
    {
        if (Time.realtimeSinceStartup - timer >= 1)
        {
            Show();
            updateAddTips();
        }
    }

    /// <summary>
    /// Shows m_limitNum − remain out of m_limitNum. For example, a limit of 3 and remain 1 display
    /// "2/3". The subtraction is unsigned, so remain is expected not to exceed the limit. When the
    /// difference reaches 0 the button reads "已完成" and its red dot is hidden.
    /// </summary>
    internal void SetRemain(uint remain, PCustomDataType.PLiveness p)
    {
        this.m_times.text = "[925d3c]剩余次数: " + (m_limitNum > 0 ? string.Format("[129f31]{0}", m_limitNum - remain + "/" + m_limitNum) : "[129f31]" + LanguageManager.GetWord("ExperienceItem_300"));

        if (m_limitNum > 0 && (m_limitNum - remain) == 0)
        {
            m_btnJoin.FindChild("hhhd").SetActive_EX(false);
            m_btnJoin.label.text = "已完成";
        }
    }

    public int time_end;

    public byte curState;
}
