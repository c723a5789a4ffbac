/*
 * Lists the challenge rankings of families from ChallengeTheLordsModel, with the player's own
 * family pinned in a separate go_self row and left out of the scrolling list. Each Show finds that
 * family's index in the cached list by display name, builds the list through a grid loader with
 * one row fewer when it was found, and fills the top rank and score labels. OnItemShow maps each
 * row index back to the list by skipping the pinned entry. A dataUpdated event with code 1 reloads
 * the list, and the frist flag lets only the first non-empty load reset the scroll position.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;
using com.game.module.test;
using com.game.vo;

[Hotfix(HotfixFlag.Stateless)]
public class ChallengeFamilyRankView : BaseView<ChallengeFamilyRankView>
{
    private UILabel lab_score;
    private UILabel lab_rank;
    private GameObject temp_;
    private UIScrollView sv_;
    private UIGrid grid_;
    private GameObject go_self;
    private UILabel lab_self_name;
    private UILabel lab_self_family;
    private UILabel lab_self_score;
    private UILabel lab_self_num;
    private UILabel lab_self_rank;
    private UILabel lab_self_k;
    private UILabel lab_self_k_1;
    private UILabel lab_self_k_2;
    private UILabel lab_self_k_3;
    private UILabel lab_self_k_4;
    /// <summary>
    /// Rank list taken from the model on open and on each code 1 update; it is cleared on close.
    /// </summary>
    private List<PCustomDataType.PChallengeLordRankGuild> cacheList;
    /// <summary>
    /// Index of the player's family in cacheList, or -1 when it is absent or the player has no
    /// family.
    /// </summary>
    private int selfIndex = -1;
    /// <summary>
    /// Stays true until a non-empty list has been shown, and is set back to true on close.
    /// </summary>
    private bool frist = true;

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.lab_score = this.FindInChild<UILabel>("lab_score");
        this.lab_rank = this.FindInChild<UILabel>("lab_rank");
        this.temp_ = this.FindChild("temp_");
        this.sv_ = this.FindInChild<UIScrollView>("list/sv_");
        this.grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");
        this.go_self = this.FindChild("go_self");
        this.lab_self_name = this.FindInChild<UILabel>("go_self/lab_self_name");
        this.lab_self_family = this.FindInChild<UILabel>("go_self/lab_self_family");
        this.lab_self_score = this.FindInChild<UILabel>("go_self/lab_self_score");
        this.lab_self_num = this.FindInChild<UILabel>("go_self/lab_self_num");
        this.lab_self_rank = this.FindInChild<UILabel>("go_self/lab_self_rank");
        this.lab_self_k = this.FindInChild<UILabel>("go_self/lab_self_k");
        this.lab_self_k_1 = this.FindInChild<UILabel>("go_self/lab_self_k_1");
        this.lab_self_k_2 = this.FindInChild<UILabel>("go_self/lab_self_k_2");
        this.lab_self_k_3 = this.FindInChild<UILabel>("go_self/lab_self_k_3");
        this.lab_self_k_4 = this.FindInChild<UILabel>("go_self/lab_self_k_4");
        // The list cannot be dragged when all rows fit.
        this.sv_.disableDragIfFits = true;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        cacheList = Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel>.Instance.GetGuildRankList();
        // If the model already holds ranks on open, later updates keep the scroll position; this
        // opening Show still resets it.
        if (cacheList != null && cacheList.Count > 0) this.frist = false;
        this.Show(true);
    }

    protected override void HandleBeforeCloseView()
    {
        this.cacheList = null;
        this.frist = true;
        base.HandleBeforeCloseView();
    }
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel>.Instance.dataUpdated += this.DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel>.Instance.dataUpdated -= this.DataUpdated;
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (code == 1)
        {
            cacheList = Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel>.Instance.GetGuildRankList();
            // Show runs with the flag's old value, so the update that first brings a non-empty
            // list resets the scroll and later updates do not.
            this.Show(frist);
            if (cacheList != null && cacheList.Count > 0) this.frist = false;
        }
    }

    private void ShowMyInfo()
    {
        PCustomDataType.PChallengeLordRankGuild guild = Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel>.Instance.GetGuildRankInfo();
        // When the model has no entry for the player's family, both labels fall back to a
        // not-ranked text.
        if (guild != null)
        {
            lab_rank.text = string.Format("[ffd97c]家族排名:[-]{0}", guild.rank);
            lab_score.text = string.Format("[ffd97c]家族积分:[-]{0}", guild.score);
        }
        else
        {
            lab_rank.text = "[ffd97c]家族排名:[-]未入榜";
            lab_score.text = "[ffd97c]家族积分:[-]未入榜";
        }
    }

    private void Show(bool restSV = true)
    {
        if (restSV) ExtendUtils._Reset_(this.sv_);
        selfIndex = -1;
        // Families are matched by the name part that GetGuildNameIcon returns at index 1, not by
        // id, and only the first match counts.
        if (MeVo.instance.guildId > 0 && cacheList != null)
        {
            for (int i = 0; i < cacheList.Count; i++)
            {
                if (Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetGuildNameIcon(cacheList[i].guildName)[1] == MeVo.instance.guildName)
                {
                    selfIndex = i;
                    break;
                }
            }
        }
        ShowSelf();
        int count = cacheList != null ? cacheList.Count : 0;
        // The pinned family takes no row, so 10 entries with the player's family found give 9
        // rows.
        if (selfIndex != -1) count--;
        // The loader draws each row through OnItemShow; OnItemCreateOver does nothing.
        ExtendUtils.BuildGFLoader(grid_.gameObject, temp_, count, 0, 1, OnItemShow, OnItemCreateOver).Boot(false);
        ShowMyInfo();
    }

    private void ShowSelf()
    {
        PCustomDataType.PChallengeLordRankGuild guild = Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsModel>.Instance.GetGuildRankInfo();
        // Every field is cleared when the model has no entry, so earlier values are not left on
        // screen.
        if (guild != null)
        {
            lab_self_name.text = Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetGuildNameIcon(guild.guildName)[1];
            lab_self_family.text = guild.guildOwnerName;
            lab_self_num.text = guild.memberNum.ToString();
            lab_self_score.text = guild.score.ToString();
            lab_self_rank.text = guild.rank.ToString();
        }
        else
        {
            lab_self_name.text = string.Empty;
            lab_self_family.text = string.Empty;
            lab_self_num.text = string.Empty;
            lab_self_score.text = string.Empty;
            lab_self_rank.text = string.Empty;
        }
    }

    public bool IsMyGuild(PCustomDataType.PChallengeLordRankGuild data)
    {
        // Returns false for a player with no family; otherwise it compares display names the same
        // way Show does.
        if (MeVo.instance.guildId == 0) return false;
        return MeVo.instance.guildName == Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetGuildNameIcon(data.guildName)[1];
    }

    private void OnItemShow(GameObject go, int index, int fristIndex, bool reposition)
    {
        if (reposition) grid_.Reposition();
        PCustomDataType.PChallengeLordRankGuild data = null;
        // Rows before the pinned family map straight through and rows at or after it shift by one.
        // With selfIndex 2, row 2 shows cacheList[3].
        if (selfIndex == -1)
        {
            data = cacheList != null && cacheList.Count > index ? cacheList[index] : null;
        }
        else
        {
            if (index < selfIndex)
            {
                data = cacheList != null && cacheList.Count > index ? cacheList[index] : null;
            }
            else
            {
                data = cacheList != null && cacheList.Count > index + 1 ? cacheList[index + 1] : null;
            }
        }
        if (data != null)
        {

            bool flag = IsMyGuild(data);
            // The rank goes through GetLabRank, and the name uses the display part of the guild
            // name.
            NGUITools.FindInChild<UILabel>(go, "rank").text = GetLabRank(data.rank);
            NGUITools.FindInChild<UILabel>(go, "name").text = string.Format("[ffe3a1]家族名:{0}", Singleton<Com.Game.Module.Guild.GuildMode>.Instance.GetGuildNameIcon(data.guildName)[1]);
            NGUITools.FindInChild<UILabel>(go, "family").text = string.Format("[ffe3a1]领袖:{0}", data.guildOwnerName);
            NGUITools.FindInChild<UILabel>(go, "score").text = string.Format("积分:{0}", data.score);
            NGUITools.FindInChild<UILabel>(go, "num").text = string.Format("参与人数:{0}", data.memberNum);
        }
        else
        {
            // A row with no data is hidden rather than left showing old text.
            ExtendUtils.SetActive_EX(go, false);
        }
    }

    private void OnItemCreateOver()
    {
    }

    private string GetLabRank(int rank)
    {
        return string.Format("第{0}名", rank);
    }
}
