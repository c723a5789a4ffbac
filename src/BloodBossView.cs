/*
 * Drives a boss-challenge panel. On open it shows the remaining attempts, builds a list of boss
 * entries sorted by monster id, selects a default entry and asks BloodBossControl for fresh boss
 * info. Data events from BloodBossModel, BloodMode, GoodsMode and ActivityMode all go to
 * DataUpdated, which redraws the counts, the list and the selected entry's detail pane.
 * curSelectIndex holds the selected entry's id, parsed from the list item's name, and click
 * handling, detail refresh and the challenge button all share it. Update reruns the respawn
 * countdown once per second of real time. The add button either uses a ticket from the bag or
 * opens a purchase dialog, and the dialog's returned object is animated into the ticket area once
 * the model reports the added attempt.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Blood;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.Public.Message;
using UnityEngine;
using XLua;

/// <summary>
/// 血脉试炼
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class BloodBossView : BaseView<BloodBossView>
{
    /// <summary>
    /// Real-time stamp of the last countdown refresh. Update compares against it so UpdateCopyCD
    /// runs about once per second, and HandleAfterOpenView and ShowCopyList reset it.
    /// </summary>
    private float timer = 0;
    
    private GameObject go_markRoot;
    /// <summary>
    /// Selection marker. OnCopyItemBtnClick reparents it onto the clicked list item, and
    /// HandleBeforeCloseView moves it back under go_markRoot.
    /// </summary>
    private GameObject go_copyMark;
    private GameObject temp_copyItem;
    private UIScrollView sv_copy;
    private UIGrid grid_copy;
    private GameObject go_info;
    private UILabel lab_desc;
    private Button btn_challenge;
    private UILabel lab_title;
    private UILabel lab_conditionTitle;
    private UILabel lab_condition;
    private UILabel lab_lvl;
    private UILabel lab_awardTitle;
    private GameObject temp_awardItem;
    private UIScrollView sv_award;
    private UIGrid grid_award;
    private GameObject go_tickets;
    private Button btn_add;
    private UISprite sp_ticketIcon;
    private UILabel lab_ticketNum;
    private UILabel lab_resetDesc;
    private Button btn_setting;
    private UILabel lab_setting;
    private UILabel lab_score;
    private UILabel buyTips;
    /// <summary>
    /// Id of the selected list entry, parsed from the item's GameObject name. A value of 0 means
    /// nothing is selected, which skips detail refreshes and the challenge action.
    /// </summary>
    private uint curSelectIndex = 0;
    /// <summary>
    /// Goods id of the ticket item, read once in AfterInit. A value of 0 disables the use-from-bag
    /// path in OnTicketsAddBtnClick.
    /// </summary>
    private uint ticketsId;
    public override int panelID
    {
        get { return 364; }
    }
    #region override

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    public override bool IsLazyUI
    {
        get { return true; }
    }

    /// <summary>
    /// Resolves every widget by hierarchy path, so the paths must match the prefab. A missing node
    /// makes later dereferences such as sv_copy.gameObject or btn_setting.FindInChild throw here.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        go_markRoot = FindChild("go_markRoot");
        go_copyMark = NGUITools.FindChild(go_markRoot, "go_funcMark");
        temp_copyItem = FindChild("go_copy/temp_item");
        sv_copy = FindInChild<UIScrollView>("go_copy/sv_");
        grid_copy = NGUITools.FindInChild<UIGrid>(sv_copy.gameObject, "grid_");
        go_info = FindChild("go_info");
        lab_desc = NGUITools.FindInChild<UILabel>(go_info, "go_award/lab_desc");
        btn_challenge = NGUITools.FindInChild<Button>(go_info, "btn_challenge");
        btn_challenge.onClick            = OnChallengeBtnClick;
        lab_title = NGUITools.FindInChild<UILabel>(go_info, "go_title/lab_title");
        lab_conditionTitle = NGUITools.FindInChild<UILabel>(go_info, "go_condition/lab_title");
        lab_condition = NGUITools.FindInChild<UILabel>(go_info, "go_condition/lab_condition");
        lab_awardTitle = NGUITools.FindInChild<UILabel>(go_info, "go_award/lab_title");
        lab_lvl = NGUITools.FindInChild<UILabel>(go_info, "go_condition/lab_lvl");
        temp_awardItem = NGUITools.FindChild(go_info, "go_award/list/temp_awardItem");
        sv_award = NGUITools.FindInChild<UIScrollView>(go_info, "go_award/list/sv_");
        grid_award = NGUITools.FindInChild<UIGrid>(sv_award.gameObject, "grid_");
        go_tickets = NGUITools.FindChild(go_info, "go_tickets");
        btn_add = NGUITools.FindInChild<Button>(go_tickets, "btn_add");
        buyTips = NGUITools.FindInChild<UILabel>(go_tickets, "buyTips");
        sp_ticketIcon = NGUITools.FindInChild<UISprite>(go_tickets, "sp_icon");
        lab_ticketNum = NGUITools.FindInChild<UILabel>(go_tickets, "lab_num");
        btn_add.onClick              = OnTicketsAddBtnClick;
        lab_resetDesc = NGUITools.FindInChild<UILabel>(go_info, "lab_resetDesc");
        btn_setting = FindInChild<Button>("go_setting");
        lab_setting = btn_setting.FindInChild<UILabel>("lab_setting");
        lab_score = NGUITools.FindInChild<UILabel>(go_info, "go_condition/lab_score");
    }

    /// <summary>
    /// Chooses between two tip texts. If a ticket is in the bag and no attempts remain, tip 100 is
    /// shown. Otherwise tip 200 is shown only when attempts are used up and purchases remain, where
    /// remaining purchases is config 1041 num[0][1] minus the times already bought. For example, a
    /// limit of 5 with 3 bought leaves 2, so the tip shows once remaining attempts reach 0.
    /// </summary>
    private void ShowBuyTips()
    {
            var ticket = Singleton<BloodBossModel>.Instance.GetCostGoodsId();
            if (ticket != 0 && (Singleton<GoodsMode>.Instance.getGoodsCountInBag(ticket) > 0)&& Singleton<BloodBossModel>.Instance.GetRemainTimes() <= 0)
            {
                buyTips.text = LanguageManager.GetWord("BloodBossView_100");
                // The background is sized after the text is set, so that buyTips.width reflects
                // the new text: label width plus 30 px padding, at a fixed height of 42.
                NGUITools.FindInChild<UISprite>(buyTips.gameObject, "bg").SetDimensions(buyTips.width + 30,42);
                NGUITools.SetActive(buyTips, true);
            }
            else
            {

                var miscDic = BaseDataMgr.instance.GetDataById<SysMiscClient>(1041);
                var buyTimes = (int) miscDic.num[0][1];
                var dCanBuyTimes = buyTimes - Singleton<BloodBossModel>.Instance.GetBuyTimes();
                buyTips.text = LanguageManager.GetWord("BloodBossView_200");
                NGUITools.FindInChild<UISprite>(buyTips.gameObject, "bg").SetDimensions(buyTips.width + 30,42);
                NGUITools.SetActive(buyTips, Singleton<BloodBossModel>.Instance.GetRemainTimes() <= 0 && dCanBuyTimes > 0);
            }
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        sv_copy.GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
        btn_setting.onClick = OnSettingBtnClick;
        // The ticket id is taken from the model here, before any open, and reused for every
        // add-button click and bag check.
        ticketsId = Singleton<BloodBossModel>.Instance.GetCostGoodsId();
    }

    /// <summary>
    /// 处理多语言
    /// </summary>
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_resetDesc.text = "[fff5df]每天[129f31]4点[-]重置次数";
        lab_setting.text = "提醒设置";
    }
    
    /// <summary>
    /// 打开提醒设置界面
    /// </summary>
    /// <param name="go"></param>
    private void OnSettingBtnClick(GameObject go)
    {
        Singleton<BossResurgenceRemindSettingView>.Instance.OpenView(BossRemindMode.BossType.BloodBoss);
    }
    
    /// <summary>
    /// 刷新额外添加次数条目的红点
    /// </summary>
    private void UpdateAddHHHD()
    {
        btn_add.FindChild("hhhd").SetActive_EX(Singleton<BloodBossModel>.Instance.GetRemainTimes() == 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(Singleton<BloodBossModel>.Instance.GetCostGoodsId()) != 0);
    }
    protected override bool CheckOpen()
    {
        return true;
    }

    /// <summary>
    /// The order matters. The countdown timer resets first. The list is built from cached model
    /// data before ShowDefaultCopy, because that method finds grid children by name. The network
    /// request comes next, and its reply returns through DataUpdated.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        timer = Time.realtimeSinceStartup;
        base.HandleAfterOpenView();
        ShowRemainTimes();
        ShowCopyList(Singleton<BloodBossModel>.Instance.GetCurList());
        ShowDefaultCopy();
        Singleton<BloodBossControl>.Instance.RequestBloodBossInfo();
        UpdateAddHHHD();
    }

    /// <summary>
    /// Destroys any pending purchased-item object and clears listen, so a late model update cannot
    /// start the fly-in animation. It also resets the selection and parks the marker back under
    /// go_markRoot, so the marker is not left on a pooled list item.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        
        if(temp_!=null){GameObject.DestroyImmediate(temp_);}
        temp_ = null;
        listen = false;
        curSelectIndex = 0;
        UtilsHelper.AddChild(go_markRoot.transform, go_copyMark.transform, false);
        base.HandleBeforeCloseView();
    }

    public override void Destroy()
    {
        ClearResRef();
        base.Destroy();
    }

    private void ClearResRef()
    {
    }

    #endregion

    #region net resp

    /// <summary>
    /// All four sources share DataUpdated. CancelUpdateHandler must remove exactly these four
    /// subscriptions.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<BloodBossModel>.Instance.dataUpdated += DataUpdated;
        Singleton<BloodMode>.Instance.dataUpdated  += DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated  += DataUpdated;
        Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<BloodBossModel>.Instance.dataUpdated -= DataUpdated;
        Singleton<BloodMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<Com.Game.Module.Activity.ActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    /// <summary>
    /// Branches on sender and code. BloodBossModel with code 0 refreshes the counts, the list and
    /// the selected detail. BloodMode with code 2 does the same and also picks the default entry
    /// again. Any GoodsMode event refreshes the counts, and UPDATE_GOODS also refreshes the detail.
    /// While isNumAdd is set, the model-driven count refresh is skipped and left to the animation
    /// step below.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<BloodBossModel>.Instance && code == 0)
        {
            if (!Singleton<BloodBossModel>.Instance.isNumAdd)
            {
                ShowRemainTimes();
            }

            ShowCopyList(Singleton<BloodBossModel>.Instance.GetCurList());
            if (curSelectIndex != 0)
            {
                ShowInfo(curSelectIndex);
            }
        }
        else if (sender == Singleton<BloodMode>.Instance && code == 2)
        {
            if (!Singleton<BloodBossModel>.Instance.isNumAdd)
            {
                ShowRemainTimes();
            }

            ShowCopyList(Singleton<BloodBossModel>.Instance.GetCurList());
            ShowDefaultCopy();
        }
        else if (sender == Singleton<Com.Game.Module.Role.GoodsMode>.Instance)
        {
            ShowRemainTimes();
            if (code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
            {
                if (curSelectIndex != 0)
                {
                    ShowInfo(curSelectIndex);
                }
            }
        }

        // Runs once per purchase, because listen is set only by the purchase dialog callback and
        // cleared here. If the dialog returned an object, it flies from its position to the add
        // button over 0.2 s while shrinking to 0.2 scale. Otherwise one ticket is used from the
        // bag.
        if (Singleton<BloodBossModel>.Instance.isNumAdd&&listen)
        {
            if (temp_ != null)
            {
                temp_.SetActive_EX(true);
                TweenUtils.AddTweenPositionComponent(temp_, temp_.transform.localPosition, btn_add.transform.localPosition, 0.2f, true, UITweener.Method.EaseIn);
                TweenUtils.AddTweenScaleComponent(temp_, Vector3.one, Vector3.one*0.2f, 0.2f, true);
                // After the 0.2 s tween, the deferred ShowRemainTimes updates the count. The null
                // check covers an object already destroyed by closing the view.
                vp_Timer.In(0.2f, () => {ShowRemainTimes();  if(temp_!=null){GameObject.DestroyImmediate(temp_);} temp_=null;}); 
            }
            else Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(ticketsId), 1);
            listen = false;
        }
        UpdateAddHHHD();
    }

    #endregion

    #region button resp

    /// <summary>
    /// 购买次数
    /// </summary>
    /// <param name="go"></param>
    GameObject temp_ = null;
    bool listen = false;
    /// <summary>
    /// With a ticket in the bag, one is used at once. Otherwise ConfirmView3 opens with the current
    /// buy count and config 1041, and its callback hands back an object that is hidden and
    /// reparented under go_tickets so DataUpdated can animate it later.
    /// </summary>
    private void OnTicketsAddBtnClick(GameObject go)
    {
        if (ticketsId != 0 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(ticketsId) > 0)
        {
            Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(ticketsId), 1);
        }
        else
        {
            Singleton<ConfirmView3>.Instance.InitOpenView(Singleton<BloodBossModel>.Instance.GetBuyTimes(), 1041,0,null, 
                (GameObject obj) =>
                {
                    listen  = true;
                    temp_ = obj;
                    if (temp_ != null)
                    {
                        temp_.SetActive_EX(false);
                        // The world position is converted into go_tickets space before
                        // reparenting, so after the scale reset the object still sits where the
                        // dialog showed it.
                        var vec = go_tickets.transform.InverseTransformPoint(temp_.transform.position);
                        temp_.transform.SetParent(go_tickets.transform,true);
                        temp_.transform.localScale = Vector3.one;
                        temp_.transform.localPosition = vec;
                    }
                });
        }
    }

    /// <summary>
    /// 切换副本按钮响应
    /// </summary>
    /// <param name="go"></param>
    private void OnCopyItemBtnClick(GameObject go)
    {
        // ShowCopyList names each item after its monster id, which is then used as the
        // SysBossFight key. On a non-numeric name, TryParse sets curSelectIndex to 0 and nothing
        // else happens.
        if (uint.TryParse(go.name, out curSelectIndex))
        {
            // Moves the shared marker onto the tapped item with unit scale and zero position and
            // rotation.
            UtilsHelper.AddChild(go.transform, go_copyMark.transform, true, Vector3.one, Vector3.zero, Vector3.zero);
            ShowInfo(curSelectIndex);
        }
    }

    /// <summary>
    /// 挑战
    /// </summary>
    /// <param name="go"></param>
    private void OnChallengeBtnClick(GameObject go)
    {
        // IsCan lets the player enter page.map directly. Otherwise the checks run in order:
        // attempts remaining, boss info present, respawn finished, player level at least
        // page.enter, and equipment score at least page.score. Failing checks show their own
        // error.
        if (curSelectIndex != 0)
        {
            var page = BaseDataMgr.instance.GetDataById<SysBossFight>(curSelectIndex);
            if (page != null)
            {
                if (Singleton<BloodBossModel>.Instance.IsCan(page.monster))
                {
                    Singleton<com.game.module.map.MapMode>.Instance.changeScene(page.map, true);
                }
                else if (Singleton<BloodBossModel>.Instance.GetRemainTimes() > 0)
                {
                    var bossSimple = Singleton<BloodBossModel>.Instance.GetBossInfo(page.monster);
                    if (bossSimple != null)
                    {
                        // Server time in milliseconds is divided by 1000 to compare in seconds.
                        // For example, rebornTime 1000 and 995000 ms give 5 s remaining, which
                        // shows the cooldown message.
                        var remainSeconds = bossSimple.rebornTime - ServerTime.GetMilliSecond() / 1000;
                        if (bossSimple.rebornTime == 0 || remainSeconds <= 0)
                        {
                            if (MeVo.instance.Level >= page.enter)
                            {
                                if (Singleton<BloodMode>.Instance.GetAllEquipScore() >= page.score)
                                {
                                }
                                else
                                {
                                    MessageManager.ShowError("血脉装备战力不满足要求");
                                }
                            }
                            else
                            {
                                MessageManager.ShowError("等级不满足要求");
                            }
                        }
                        else
                        {
                            MessageManager.ShowError(LanguageManager.GetWord("BloodBossView_Challenge_CDing1_Desc"));
                        }
                    }
                    else
                    {
                        MessageManager.ShowError("数据异常");
                    }
                }
                else
                {
                    MessageManager.ShowError(LanguageManager.GetWord("BloolBossView_Challenge_NotTimes_Desc"));
                }
            }
        }
    }
        #endregion
        #region show

    private void ShowRemainTimes()
    {
        //剩余挑战次数
        lab_ticketNum.text = string.Format("[fff5df]剩余次数:{0}", Singleton<BloodBossModel>.Instance.GetRemainTimes());
        // Refreshes the buy tip together with the count, so every count update also re-evaluates
        // the tip's visibility.
        ShowBuyTips();
    }

    /// <summary>
    /// 展示场景列表
    /// </summary>
    /// <param name="resetSV">是否重置scrollview</param>
    private void ShowCopyList(List<SysBossFight> list, bool resetSV = true)
    {
        // Items are pooled. Existing grid children are reused in order, new ones are cloned from
        // temp_copyItem only when the list is longer, and leftovers are hidden at the end.
        if (resetSV)
        {
            sv_copy._Reset_(Vector3.up * 7);
        }
        var index = 0;
        if (list != null)
        {
            // Sorts the passed list in place by monster id, ascending.
            list.Sort(delegate(SysBossFight x, SysBossFight y) { return x.monster < y.monster ? -1 : 1; });
            for (int i = 0; i < list.Count; i++)
            {
                Transform temp;
                if (index < grid_copy.transform.childCount)
                {
                    temp = grid_copy.transform.GetChild(index);
                    temp.gameObject.SetActive_EX(true);
                }
                else
                {
                    var obj = GameObject.Instantiate(temp_copyItem);
                    temp = obj.transform;
                    UtilsHelper.AddChild(grid_copy.transform, temp, true);
                    // Only newly cloned items get the click handler and drag component; reused
                    // ones keep theirs.
                    obj.GetComponent<Button>().onClick = OnCopyItemBtnClick;
                    NGUITools.AddMissingComponent<UIDragScrollView>(obj);
                }
                index++;
                // The name carries the monster id that OnCopyItemBtnClick, ShowDefaultCopy and
                // UpdateCopyCD read back.
                temp.name = list[i].monster.ToString();
                // The name is white when the player's level meets page.enter and red otherwise,
                // followed by the required level.
                NGUITools.FindInChild<UILabel>(temp.gameObject, "lab_lv").text = ((MeVo.instance.Level >= list[i].enter?"[ffffff]":"[DB0606]")+list[i].name) + "  "+ list[i].enter+"级";
                var bossSimple = Singleton<BloodBossModel>.Instance.GetBossInfo(list[i].monster);
                var tex = NGUITools.FindInChild<UISprite>(temp.gameObject, "tex_icon");

                var bg = NGUITools.FindInChild<UISprite>(temp.gameObject, "bg");
                var monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(list[i].monster);
                tex.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                // Appends the digit 1 to the icon id as text, so an icon of 2005 becomes sprite
                // name "20051".
                tex.spriteName = monster !=null?monster.icon.ToString()+1:string.Empty;
                // show_reward3 is indexed by job minus 1, so fewer than 3 entries hide the item.
                // For example, job 2 reads index 1.
                if ((list[i].show_reward3.Length < 3))
                {
                    NGUITools.FindChild(temp.gameObject, "item").SetActive(false);
                }
                else
                {
                    var item = NGUITools.FindChild(temp.gameObject, "item").AddMissingComponent<ItemContainer>().initContainer();
                    item.setGoods(list[i].show_reward3[MeVo.instance.job - 1], 0, true);
                    item.updateGoodsSprite();
                }
                var lastTime = NGUITools.FindInChild<UILabel>(temp.gameObject, "lab_times");
                // No info or a rebornTime of 0 shows the entry in colour with no countdown.
                // Otherwise the icon and background are greyed and the countdown shown.
                if (bossSimple == null || bossSimple.rebornTime == 0)
                {
                    if (tex.IsGray)
                    {
                        tex.IsGray = false;
                        bg.IsGray = false;
                    }

                    lastTime.text = string.Empty;
                }
                else
                {
                    if (!tex.IsGray)
                    {
                        tex.IsGray = true;
                        bg.IsGray = true;
                    }

                    // Computes minutes and seconds within the hour. For example, a deta of 3725
                    // gives min 2 and sec 5, shown as "2:5". A deta of 0 or less clears the label.
                    long deta = bossSimple.rebornTime - ServerTime.Instance.Timestamp;
                    if (deta > 0)
                    {
                        long min = deta % 3600 / 60;
                        long sec = deta % 3600 % 60;
                        min = min > 0 ? min : 0;
                        sec = sec > 0 ? sec : 0;
                        lastTime.text = min + ":" + sec;
                    }
                    else
                    {
                        lastTime.text = string.Empty;
                    }
                }
            }
        }

        // Hides the surplus children, counting down from the last until only index children remain
        // in use.
        var len = grid_copy.transform.childCount;
        while (index < len)
        {
            grid_copy.transform.GetChild(--len).gameObject.SetActive_EX(false);
        }

        grid_copy.Reposition();
        // Resets the timer so the first per-second countdown refresh comes a full second after a
        // rebuild.
        timer = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Walks the active list items only, and leaves items without boss info untouched. When any
    /// countdown has run out, it requests fresh boss info and returns at once. The reply's
    /// DataUpdated then rebuilds the list, including the items not yet visited.
    /// </summary>
    private void UpdateCopyCD()
    {
        //更新气泡列表cd
        if (grid_copy.transform.childCount > 0)
        {
            for (int i = 0; i < grid_copy.transform.childCount; i++)
            {
                var temp = grid_copy.transform.GetChild(i);
                if (temp.gameObject.activeSelf)
                {
                    // Parse throws on a non-numeric name. Active items carry monster-id names set
                    // by ShowCopyList.
                    uint id = uint.Parse(temp.name);
                    var page = BaseDataMgr.instance.GetDataById<SysBossFight>(id);
                    if (page != null)
                    {
                        var bossSimple = Singleton<BloodBossModel>.Instance.GetBossInfo(page.monster);
                        if (bossSimple != null)
                        {
                            var lastTime = NGUITools.FindInChild<UILabel>(temp.gameObject, "lab_times");
                            if (bossSimple.rebornTime == 0)
                            {
                                lastTime.text = string.Empty;
                            }
                            else
                            {
                                long deta = bossSimple.rebornTime - ServerTime.Instance.Timestamp;
                                if (deta > 0)
                                {
                                    long min = deta % 3600 / 60;
                                    long sec = deta % 3600 % 60;
                                    min = min > 0 ? min : 0;
                                    sec = sec > 0 ? sec : 0;
                                    lastTime.text = string.Empty + min + ":" + sec;
                                }
                                else
                                {
                                    Singleton<BloodBossControl>.Instance.RequestBloodBossInfo();
                                    lastTime.text = string.Empty;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 每帧的逻辑
    /// </summary>
    public override void Update()
    {
        base.Update();
        // Uses real time, so the countdown refresh keeps running when time scale is changed.
        if (Time.realtimeSinceStartup - 1 >= timer)
        {
            timer = Time.realtimeSinceStartup;
            UpdateCopyCD();
        }
    }

    /// <summary>
    /// 展示默认场景信息
    /// </summary>
    private void ShowDefaultCopy()
    {
        // Scans the whole list and keeps the last entry that passes IsCan. It falls back to the
        // first grid child, and with no children it hides the detail pane.
        var list = Singleton<BloodBossModel>.Instance.GetCurList();
        uint def = 0;
        if (list != null && list.Count > 0)
        {
            foreach (var page in list)
            {
                if (Singleton<BloodBossModel>.Instance.IsCan(page.monster))
                {
                    def = page.monster;
                }
            }
        }

        Transform temp = null;
        if (def != 0)
        {
            temp = grid_copy.transform.Find(def.ToString());
        }

        if (temp == null)
        {
            if (grid_copy.transform.childCount > 0)
            {
                temp = grid_copy.transform.GetChild(0);
            }
        }

        if (temp != null)
        {
            // Selects through the click handler so the marker and detail pane update exactly as on
            // a tap.
            OnCopyItemBtnClick(temp.gameObject);
            if (temp.GetSiblingIndex() > 4)
            {
            }
        }
        else
        {
            go_info.SetActive_EX(false);
        }
    }

    /// <summary>
    /// 展示副本信息
    /// </summary>
    private void ShowInfo(uint id)
    {
        // An unknown id hides the pane. Otherwise the level and score requirements are shown dark
        // when met and red when not.
        var page = BaseDataMgr.instance.GetDataById<SysBossFight>(id);
        if (page != null)
        {
            go_info.SetActive_EX(true);
            lab_title.text = string.Format("< {0} >", page.name);
            lab_conditionTitle.text = LanguageManager.GetWord("BloodBossView_Condition_Title");
            var score = Singleton<BloodMode>.Instance.GetAllEquipScore();
            lab_score.text = "[402d27]" + score.ToString();
            lab_lvl.text = MeVo.instance.Level >= page.enter ? "[402d27]" + page.enter : "[ff0000]" + page.enter;
            lab_condition.text = score >= page.score ? "[402d27]" + page.score : "[ff0000]" + page.score;
            lab_awardTitle.text = LanguageManager.GetWord("BloodBossView_Award_Title");
            // Only the first show_reward drop group is listed. Award items are pooled the same way
            // as the list entries.
            var item = BaseDataMgr.instance.GetDropItems(page.show_reward[0]);
            var itemIndex = 0;

            if (item != null)
            {
                for (int i = 0; i < item.Length; i++)
                {
                    Transform temp;
                    if (itemIndex < grid_award.transform.childCount)
                    {
                        temp = grid_award.transform.GetChild(itemIndex);
                        temp.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        var obj = GameObject.Instantiate(temp_awardItem);
                        temp = obj.transform;
                        UtilsHelper.AddChild(grid_award.transform, temp, true);
                    }
                    itemIndex++;
                    var itemContainer = temp.gameObject.AddMissingComponent<ItemContainer>();
                    itemContainer.initContainer();
                    // Each drop entry holds a goods id at index 0 and a count at index 1. The
                    // count label shows only for amounts above 1.
                    itemContainer.setGoods(item[i][0], 0, true);
                    itemContainer.SetBind(0);
                    itemContainer.updateGoodsSprite();
                    itemContainer.setTipsActive(true);
                    var lab = temp.Find("lab_num").GetComponent<UILabel>();
                    lab.text = item[i][1] > 1 ? item[i][1].ToString() : string.Empty;
                }
            }


            for (int i = itemIndex; i < grid_award.transform.childCount; i++)
            {
                grid_award.transform.GetChild(i).gameObject.SetActive_EX(false);
            }
            grid_award.Reposition();

            //desc
            lab_desc.text = string.Empty;


        }
        else
        {
            go_info.SetActive_EX(false);
        }
    }

    /// <summary>
    /// Levels 1 to 4 map to their own language keys, and any other value falls back to the CopyLv_0
    /// key.
    /// </summary>
    private string GetCopyLvStr(int lv)
    {
        switch (lv)
        {
            case 1:
                return LanguageManager.GetWord("BloodBossView_CopyLv_1");
            case 2:
                return LanguageManager.GetWord("BloodBossView_CopyLv_2");
            case 3:
                return LanguageManager.GetWord("BloodBossView_CopyLv_3");
            case 4:
                return LanguageManager.GetWord("BloodBossView_CopyLv_4");
            default:
                return LanguageManager.GetWord("BloodBossView_CopyLv_0");
        }
    }

    private string GetCopyBgResName(int lv)
    {
        // Builds the resource name by appending the level, so 3 gives "xmmk_tu3".
        return "xmmk_tu" + lv;
    }

    #endregion
}
