/*
 * Drives the guild boss battle overlay: a damage ranking of guilds, a cheer panel that spends a
 * configured cost for a damage bonus, and an end-of-fight result panel with guild and personal
 * rewards. Init caches the widgets once, and HandleAfterOpenView fills the ranking and cheer
 * panels from GuildBossMode. Later refreshes arrive through GuildBossMode.dataUpdated, which
 * UpdateInfoHandler routes by update code. The result panel's quit buttons and the countdown all
 * call CopyMode.ApplyQuitCopy and set MapMode.changeMapFunc, so that reward icons fly to the HUD
 * after the map changes.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.utils;
using Proto;

namespace Com.Game.Module.Guild.GuildBoss
{
public class GuildBossBattleView : BaseView<GuildBossBattleView>,BattleViewNode
{
    #region Override PROPERTIES
    /// <summary>
    /// Seconds left in the result panel's auto-quit countdown; -1 means no countdown, which is the
    /// value HandleBeforeCloseView restores.
    /// </summary>
    int QuitTime = -1;
    /// <summary>
    /// Gets the type of the layer.
    /// </summary>
    /// <value>The type of the layer.</value>
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }
    #endregion

    #region Override METHOD
    /// <summary>
    /// Ranking list widgets; RankingItemMode is the child named "0" inside the grid and serves as
    /// the template for extra rows.
    /// </summary>
    UIScrollView RankingSc;
    UIGrid RankingGrid;
    GameObject RankingItemMode;
    UILabel lab_pos;
    UILabel lab_count;
    UILabel lab_add;

    /// <summary>
    /// Cheer panel widgets, hidden until the left-side cheer button opens it.
    /// </summary>
    GameObject cheerView;
    UILabel lab_cheerAdd;
    UILabel lab_cheerCount;
    UILabel lab_cost;
    UISprite costIcon;
    UIGrid RewardGrid;
    GameObject RewardItemMode;

    /// <summary>
    /// Result panel widgets, shown only once UpdateResultView runs on a result update.
    /// </summary>
    GameObject resultView;
    UILabel lab_resultPos;
    UILabel lab_resultDamage;
    UILabel lab_resultCount;
    UIGrid guildRewardGrid;
    GameObject guildRewardItemMode;
    GameObject guildReward;
    GameObject guildRewardDesc;
    UILabel NoGuildRewardDesc;
    UIGrid meRewardGrid;
    GameObject meRewardItemMode;
    Button btn_ok;
    Button btn_go;
    /// <summary>
    /// Widget paths are fixed by the prefab. The cheer button's click handler is assigned before
    /// cheerView is looked up, which works only because the handler reads the field when clicked
    /// and not when assigned.
    /// </summary>
    protected override void Init()
    {
        RankingGrid = FindInChild<UIGrid>("left/scrollview/grid");
        RankingItemMode = FindChild("left/scrollview/grid/0");
        lab_pos = FindInChild<UILabel>("left/myGuild/pos");
        lab_count = FindInChild<UILabel>("left/myGuild/count");
        lab_add = FindInChild<UILabel>("left/lab_add");

        FindInChild<Button>("left/btn_cheer").onClick = delegate (GameObject o)
        {
            cheerView.SetActive(true);
        };

        cheerView = FindChild("center");
        cheerView.SetActive(false);
        // Clicking the mask behind the cheer panel closes it without sending anything.
        FindInChild<UIWidgetContainer>("center/mask").onClick = delegate
        {
            cheerView.SetActive(false);
        };
        // The cheer request goes to the server and the panel closes at once; the new bonus and
        // remaining count come back later as an UPDATE_BOSS_CHEER event.
        FindInChild<Button>("center/btn_cheer").onClick = delegate
        {
            Singleton<GuildBossControl>.Instance.send_161_4();
            cheerView.SetActive(false);
        };
        lab_cheerAdd = FindInChild<UILabel>("center/add");
        lab_cheerCount = FindInChild<UILabel>("center/count");
        FindInChild<UILabel>("center/count/desc").text = "剩余助威次数：";
        lab_cost = FindInChild<UILabel>("center/lab_cost");
        costIcon = FindInChild<UISprite>("center/lab_cost/icon");
        RewardGrid = FindInChild<UIGrid>("center/reward/grid");
        RewardItemMode = FindChild("center/reward/grid/0");

        resultView = FindChild("Result");
        resultView.SetActive(false);
        lab_resultPos = FindInChild<UILabel>("Result/pos");
        lab_resultDamage = FindInChild<UILabel>("Result/damage");
        lab_resultCount = FindInChild<UILabel>("Result/count");
        guildRewardGrid = FindInChild<UIGrid>("Result/guildReward/grid");
        guildRewardItemMode = FindChild("Result/guildReward/grid/0");
        meRewardGrid = FindInChild<UIGrid>("Result/meReward/grid");
        meRewardItemMode = FindChild("Result/meReward/grid/0");
        btn_ok = FindInChild<Button>("Result/btn_ok");
        // The quit is requested first and changeMapFunc is set after it; when MapMode invokes that
        // callback, reward icons start flying half a second later.
        btn_ok.onClick = delegate
        {
            CopyMode.Instance.ApplyQuitCopy(false);
            MapMode.Instance.changeMapFunc = delegate {
                vp_Timer.In(0.5f, RewardItemMoveToTarget);
            };
        };
        btn_go = FindInChild<Button>("Result/btn_go");
        // Same quit path as OK, but once the map has changed it also closes every view and opens
        // UI guide 401.
        btn_go.onClick = delegate
        {
            CopyMode.Instance.ApplyQuitCopy(false);
            MapMode.Instance.changeMapFunc = delegate {
				ViewManager.CloseAllView();
				UIGuideConst.openByUIGuideID2(401);
                vp_Timer.In(0.5f, RewardItemMoveToTarget);
            };
        };
        guildReward = FindChild("Result/guildReward");
        guildRewardDesc = FindChild("Result/guildRewardDesc");
        NoGuildRewardDesc = FindInChild<UILabel>("Result/NoGuildRewardDesc");
    }

    void RewardItemMoveToTarget()
    {
        // Animates the guild reward items toward MainView.RewardItems, with that position
        // expressed in the local space of the auction button's transform.
        GameUtils.RewardItemMoveToTarget(GuildBossMode.Instance.CurResultData.familyRewards, Singleton<MainTopRightView>.Instance.btnAuction.transform.InverseTransformPoint(Singleton<MainView>.Instance.RewardItems.transform.position));
    }

    /// <summary>
    /// Grid children are pooled by name: child "i" shows row i, missing children are cloned from
    /// the template, and surplus children are hidden. For example, 5 existing children and 3 ranks
    /// show children 0–2 and hide 3 and 4.
    /// </summary>
    public void UpdateRankingInfo()
    {
        List<PCustomDataType.PFamilyBossRank> rankList = GuildBossMode.Instance.rankList;
        // Looping to the larger of the child count and the data count visits every row to show as
        // well as every stale row to hide.
        int max = RankingGrid.transform.childCount > rankList.Count ? RankingGrid.transform.childCount : rankList.Count;
        for (int i = 0; i < max; i++)
        {
            if (i < rankList.Count)
            {
                GameObject gameObjectChild = RankingGrid.FindChild(i.ToString());
                if (gameObjectChild == null)
                {
                    gameObjectChild = NGUITools.AddChild(RankingGrid.gameObject, RankingItemMode);
                    gameObjectChild.name = i.ToString();
                }
                gameObjectChild.SetActive(true);
                NGUITools.FindInChild<UILabel>(gameObjectChild, "pos").text = rankList[i].rank.ToString();
                NGUITools.FindInChild<UILabel>(gameObjectChild, "name").text = GuildMode.Instance.GetGuildNameIcon(rankList[i].name)[1];
                // Damage of 100000 or more is shown in units of 10000 with the 万 suffix; smaller
                // values are shown in full.
                NGUITools.FindInChild<UILabel>(gameObjectChild, "damage").text = rankList[i].damage >= 100000 ? rankList[i].damage / 10000 + "万" : rankList[i].damage.ToString();
            }
            else
            {
                RankingGrid.FindChild(i.ToString()).SetActive(false);
            }
        }
        RankingGrid.Reposition();
        // myFamilyRank is already a string: a fixed label when unranked, otherwise the number.
        lab_pos.text = GuildBossMode.Instance.myFamilyRank;
        lab_count.text = GuildBossMode.Instance.myFamilyMember.ToString();
    }

    /// <summary>
    /// Reads the config row of the current boss. Each inspire_award entry is a [goods id, count]
    /// pair, and inspire_cost is [currency id, amount].
    /// </summary>
    void InitCheerView()
    {
        SysFamilyBoss vo = BaseDataMgr.instance.GetDataById<SysFamilyBoss>(GuildBossMode.Instance.bossId);;
        int max = RewardGrid.transform.childCount > vo.inspire_award.Length ? RewardGrid.transform.childCount : vo.inspire_award.Length;
        for (int i = 0; i < max; i++)
        {
            if (i < vo.inspire_award.Length)
            {
                GameObject gameObjectChild = RewardGrid.FindChild(i.ToString());
                if (gameObjectChild == null)
                {
                    gameObjectChild = NGUITools.AddChild(RewardGrid.gameObject, RewardItemMode);
                    gameObjectChild.name = i.ToString();
                }
                gameObjectChild.SetActive(true);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObjectChild).initContainer();
                // Rows use the same name-indexed pooling as the ranking grid.
                itemContainer.setGoods(vo.inspire_award[i][0]);
				itemContainer.setItemCount(vo.inspire_award[i][1]);
                itemContainer.updateGoodsSprite();
            }
            else
            {
                RewardGrid.FindChild(i.ToString()).SetActive(false);
            }
        }
        lab_cost.text = vo.inspire_cost[1].ToString();
        // Two currency ids have fixed sprite names; any other id gets its icon from
        // VoUtils.GetMoneyIcon.
        if(vo.inspire_cost[0] == 900001)
        {
            costIcon.spriteName = "icon_ls_1";
        }
        else if(vo.inspire_cost[0] == 900002)
        {
            costIcon.spriteName = "icon_bz_1";
        }
        else
        {
            costIcon.spriteName = VoUtils.GetMoneyIcon(vo.inspire_cost[0]).ToString();
        }

        RewardGrid.Reposition();
        UpdateCheerViewData();
    }

    void UpdateCheerViewData()
    {
        // sumInspire is stored in hundredths of a percent, and the division is integer, so 1550
        // shows as " + 15%". The same bonus text appears on both the battle HUD and the cheer
        // panel.
        lab_add.text = " + " + GuildBossMode.Instance.sumInspire / 100 + "%";
        lab_cheerAdd.text = " + " + GuildBossMode.Instance.sumInspire / 100 + "%";
        lab_cheerCount.text = "    " + GuildBossMode.Instance.remainInspire;
    }

    /// <summary>
    /// Starts the auto-quit countdown, shows the panel, and fills it from
    /// GuildBossMode.CurResultData, which UpdateBossResult stores before raising the update.
    /// </summary>
    void UpdateResultView()
    {
        UpdateQuitTime();
        resultView.SetActive(true);
        FamilyBossResultMsg_161_5 vo = GuildBossMode.Instance.CurResultData;
        lab_resultPos.text = GuildBossMode.Instance.myFamilyRank;
        lab_resultDamage.text = vo.sumDamage >= 100000 ? vo.sumDamage / 10000 + "万" : vo.sumDamage.ToString();
        lab_resultCount.text = vo.memberNum.ToString();
        // With guild rewards, OK shifts left to make room for the go button. With none, OK is
        // centred, go is hidden, and the text states the minimum participant count.
        if (vo.familyRewards.Count > 0)
        {
            int max = guildRewardGrid.transform.childCount > vo.familyRewards.Count ? guildRewardGrid.transform.childCount : vo.familyRewards.Count;
            for (int i = 0; i < max; i++)
            {
                if (i < vo.familyRewards.Count)
                {
                    GameObject gameObjectChild = guildRewardGrid.FindChild(i.ToString());
                    if (gameObjectChild == null)
                    {
                        gameObjectChild = NGUITools.AddChild(guildRewardGrid.gameObject, guildRewardItemMode);
                        gameObjectChild.name = i.ToString();
                    }
                    gameObjectChild.SetActive(true);
                    ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObjectChild).initContainer();
                    itemContainer.setGoods(vo.familyRewards[i].key);
                    itemContainer.setItemCount(vo.familyRewards[i].val);
                    itemContainer.updateGoodsSprite();
                }
                else
                {
                    guildRewardGrid.FindChild(i.ToString()).SetActive(false);
                }
            }
            btn_ok.transform.localPosition = new Vector3(-105,-235,0);
            btn_go.SetActive(true);
        }
        else
        {
            // The minimum comes from the award_condition of the SysGuildAuction config row whose
            // type is 3.
            uint limitNum = BaseDataMgr.instance.GetDataListByType<SysGuildAuction>().Find(o=>o.type == 3).award_condition;
            NoGuildRewardDesc.text = string.Format("抱歉，您的家族参与人数不足{0}人，无法发放家族奖励", limitNum);
            btn_ok.transform.localPosition = new Vector3(0, -235, 0);
            btn_go.SetActive(false);
        }
        // These toggles repeat the branch above so that exactly one of the guild reward list and
        // the no-reward text is visible.
        guildReward.SetActive(vo.familyRewards.Count > 0);
        guildRewardDesc.SetActive(vo.familyRewards.Count > 0);
        NGUITools.SetActive(NoGuildRewardDesc, vo.familyRewards.Count <= 0);

        // Personal rewards are filled whether or not guild rewards exist.
        int max2 = meRewardGrid.transform.childCount > vo.personalRewards.Count ? meRewardGrid.transform.childCount : vo.personalRewards.Count;
        for (int i = 0; i < max2; i++)
        {
            if (i < vo.personalRewards.Count)
            {
                GameObject gameObjectChild = meRewardGrid.FindChild(i.ToString());
                if (gameObjectChild == null)
                {
                    gameObjectChild = NGUITools.AddChild(meRewardGrid.gameObject, meRewardItemMode);
                    gameObjectChild.name = i.ToString();
                }
                gameObjectChild.SetActive(true);
                ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(gameObjectChild).initContainer();
                itemContainer.setGoods(vo.personalRewards[i].key);
                itemContainer.setItemCount(vo.personalRewards[i].val);
                itemContainer.updateGoodsSprite();
            }
            else
            {
                meRewardGrid.FindChild(i.ToString()).SetActive(false);
            }
        }

        guildRewardGrid.Reposition();
        meRewardGrid.Reposition();
    }
    /// <summary>
    /// Resets the count to 10 and passes it to vp_Timer.In as the repeat count, so the callback
    /// runs once per second. Each run decrements the label, and on reaching 0 it takes the same
    /// quit path as the OK button.
    /// </summary>
    void UpdateQuitTime()
    {
        QuitTime = 10;
        btn_ok.label.text = string.Format("退出（{0}）",QuitTime);
        vp_Timer.In(1f, delegate {
            QuitTime--;
            btn_ok.label.text = string.Format("退出（{0}）", QuitTime);
            if(QuitTime == 0)
            {
                CopyMode.Instance.ApplyQuitCopy(false);
                MapMode.Instance.changeMapFunc = delegate {
                    vp_Timer.In(0.5f, RewardItemMoveToTarget);
                };
            }
        }, QuitTime);
    }
    /// <summary>
    /// Subscribes to GuildBossMode updates while the view is registered; CancelUpdateHandler
    /// removes the same handler.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        GuildBossMode.Instance.dataUpdated += UpdateInfoHandler;
    }

    public override void CancelUpdateHandler()
    {
        GuildBossMode.Instance.dataUpdated -= UpdateInfoHandler;
    }

    /// <summary>
    /// Only events raised by GuildBossMode itself are handled. UPDATE_BOSS_INFO and unknown codes
    /// are ignored here.
    /// </summary>
    private void UpdateInfoHandler(object sender, int code)
    {
        if (sender == GuildBossMode.Instance)
        {
            if (code == GuildBossMode.Instance.UPDATE_BOSS_RANK)
            {
                UpdateRankingInfo();
            }
            else if (code == GuildBossMode.Instance.UPDATE_BOSS_CHEER)
            {
                UpdateCheerViewData();
            }
            else if (code == GuildBossMode.Instance.UPDATE_BOSS_RESULT)
            {
                UpdateResultView();
            }
        }
    }

    /// <summary>
    /// Ranking and cheer data are drawn from what GuildBossMode already holds, so the view is
    /// correct even before the next server update arrives.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        UpdateRankingInfo();
        InitCheerView();
    }

    /// <summary>
    /// Hides both panels and clears the countdown so that a later open starts with the battle HUD
    /// only.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        QuitTime = -1;
        resultView.SetActive(false);
        cheerView.SetActive(false);
    }


    /// <summary>
    /// Part of the BattleViewNode contract. It opens this view only on a guild boss map, closing
    /// the battle's top view and showing the exit button, and returns true. On any other map it
    /// closes itself and returns false.
    /// </summary>
    public bool TryOpen(BattleView battle)
    {
		if(MapParser.Instance.IsGuildBoss)
		{
			battle.CloseTopView();
			Singleton<MainTopRightView>.Instance.SetShowExit(true);
			OpenView();
			return true;
		}
		CloseView();
		return false;
    }
    #endregion
}
}
