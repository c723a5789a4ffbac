/*
 * Fills the guild war personal reward panel with three sections. The participation reward comes
 * from misc config 1084, the per-tier fight rewards from misc config 1085, and the kill-count
 * rewards from SysGuildwarRewardPerson rows. Content is built once per view instance on the first
 * open, guarded by inited, which Destroy clears; later opens only reset the scroll view. Each list
 * reuses grid children by index, clones a template for any extra rows and hides leftovers.
 * ShowItems turns drop arrays into item icons.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarPersonAwardView : BaseView<FamilyWarPersonAwardView>
{
    private GameObject temp_goodsItem;
    private GameObject temp_award;
    private GameObject temp_kill;
    private UIScrollView sv_;
    private UITable tab_;
    private GameObject go_join;
    private UIGrid grid;
    private UILabel lab_joinTitle;
    private UISprite sp_killBg;
    private UIGrid grid_fight;

    private UIGrid grid_kill;

    protected override void Init()
    {
        base.Init();
        temp_goodsItem = FindChild("temp_goodsItem");
        temp_award = FindChild("temp_award");
        temp_kill = FindChild("temp_kill");
        sv_ = this.FindInChild<UIScrollView>("list/sv_");
        tab_ = this.FindInChild<UITable>("list/sv_/tab_");        

        go_join = FindChild("list/sv_/tab_/go_join");        
        grid = this.FindInChild<UIGrid>("list/sv_/tab_/go_join/grid_");
        this.lab_joinTitle = this.FindInChild<UILabel>("list/sv_/tab_/go_join/lab_joinTitle");

        this.grid_fight = this.FindInChild<UIGrid>("list/sv_/tab_/go_fight/list/grid_fight");
        this.sp_killBg = this.FindInChild<UISprite>("list/sv_/tab_/go_kill/sp_fightBg");
        this.grid_kill = this.FindInChild<UIGrid>("list/sv_/tab_/go_kill/list/grid_fight");
    }



    protected override void AfterInit()
    {
        base.AfterInit();
        // Fixes the tier row height before any rows are built on open.
        grid_fight.cellHeight = 187.5f;
    }



    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        Show();
    }

    protected override void HandleBeforeCloseView()
    {

        base.HandleBeforeCloseView();
    }

    public override void Destroy()
    {
        // A recreated view starts unbuilt, so Show fills it again.
        inited = false;
        base.Destroy();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }

    private bool inited = false;

    private void Show()
    {
        if (!inited)
        {
            Show0Award();
            ShowFightAward();
            
            inited = true;
        }
        // Runs on every open, so the panel always starts scrolled to the top.
        sv_._Reset_();
    }

    private void Show0Award()
    {
        SysMiscClient dataById = BaseDataMgr.instance.GetDataById<SysMiscClient>(1084);
        // Uses the first drop id num[0][0]; when the config row is missing, ShowItems gets null
        // and hides every item.
        ShowItems(grid, dataById != null ? BaseDataMgr.instance.GetDropItems(dataById.num[0][0]) : null);
    }


    private void ShowFightAward()
    {
        SysMiscClient dataById = BaseDataMgr.instance.GetDataById<SysMiscClient>(1085);

        // Row n of num holds two drop ids: dt[0] fills grid1_ and dt[1] fills grid2_.
        for (int n = 0; n < dataById.num.Length; n++)
        {
            uint[] dt = dataById.num[n];
            Transform child;
            if (n < grid_fight.transform.childCount)
            {
                child = grid_fight.transform.GetChild(n);
                child.gameObject.SetActive_EX(true);
            }
            else
            {
                GameObject go = GameObject.Instantiate(temp_award);
                child = go.transform;
                UtilsHelper.AddChild(grid_fight.transform, child);
            }

            // The tier icon comes from GetDjIcon(n), so row 0 shows dj_3.
            NGUITools.FindInChild<UISprite>(child.gameObject, "area").SetCommon(Singleton<FamilyWarModel>.Instance.GetDjIcon(n));
            ShowItems(child.gameObject.FindInChild<UIGrid>("list/grid1_"), BaseDataMgr.instance.GetDropItems(dt[0]));
            ShowItems(child.gameObject.FindInChild<UIGrid>("list/grid2_"), BaseDataMgr.instance.GetDropItems(dt[1]));
        }
        grid_fight.Reposition();

        #region 击杀奖励
        // Takes every reward row with a nonzero id; the id is shown as the kill count.
        List<SysGuildwarRewardPerson> dataList = BaseDataMgr.instance.GetItems<SysGuildwarRewardPerson>(x => x.id != 0);

        int i = 0;

        if (dataList != null)
        {
            // Background height is 30 + rows × cellHeight + 20; 4 rows of 80 give 370.
            sp_killBg.height = 30 + (int)(dataList.Count * grid_kill.cellHeight) + 20;
            foreach(var v in dataList)
            {
                Transform child;
                if (i < grid_kill.transform.childCount)
                {
                    child = grid_kill.transform.GetChild(i);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_kill);
                    child = go.transform;
                    UtilsHelper.AddChild(grid_kill.transform, child);
                }

                i++;

                child.gameObject.FindInChild<UILabel>("lab_desc").text = string.Format("[925d3c]累计击杀{0}人", v.id);
                ShowItems(child.gameObject.FindInChild<UIGrid>("list/grid_"), BaseDataMgr.instance.GetDropItems(v.drop));
            }
        }

        int j = grid_kill.transform.childCount;
        while (i < j)
        {
            grid_kill.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid_kill.Reposition();
        #endregion
    }

    /// <summary>
    /// Each drop is [itemId, count]; a null array hides all existing cells.
    /// </summary>
    private void ShowItems(UIGrid grid, uint[][] drops)
	{
        int i = 0;
        if(drops != null)
        {
            foreach(var drop in drops)
            {
                Transform child;
                if (i < grid.transform.childCount)
                {
                    child = grid.transform.GetChild(i);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_goodsItem);
                    child = go.transform;
                    UtilsHelper.AddChild(grid.transform, child);
                }

                i++;

                // AddMissingComponent reuses the container already on a recycled cell.
                ItemContainer container = child.gameObject.AddMissingComponent<ItemContainer>();
                container.initContainer();
                container.setGoods(drop[0], 0);
                container.SetBind(0);
                container.updateGoodsSprite();
                container.setTipsActive(true);
                // A count of 1 shows no number.
                container.labelNumber.text = drop[1] == 1 ? string.Empty : drop[1].ToString();
                child.localScale = Vector3.one * 0.8f;

            }
        }

        // Hides cells past the last drop, working down from the end.
        int j = grid.transform.childCount;
        while (i < j)
        {
            grid.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
    }
}
