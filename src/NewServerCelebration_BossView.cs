/*
 * Shows the boss activity panel: a horizontally scrolling strip of boss icons, a 3D model of the
 * selected boss, and that boss's reward rows with claim buttons. The strip is built from
 * NewServerActivityMode.GetBossInfo(). Each icon is named after its boss id, so clicks and the
 * default selection can map an icon back to its boss. A click sets curSelectMonsterId, reloads the
 * model and redraws the reward rows. Data-update events rebuild the strip without resetting the
 * scroll and restore either the current selection or a default one. Left/right arrow visibility is
 * recomputed from the scroll offset, clamped between GetMinX and GetMaxX.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Activity;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 伏龙神山boss活动
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class NewServerCelebration_BossView : BaseView<NewServerCelebration_BossView>
{
	#region Model auto generate
	//此区域播管理, 酌情修改, 重新生成ModelClassPanel 
	private UITexture tex_title;
	private UILabel lab_endTime;
	/// <summary>
	/// Icon template cloned whenever the strip needs more items than grid_monster already holds.
	/// </summary>
	private GameObject temp_monsterItem;
	private UIScrollView sv_monster;
	private UIGrid grid_monster;
	private UIPanel panel_monster;
	private Button btn_moveLeft;
	private Button btn_moveRight;
	private GameObject go_awardInfo;
	private GameObject temp_goodsItem;
	private GameObject temp_awardInfo;
	private UIGrid grid_awardInfo;
	private UIScrollView sv_awardInfo;
	private GameObject go_markRoot;
	/// <summary>
	/// Highlight moved under whichever icon is selected; it is parked back under go_markRoot when
	/// the view closes.
	/// </summary>
	private GameObject go_monsterMark;
	/// <summary>
	/// Parent node that receives the loaded boss model in LoadMonsterCallback.
	/// </summary>
	private GameObject go_bossMode;
	//此区域播管理, 酌情修改, 重新生成ModelClassPanel

    public override int panelID
    {
        get
        {
            return 485;
        }
    }
	protected override void Init()
	{
		base.Init();

	//此区域播管理, 酌情修改, 重新生成FindChild_Auto
        tex_title = FindInChild<UITexture>("tex_title");
        lab_endTime = FindInChild<UILabel>("lab_endTime");
        temp_monsterItem = FindChild("list_monster/temp_monsterItem");
        sv_monster = FindInChild<UIScrollView>("list_monster/sv_monster");
        // Drag end only starts a short timed recheck of the arrow buttons, which Update carries
        // out.
        sv_monster.onDragFinished += OnSV_MonsterDragEnd;
        // The panel's view width is the visible width used by GetMinX and ShowLeftRightBtn.
        panel_monster = sv_monster.GetComponent<UIPanel>();
        grid_monster = FindInChild<UIGrid>("list_monster/sv_monster/grid_monster");
        btn_moveLeft = FindInChild<Button>("list_monster/btn_moveLeft");
        btn_moveLeft.onClick = OnLeftBtnClick;
        btn_moveRight = FindInChild<Button>("list_monster/btn_moveRight");
        btn_moveRight.onClick = OnRightBtnClick;
        go_awardInfo = FindChild("go_awardInfo");
        temp_goodsItem = FindChild("go_awardInfo/temp_goodsItem");
        temp_awardInfo = FindChild("go_awardInfo/temp_awardInfo");
        grid_awardInfo = FindInChild<UIGrid>("go_awardInfo/list/grid_awardInfo");
        go_markRoot = FindChild("go_markRoot");
        go_monsterMark = go_markRoot.FindChild("go_monsterMark");
        go_bossMode = FindChild("bossMode");
		//此区域播管理, 酌情修改, 重新生成FindChild_Auto
	}

	protected override void DisposeLangText()
	{
		base.DisposeLangText();
	
	
	}
	#endregion
	#region Data auto generate
	
	#endregion   
	#region 逻辑层
	
	protected override void HandleAfterOpenView()
	{
		base.HandleAfterOpenView();
        // Seeds the once-per-second countdown refresh in Update.
        timer = Time.realtimeSinceStartup;
        // 显示CD
        ShowCD();
        // 显示boss信息
        ShowBossInfo(true);
        ShowDefaultBossInfo();
	}
	
	protected override void HandleBeforeCloseView()
	{
        curSelectMonsterId = 0;
        // Clears the selection and returns the highlight to its root, so the next opening starts
        // with no icon marked.
        UtilsHelper.AddChild(go_markRoot.transform, go_monsterMark.transform, false);
		base.HandleBeforeCloseView();
        
	}

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        
        // Refreshes the strip without resetting its scroll, then redraws the selected boss's
        // rewards, or falls back to the default selection when nothing is selected.
        if (code == 16)
        {
            ShowBossInfo(false);
            if (curSelectMonsterId != 0)
            {
                PCustomDataType.PActBoss bossInfo = Singleton<NewServerActivityMode>.Instance.GetBossInfo(curSelectMonsterId);
                ShowBossInfo(bossInfo, false);
            }
            else
            {
                ShowDefaultBossInfo();
            }
            return;
        }

        // Same refresh, but the current selection is kept only while BossAwardCanGet still holds
        // for it; otherwise ShowDefaultBossInfo picks a boss again.
        if (code == 9)
        {
            ShowBossInfo(false);
            if (curSelectMonsterId != 0)
            {
                if (Singleton<NewServerActivityMode>.Instance.BossAwardCanGet(curSelectMonsterId))
                {
                    PCustomDataType.PActBoss bossInfo2 = Singleton<NewServerActivityMode>.Instance.GetBossInfo(curSelectMonsterId);
                    ShowBossInfo(bossInfo2, false);
                }
                else
                {
                    ShowDefaultBossInfo();
                }
            }
            else
            {
                ShowDefaultBossInfo();
            }
            return;
        }
    }

    /// <summary>
    /// Realtime stamp of the last countdown redraw.
    /// </summary>
    private float timer;
    private void ShowCD()
    {
        int cd = Singleton<NewServerActivityMode>.Instance.CD((uint)panelID);
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd);
    }

    public override void Update()
    {
        base.Update();
        // Redraws the countdown once more than a second has passed since the last redraw, using
        // unscaled realtime.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            // 每秒更新cd显示
            ShowCD();
        }

        // After a drag ends, rechecks the arrows every 0.1 s until two seconds have passed. This
        // covers the strip while it may still be moving after release.
        if (dragEnd && Time.realtimeSinceStartup - dragEndTimer >= 0.1f)
        {
            dragEndTimer = Time.realtimeSinceStartup;
            ShowLeftRightBtn(sv_monster.transform.localPosition);
            if(dragEndTimer >= dragEndTimer_1)
            {
                dragEnd = false;
            }
            
        }
    }

    /// <summary>
    /// Boss id of the selected icon; 0 means none is selected.
    /// </summary>
    private ulong curSelectMonsterId;

    private void OnMonsterItemClick(GameObject go)
    {
        ulong id = 0;
        // Icon objects are named with their boss id in ShowBossInfo(bool), so a name that does not
        // parse is ignored.
        if (ulong.TryParse(go.name, out id))
        {
            UtilsHelper.AddChild(go.transform, go_monsterMark.transform, true);
            curSelectMonsterId = id;
            // 显示模型
            UpdateBossMode();
            PCustomDataType.PActBoss bossInfo = Singleton<NewServerActivityMode>.Instance.GetBossInfo(id);
            ShowBossInfo(bossInfo);
            SysMonsterVo e = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)id);
            // Name and level come from the static monster table, not from the activity data.
            FindInChild<UILabel>("bossName").text = e.name + " Lv." + e.lvl;
        }
    }
    /// <summary>
    /// Count of visible icons. GetMinX and ShowLeftRightBtn use it to work out how wide the strip's
    /// content is.
    /// </summary>
    int monsterNum;
    /// <summary>
    /// Lays out one icon per boss. Existing children of grid_monster are reused by index, and new
    /// ones are cloned only when there are more bosses than children. restSV resets the scroll
    /// first.
    /// </summary>
    void ShowBossInfo(bool restSV = true)
    {
        monsterNum = 0;
        if(restSV)
            ExtendUtils._Reset_(sv_monster);
        List<PCustomDataType.PActBoss> bossInfo = Singleton<NewServerActivityMode>.Instance.GetBossInfo();
        int siblindIndex = 0;
        if (bossInfo != null)
        {
            for (int i = 0; i < bossInfo.Count; i++)
            {
                Transform monsterItem_tr;
                // Only a freshly cloned icon gets the click handler, because reused icons already
                // have it.
                if (i < grid_monster.transform.childCount)
                {
                    monsterItem_tr = grid_monster.transform.GetChild(i);
                    monsterItem_tr.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject itemGo = Object.Instantiate(temp_monsterItem);
                    monsterItem_tr = itemGo.transform;
                    UtilsHelper.AddChild(grid_monster.transform, monsterItem_tr);
                    itemGo.GetComponent<Button>().onClick = OnMonsterItemClick;
                }
                siblindIndex++;
                monsterNum++;
                // The boss id as the name is the key that OnMonsterItemClick parses and
                // ShowDefaultBossInfo looks up with Find.
                monsterItem_tr.name = bossInfo[i].bossId.ToString();
                SysMonsterVo monsterVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)bossInfo[i].bossId);
                if (monsterVo != null)
                {
                    monsterItem_tr.gameObject.FindInChild<UISprite>("icon").atlas = com.game.module.test.Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    monsterItem_tr.gameObject.FindInChild<UISprite>("icon").spriteName = monsterVo.icon+"0";
                }
                else
                {
                    monsterItem_tr.gameObject.FindInChild<UISprite>("icon").spriteName = string.Empty;
                }
                monsterItem_tr.Find("flag").gameObject.SetActive_EX(bossInfo[i].pesonalKill);// 是否亲自击杀
                // The red-dot child shows when at least one of this boss's rewards has state 1.
                monsterItem_tr.Find("hhhd").gameObject.SetActive_EX(bossInfo[i].rewardInfo.Find(x => x.state == 1) != null);// 有可领奖励显示
            }
        }
        // Hides leftover children from the last one down to the first unused index. With 5
        // children and 3 bosses, imax goes 5→4 (hide child 4), then 4→3 (hide child 3), and then
        // the loop stops.
        for (int i = siblindIndex, imax = grid_monster.transform.childCount; i < imax; )
        {
            grid_monster.transform.GetChild(imax = imax - 1).gameObject.SetActive_EX(false);
        }
        grid_monster.Reposition();
        // Arrows are rechecked at the current offset because monsterNum may have changed.
        ShowLeftRightBtn(sv_monster.transform.localPosition);
    }
    
    /// <summary>
    /// The model currently shown; it is disposed before each new load.
    /// </summary>
    public BaseDisplay display;
    void UpdateBossMode()
    {
        if (display != null)
        {
            display.Dispose();
        }
        MonsterVo vo = new MonsterVo();
        // Builds a monster value object just to load the selected boss's model through
        // DisplayCreater; loading finishes in LoadMonsterCallback.
        vo.Type = 400;
        vo.monsterId = Convert.ToUInt32(curSelectMonsterId);
        vo.Name = "monster";
        vo.CurHp = 100000;
        int model = vo.SysMonsterVO.model_radio;
        display = DisplayCreater.CreateMonster(vo, false, LoadMonsterCallback);
    }
    private void LoadMonsterCallback(BaseDisplay display)
    {
        // If the view was closed before the asynchronous load finished, the model is thrown away
        // instead of attached.
        if (!Singleton<NewServerCelebration_BossView>.Instance.IsOpened)
        {
            display.Dispose();
            return;
        }
        display.gameObject.transform.parent = go_bossMode.transform;
        NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("Mode"));
        // Places the model under go_bossMode with a local offset of (0, -150, 0).
        display.AddToUINode(go_bossMode.transform, new Vector3(0f, -100f, 0f) * 1.5f, 70f, 150, -1, null, 345, 0);
    }

    /// <summary>
    /// Selects the first boss returned by GetBossInfo_CanGet, or else the first icon, and scrolls
    /// the strip so that icon is in view.
    /// </summary>
    private void ShowDefaultBossInfo()
    {
        PCustomDataType.PActBoss activityData = Singleton<NewServerActivityMode>.Instance.GetBossInfo_CanGet();
        Transform monsterItem_tr = null;
        if (activityData != null)
        {
            monsterItem_tr = grid_monster.transform.Find(activityData.bossId.ToString());
        }
        if (monsterItem_tr == null && grid_monster.transform.childCount > 0)
            monsterItem_tr = grid_monster.transform.GetChild(0);

        if (monsterItem_tr != null)
        {
            OnMonsterItemClick(monsterItem_tr.gameObject);
            int[] cont = new int[]
            {
                monsterItem_tr.transform.GetSiblingIndex() + 1,
                grid_monster.transform.childCount
            };
            // p is the icon's 1-based position and n is the grid's child count. For p > 2 the
            // strip shifts left by p-2 cells, or by p-3 when p = n, so the last icon is not pushed
            // past the end. Example: p=5, n=8 shifts 3 cells, and p=8, n=8 shifts 5 cells.
            if (cont[0] > 2)
            {
                Vector3 pos = Vector3.zero;
                if (cont[0] == cont[1])
                {
                    pos = Vector3.left * (cont[0] - 3f) * grid_monster.cellWidth;
                }
                else
                {
                    pos = Vector3.left * (cont[0] - 2f) * grid_monster.cellWidth;
                }
                ExtendUtils._MoveTo(sv_monster, pos);
                ShowLeftRightBtn(pos);
                // Starts the timed arrow recheck, as if the user had just finished dragging.
                OnSV_MonsterDragEnd();
            }
            
        }
    }
    void OnAwardGetBtn_Click(GameObject go)
    {
        uint awardIndex = 0;
        // The button is a child of a reward row named with the reward id in ShowBossInfo(PActBoss,
        // bool), so the parent's name is the id.
        if (uint.TryParse(go.transform.parent.name, out awardIndex))
        {
            PCustomDataType.PActBossReward reward = Singleton<NewServerActivityMode>.Instance.GetBossKV(awardIndex);
            if (reward != null)
            {
                // State 0 (shown as "go now") opens guide 497 for the selected boss and closes
                // CompeteActivityView. Any other state sends a claim request for this reward.
                if (reward.state == 0)
                {
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(497, curSelectMonsterId);
                    Singleton<CompeteActivityView>.Instance.CloseView();
                }
                else
                {
                    Singleton<NewServerActivityControl>.Instance.Request_29_128(awardIndex);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when any reward of subtype 1 has state 2, which is the already-claimed state
    /// according to the button labels.
    /// </summary>
    bool Type1Get(List<PCustomDataType.PActBossReward> list)
    {
        foreach (PCustomDataType.PActBossReward item in list)
        {
            SysActivity e = BaseDataMgr.instance.GetDataById<SysActivity>(item.id);
            
            if (e.subtype == 1 && item.state == 2)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Fills the reward rows for one boss, reusing grid_awardInfo children by index. Subtype-1
    /// rewards that are already claimed are skipped. Subtype-2 rewards appear only after a
    /// subtype-1 reward has been claimed, so the second reward takes the first one's place. restSV
    /// is not read.
    /// </summary>
    void ShowBossInfo(PCustomDataType.PActBoss info, bool restSV = true)
    {
        int siblindIndex = 0;
        if (info != null && info.rewardInfo != null)
        {
            bool type1Get = Type1Get(info.rewardInfo);
            
            foreach (PCustomDataType.PActBossReward item in info.rewardInfo)
            {
                SysActivity e = BaseDataMgr.instance.GetDataById<SysActivity>(item.id);
                if (e.subtype == 1 && item.state == 2)
                {
                    continue;
                }
                if (e.subtype == 2 && type1Get == false)
                {
                    continue;
                }
                
                Transform rewardItem_tr;
                if (siblindIndex < grid_awardInfo.transform.childCount)
                {
                    rewardItem_tr = grid_awardInfo.transform.GetChild(siblindIndex);
                    rewardItem_tr.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject itemGo = Object.Instantiate(temp_awardInfo);
                    rewardItem_tr = itemGo.transform;
                    UtilsHelper.AddChild(grid_awardInfo.transform, rewardItem_tr);
                    rewardItem_tr.gameObject.FindInChild<Button>("btn_get").onClick = OnAwardGetBtn_Click;
                }
                siblindIndex++;
                rewardItem_tr.name = item.id.ToString();
                rewardItem_tr.gameObject.FindInChild<UILabel>("lab_title").text = e.name;
                // Subtype 1 text depends on whether the server's first kill happened and whether
                // the killer is the local player. Subtype 2 text only checks the killer. Any other
                // subtype shows the table's description.
                if (e.subtype == 1)
                {
                    if (info.servFirstKill)
                    {
                        if (info.roleId == MeVo.instance.Id)
                            rewardItem_tr.gameObject.FindInChild<UILabel>("lab_desc").text = "[FFEBBF]恭喜你成为本服第一个击杀者，可领取";
                        else
                        {
                            rewardItem_tr.gameObject.FindInChild<UILabel>("lab_desc").text = string.Format("[FFEBBF]BOSS已被[4e9c5f]{0}[-]击杀，全服可领", info.name);
                        }
                    }
                    else
                    {
                        rewardItem_tr.gameObject.FindInChild<UILabel>("lab_desc").text = "[FFEBBF]BOSS首次被本服玩家击败，全服可领";
                    }
                }
                else if (e.subtype == 2)
                {
                    if (info.roleId == MeVo.instance.Id)
                        rewardItem_tr.gameObject.FindInChild<UILabel>("lab_desc").text = "[FFEBBF]恭喜你成为本服第一个击杀者，可领取";
                    else
                    {
                        rewardItem_tr.gameObject.FindInChild<UILabel>("lab_desc").text = string.Format("[FFEBBF]BOSS已被[4e9c5f]{0}[-]击杀，全服可领", info.name);
                    }
                }
                else
                    rewardItem_tr.gameObject.FindInChild<UILabel>("lab_desc").text = "[FFEBBF]" + e.desc;
                Button btn_get = rewardItem_tr.gameObject.FindInChild<Button>("btn_get");
                // 设置灰化特效
                btn_get.isEnabled = item.state != 2;
                btn_get.FindChild("background").SetActive(item.state != 2);
                btn_get.label.text = item.state == 1 ? "[402d27]可领取" : item.state == 2 ? "[d7b488]已领取" : "[402d27]立即前往";
                // 奖励
                ShowAwardItemList(rewardItem_tr.gameObject.FindInChild<UIGrid>("grid_"), item.reward);
            }
        }
        // Hides surplus rows from the end, as in the icon strip.
        for (int i = siblindIndex, imax = grid_awardInfo.transform.childCount; i < imax; )
        {
            grid_awardInfo.transform.GetChild(imax = imax - 1).gameObject.SetActive_EX(false);
        }
        grid_awardInfo.Reposition();
    }

    /// <summary>
    /// Fills one reward row's goods grid, reusing or cloning temp_goodsItem per entry.
    /// ItemContainer is added only if missing, and it is re-initialised on every pass.
    /// </summary>
    void ShowAwardItemList(UIGrid grid, List<PCustomDataType.PGoodsSimple> list)
    {
        int index = 0;
        if(list != null)
        foreach (var item in list)
        {
            Transform item_tr = null;
            if (index < grid.transform.childCount)
            {
                item_tr = grid.transform.GetChild(index);
                item_tr.gameObject.SetActive_EX(true);
            }
            else
            {
                GameObject itemGo = Object.Instantiate(temp_goodsItem);
                item_tr = itemGo.transform;
                UtilsHelper.AddChild(grid.transform, item_tr);
            }
            index++;
            ItemContainer container = item_tr.gameObject.AddMissingComponent<ItemContainer>();
            container.initContainer();
            container.setGoods(item.id, 0);
            // A count of 1 shows no number.
            container.labelNumber.text = item.count == 1 ? string.Empty : item.count.ToString();
            container.updateGoodsSprite();
            container.setTipsActive(true);
            container.SetActive(true);
        }
        for (int i = index, imax = grid.transform.childCount; i < imax; )
        {
            grid.transform.GetChild(imax = imax - 1).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
        // Set after Reposition so that the vertical offset of 10 is not overwritten.
        grid.transform.localPosition = Vector3.up * 10;
    }

    void OnLeftBtnClick(GameObject go)
    {
        // Moves the content right by one cell width, clamped at GetMaxX (0), the leftmost scroll
        // position.
        Vector3 pos = Vector3.right * (sv_monster.transform.localPosition.x + grid_monster.cellWidth);
        float maxX = GetMaxX();
        if (pos.x > maxX)
        {
            pos.x = maxX;
        }
        ExtendUtils._MoveTo(sv_monster, pos);
        ShowLeftRightBtn(pos);
    }

    void OnRightBtnClick(GameObject go)
    {
        // Moves the content left by one cell width, clamped at GetMinX so the last icon stops at
        // the right edge of the view.
        Vector3 pos = Vector3.right * (sv_monster.transform.localPosition.x - grid_monster.cellWidth);
        float minX = GetMinX();
        if (pos.x < minX)
        {
            pos.x = minX;
        }
        ExtendUtils._MoveTo(sv_monster, pos);
        ShowLeftRightBtn(pos);
    }

    /// <summary>
    /// Set by drag end and cleared by Update once dragEndTimer passes dragEndTimer_1.
    /// </summary>
    bool dragEnd = false;
    private float dragEndTimer;
    private float dragEndTimer_1;
    void OnSV_MonsterDragEnd()
    {
        dragEnd = true;
        dragEndTimer = Time.realtimeSinceStartup;
        // Two-second window during which Update keeps rechecking the arrows.
        dragEndTimer_1 = dragEndTimer + 2;
    }

    float GetMaxX()
    {
        return 0;
    }
    /// <summary>
    /// Lowest allowed x offset, equal to the view width minus the content width. Example: view 600,
    /// cell 150 and 6 icons give -300.
    /// </summary>
    float GetMinX()
    {
        return panel_monster.GetViewSize().x - monsterNum * grid_monster.cellWidth;
    }
    /// <summary>
    /// Arrows appear only when the content is wider than the view. Left hides within 5 units of the
    /// max offset, and right hides within 10 units of the min offset. Example: with a min of -300,
    /// an offset of -295 hides the right arrow.
    /// </summary>
    void ShowLeftRightBtn(Vector3 svPos)
    {
        if (monsterNum * grid_monster.cellWidth > panel_monster.GetViewSize().x)
        {
           bool bMaxX = svPos.x >= GetMaxX() - 5f;
            bool bMinX = svPos.x <= GetMinX() + 10f+0;
            btn_moveRight.gameObject.SetActive(!bMinX);
            btn_moveLeft.gameObject.SetActive(!bMaxX);
        }
        else
        {
            btn_moveLeft.gameObject.SetActive_EX(false);
            btn_moveRight.gameObject.SetActive_EX(false);
        }
    }
    #endregion
}
