/*
 * Lists the personal ranking for the lords challenge from the model's cached rank packet, with the
 * player's own rank and score below it. A grid loader builds the list and calls OnItemShow for
 * each row. Rank updates from the model rebuild it. The frist flag makes only the first non-empty
 * list reset the scroll view, so later refreshes keep the scroll position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ChallengeSoloRankView : BaseView<ChallengeSoloRankView>
{
    private UILabel lab_rank;
    private GameObject temp_;
    private UIScrollView sv_;
    private UIGrid grid_;
    private UILabel lab_score;

    public ChallengeSoloRankView()
    {
    }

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
        this.lab_rank = base.FindInChild<UILabel>("lab_rank");
        this.temp_ = this.FindChild("temp_");
        this.sv_ = base.FindInChild<UIScrollView>("list/sv_");
        this.grid_ = base.FindInChild<UIGrid>("list/sv_/grid_");
        this.lab_score = base.FindInChild<UILabel>("lab_score");
    }

    private List<PCustomDataType.PChallengeLordRankRole> cacheList;
    private bool frist = true;
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Uses whatever rank list is already cached; if it has entries, later refreshes keep the
        // scroll position.
        this.cacheList = Singleton<ChallengeTheLordsModel>.Instance.GetPersonRankList();
        if (this.cacheList != null && this.cacheList.Count > 0)
        {
            this.frist = false;
        }
        this.Show(true);
    }

    protected override void HandleBeforeCloseView()
    {
        this.cacheList = null;
        // Resetting on close makes the next open start from the top again.
        frist = true;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<ChallengeTheLordsModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<ChallengeTheLordsModel>.Instance.dataUpdated -= DataUpdated;
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only the rank update code rebuilds the list. Suppose the view opened with an empty
        // cache: the first reply calls Show(true), which resets the scroll, and then sets frist to
        // false. The next reply calls Show(false).
        if (code == ChallengeTheLordsModel.UPDATE_RANK_INFO)
        {
            this.cacheList = Singleton<ChallengeTheLordsModel>.Instance.GetPersonRankList();
            this.Show(frist);
            if (this.cacheList != null && this.cacheList.Count > 0)
            {
                this.frist = false;
            }
        }
    }

    private void Show(bool restSV = true)
    {
        if (restSV) ExtendUtils._Reset_(sv_, Vector3.zero);//重置滚动条
        // The row count falls back to 0 when the list is null; OnItemShow fills each row.
        ExtendUtils.BuildGFLoader(grid_.gameObject, this.temp_, this.cacheList != null ? this.cacheList.Count : 0, 0, 1, new Action<GameObject, int, int, bool>(OnItemShow), new Action(OnItemCreateOver)).Boot();
        this.ShowMyInfo();
    }

    private void ShowMyInfo()
    {
        // The player's own entry comes from personalInfo, apart from the rank list, so the footer
        // does not depend on the rows shown.
        PCustomDataType.PChallengeLordRankRole my = Singleton<ChallengeTheLordsModel>.Instance.GetPersonRankInfo();
        if (my != null)
        {
            lab_rank.text = string.Format("[ffd97c]我的排名:[-]{0}", my.rank);
            lab_score.text = string.Format("[ffd97c]我的积分:[-]{0}", my.score);
        }
        else
        {
            // Both labels read as unranked when no own entry is found.
            lab_rank.text = "[ffd97c]我的排名:[-]未入榜";
            lab_score.text = "[ffd97c]我的积分:[-]未入榜";
        }
    }

    private void OnItemShow(GameObject go, int index, int fristIndex, bool reposition)
    {
        if (reposition) this.grid_.Reposition();
        // Rows with no data, such as an index past the end of the list, are hidden instead of
        // filled.
        PCustomDataType.PChallengeLordRankRole data = this.cacheList != null && cacheList.Count > index ? cacheList[index] : null;
        if (data != null)
        {
            // The player's own row is tinted green by comparing role names; other rows use a gold
            // tint for names and no tint for the score.
            bool isme = MeVo.instance.Name == data.roleName;
            NGUITools.FindInChild<UILabel>(go, "rank").text = GetLabRank(data.rank);
            NGUITools.FindInChild<UISprite>(go, "sp_rank").spriteName = GetSpRank(data.rank);
            NGUITools.FindInChild<UILabel>(go, "name").text = (isme ? "[25a750]" : "[ffe3a1]") + data.roleName;
            // The guild column shows element 1 of the guild name lookup.
            NGUITools.FindInChild<UILabel>(go, "family").text = (isme ? "[25a750]" : "[ffe3a1]") + Singleton<GuildMode>.Instance.GetGuildNameIcon(data.guildName)[1];
            NGUITools.FindInChild<UILabel>(go, "score").text = (isme ? "[25a750]" : string.Empty) + data.score;
            NGUITools.FindInChild<UISprite>(go, "sp_job").spriteName = VoUtils.GetJobSpName(data.job);
            var ui_sp_title = NGUITools.FindInChild<UISprite>(go, "sp_title");
            // fpTitle packs level and grade: 23 gives level 2 and grade 3. The title sprite is
            // cleared when no config row matches.
            var tit = BaseDataMgr.instance.GetItem<SysFightPointTitleVo>(x => x.grade == data.fpTitle % 10 && x.level == data.fpTitle / 10);
            if (tit != null)
            {
                ui_sp_title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                ItemSpriteExt.SetTitleIcon(ui_sp_title, tit.title.ToString());
            }
            else
            {
                ui_sp_title.spriteName = string.Empty;
            }
        }
        else
        {
            go.SetActive_EX(false);
        }
    }
    private void OnItemCreateOver() { }

    private string GetLabRank(int rank)
    {
        // The top three ranks show only the medal sprite from GetSpRank, so their text is empty;
        // rank 4 shows "第4名".
        if (rank <= 3)
            return string.Empty;
        return string.Format("第{0}名", rank);
    }

    private string GetSpRank(int rank)
    {
        switch (rank)
        {
            case 1:
                return "icon_LVone";
            case 2:
                return "icon_LVtwo";
            case 3:
                return "icon_LVthree";
            default:
                // Ranks past three get no sprite.
                return string.Empty;
        }
    }

}
