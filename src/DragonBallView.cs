/*
 * Runs a team-activity panel. On open it asks DragonBallControl for the entry count, shows the
 * minimum team size for map m_mapId, and fills up to three reward slots from activity record 409.
 * The remaining count arrives later through DragonBallModel's dataUpdatedWithParam event with code
 * 1 and is cached in count. The join and match buttons read count to decide whether to warn that
 * no more rewards will be given first. RegisterUpdateHandler and CancelUpdateHandler add and
 * remove the same UpdateData handler, so they must stay paired.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.Team;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Com.Game.Module.TeamCopy;
using Proto;
using System;
using XLua;


[Hotfix]
public class DragonBallView : BaseView<DragonBallView>
{
    private UILabel m_enterNum;
    /// <summary>
    /// Fixed at three slots, so reward ids past the third are never shown.
    /// </summary>
    private ItemContainer[] m_itemContainers = new ItemContainer[3];
    private SysDailyActivityVo m_mapInfo;
    /// <summary>
    /// Shared by the team-size label, the enter check and the confirm view and message, so all of
    /// them refer to one map.
    /// </summary>
    private const uint m_mapId = 17001;
    private UILabel m_peopleLimit; //进队人数下限
    /// <summary>
    /// Remaining reward entries as last reported by the server. It stays 0 until the first code-1
    /// update, so until then join and match always take the warning path.
    /// </summary>
    private uint count;


    public override string url
    {
        get { return "UI/DragonBall/DragonBallView.assetbundle"; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }


    public override int panelID
    {
        get { return 409; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    protected override void Init()
    {
        base.Init();
        FindInChild<Button>("close_btn").onClick = OnCloseBtnClick;
        m_enterNum = FindInChild<UILabel>("enter_num/num");
        m_peopleLimit = FindInChild<UILabel>("obtain/sum");

        GameObject obtain = FindChild("obtain");
        for (int i = 0; i < m_itemContainers.Length; i++)
        {
            // The slots are the children named "1", "2" and "3" under "obtain".
            // AddMissingComponent reuses an ItemContainer that is already there instead of adding
            // a second one.
            m_itemContainers[i] = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obtain, (i + 1).ToString())).initContainer();
        }
        FindInChild<Button>("btns/join_btn").onClick = OnJoinTeamBtnClick;
        FindInChild<Button>("btns/enter_btn").onClick = OnEnterBtnClick;
        FindInChild<Button>("btns/wen_btn").onClick = OnWenBtnClick;
        FindInChild<Button>("btns/mach_btn").onClick = OnMatchBtnClick;
        // Cached once here; the join and match buttons take map[0] from it as the map to team up
        // for.
        m_mapInfo = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(409);

    }

    private void InitRewards()
    {
        var info = BaseDataMgr.instance.GetDataById<SysDailyActivityVo>(409);
        var rewards = info.rewards;
        // Turns the rewards string into item ids. With two ids, slots 0 and 1 show goods and slot
        // 2 is hidden; with three or more, all three are filled.
        var rewardsInt = StringUtils.GetStringToInt(rewards);
        for (uint i = 0; i < m_itemContainers.Length; i++)
        {
            m_itemContainers[i].gameObject.SetActive(i < rewardsInt.Length);
            if (i < rewardsInt.Length)
            {
                m_itemContainers[i].setGoods((uint)rewardsInt[i], 0, true);
                m_itemContainers[i].updateGoodsSprite();
            }
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Only a request. The numbers come back later through UpdateData, so the label keeps its
        // old text until then.
        Singleton<DragonBallControl>.Instance.GetEnterNum();
        // The same minimum that OnEnterBtnClick compares the team size against.
        m_peopleLimit.text = BaseDataMgr.instance.GetMapVo(m_mapId).team_num_min.ToString();
        InitRewards();

    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<DragonBallModel>.Instance.dataUpdatedWithParam += UpdateData;
    }

    void UpdateEnterNum(uint lastCount, uint maxCount)
    {
        // Kept for OnMatchBtnClick and OnJoinTeamBtnClick, which only test whether it is above
        // zero.
        count = lastCount;
        // For example, 2 remaining of 5 shows "2/5".
        m_enterNum.text = lastCount + "/" + maxCount;
    }

    private void UpdateData(object sender, int code, object param)
    {
        switch (code)
        {
            // Only code 1 is handled and other codes are ignored; for code 1, param must be a
            // DragonBallSnatchInfoMsg_138_1 or the cast throws.
            case 1:
                DragonBallSnatchInfoMsg_138_1 msg = (DragonBallSnatchInfoMsg_138_1)param;
                UpdateEnterNum(msg.remainTimes, msg.totalTimes);
                break;
        }
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<DragonBallModel>.Instance.dataUpdatedWithParam -= UpdateData;
    }

    private void OnWenBtnClick(UnityEngine.GameObject go)
    {
        com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
    }

    private void OnEnterBtnClick(UnityEngine.GameObject go)
    {

        // Checks run in order: no team, then team smaller than the map minimum, then not leader.
        // Each failure shows its own message and stops there.
        if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
        {

            MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_400")), MessageManager.ShowType.NORMAL);
        }
        else if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Count < BaseDataMgr.instance.GetMapVo(m_mapId).team_num_min)
        {

            MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_500")), MessageManager.ShowType.NORMAL);
        }
        else
        {
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                // When exactly three members have an id at or below 1000000000, every member from
                // index 1 on has confirmStatus reset to 0 before the confirm view opens. Otherwise
                // a confirm message with argument 1 is sent straight away.
                if (Singleton<TeamMode>.Instance.MyTeamInfo.list.FindAll(o => o.id <= 1000000000UL).Count == 3)
                {
                    for (int i = 1; i < Singleton<TeamMode>.Instance.MyTeamInfo.list.Count; i++)
                    {
                        Singleton<TeamMode>.Instance.MyTeamInfo.list[i].confirmStatus = 0;
                    }
                    Singleton<Assets.Scripts.com.game.module.DungeonTeam.DungeonTeamConfirmView>.Instance.OpenView(m_mapId);
                }
                else
                {
                    Singleton<TeamConfirmControl>.Instance.SendConfirmMsg(m_mapId, 1);
                }
            }
            else
            {

                MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_300")), MessageManager.ShowType.NORMAL);
            }
        }
    }

    private void OnMatchBtnClick(UnityEngine.GameObject go)
    {
        // With rewards left, matching starts at once. At zero, the same steps run only after the
        // player accepts the alert.
        if (count > 0)
        {
            if (Singleton<TeamMode>.Instance.IsTeamFull())
            {
                MessageManager.Show("队伍已满");
            }
            else
            {
                // The map id is stored on TeamCopyMode before Match is called with it.
                uint mapid = m_mapInfo.map[0];
                Singleton<TeamCopyMode>.Instance.mapId = mapid;
                Singleton<TeamCopyMode>.Instance.Match(mapid);
            }

        }
        else
        {

            ConfirmMgr.Instance.ShowOkCancelAlert2("今日奖励次数已达成，再次匹配不会获得奖励", "DRAGONBALLTEAM", () =>
            {
                // The full-team check is repeated inside the callback because it runs only after
                // the player confirms, and the team may have changed by then.
                if (Singleton<TeamMode>.Instance.IsTeamFull())
                {
                    MessageManager.Show("队伍已满");
                }
                else
                {
                    uint mapid = m_mapInfo.map[0];
                    Singleton<TeamCopyMode>.Instance.mapId = mapid;
                    Singleton<TeamCopyMode>.Instance.Match(mapid);
                }
            });
        }
    }

    private void OnJoinTeamBtnClick(UnityEngine.GameObject go)
    {
        // Same split as matching: at zero remaining, the team selection view opens only after the
        // alert is accepted.
        if (count > 0)
        {
            uint mapid = m_mapInfo.map[0];
            Singleton<TeamSelectView>.Instance.OpenView(true, mapid);
        }
        else
        {
            ConfirmMgr.Instance.ShowOkCancelAlert2("今日奖励次数已达成，再次匹配不会获得奖励", "DRAGONBALLTEAM", () =>
            {
                uint mapid = m_mapInfo.map[0];
                Singleton<TeamSelectView>.Instance.OpenView(true, mapid);
            });
        }

    }

    private void OnCloseBtnClick(UnityEngine.GameObject go)
    {
        CloseView();
    }
}
