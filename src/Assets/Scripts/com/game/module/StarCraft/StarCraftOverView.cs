/*
 * Shows a small summary of the player's star-craft standing, all read from the StarCraftMode
 * singleton when the view opens. It shows the player's name, rank, job and score, the reward tier
 * that score reaches, and a grid of ranked players. A claim button counts down from 6 seconds in
 * Update and sends Request6 itself at zero, unless a code 6 data update arrives first and marks
 * the reward claimed. UpdateDate is attached to StarCraftMode.dataUpdated in RegisterUpdateHandler
 * and removed in CancelUpdateHandler. Closing the view also changes the scene to 10000.
 */
using System.Collections.Generic;

using UnityEngine;

using com.game.module.test;

namespace Assets.Scripts.com.game.module.StarCraft
{
  public class StarCraftOverView : BaseView<StarCraftOverView>
  {
    public override string url
    {
      get
      {
        return "UI/StarCraft/StarCraftOverView.assetbundle";
      }
    }

    public override ViewLayer layerType
    {
      get
      {
        return ViewLayer.MiddleLayer;
      }
    }

    public override ViewType viewType
    {
      get
      {
        return ViewType.CityView;
      }
    }

    public override bool IsFullUI
    {
      get
      {
        return false;
      }
    }

    protected override void Init()
    {
      lab_name = FindInChild<UILabel>("my/name");
      lab_rank = FindInChild<UILabel>("my/num");
      lab_job = FindInChild<UILabel>("my/job");
      lab_itemName = FindInChild<UILabel>("name");
      lab_lvl = FindInChild<UILabel>("my/lvl");
      lab_score = FindInChild<UILabel>("my/score");
      sp_rank = FindInChild<UISprite>("my/rank");
      btn_get = FindInChild<Button>("btn_go");
      // The button only sends the request; its label and enabled state change in UpdateDate when
      // the code 6 update comes back.
      btn_get.onClick = delegate(GameObject o)
      {
        Singleton<StarCraftControl>.Instance.Request6();
      };
      go_item = FindChild("item");
      gri_rank = FindInChild<UIGrid>("rank/scrollview/grid");
      FindInChild<Button>("btnclose").onClick = delegate(GameObject o)
      {
        this.CloseView();
        Singleton<global::com.game.module.map.MapMode>.Instance.changeScene(10000U, true, 0f, 0f, 0U, null, false, false, true);
      };
    }

    private void UpdateInfo()
    {
      lab_name.text = global::com.game.vo.MeVo.instance.Name;
      SetRank(sp_rank, lab_rank, Singleton<StarCraftMode>.Instance.rank.myRank);
      lab_job.text = Assets.Scripts.com.game.consts.PlayerConst.GetJobName(global::com.game.vo.MeVo.instance.job);
      // Score falls back to 0 when no score data has arrived, so the tier lookup below still runs
      // and can only match entries whose id is not above 0.
      uint score = 0U;
      if (Singleton<StarCraftMode>.Instance.score != null)
      {
        score = Singleton<StarCraftMode>.Instance.score.myScore;
      }
      lab_score.text = score.ToString();

      global::com.game.data.SysStarCraftGoalReward reward = null;
      // Scanning ScoreList from the end picks the last entry whose id is not above the score. With
      // ids 100, 300 and 600 and a score of 450, that is the 300 entry. If none qualifies, reward
      // stays null.
      for (int i = Singleton<StarCraftMode>.Instance.ScoreList.Count - 1; i >= 0; i--)
      {
        if (Singleton<StarCraftMode>.Instance.ScoreList[i].id <= score)
        {
          reward = Singleton<StarCraftMode>.Instance.ScoreList[i];
          break;
        }
      }

      // Without a reached tier, the item name and tier title are blanked, and go_item is hidden
      // further down.
      if (reward != null)
      {
        global::com.game.data.SysItemVo item = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysItemVo>(reward.drop);
        lab_itemName.text = item.name;
        lab_lvl.text = reward.title;
      }
      else
      {
        lab_itemName.text = string.Empty;
        lab_lvl.text = string.Empty;
      }
      // Each row object is filled from battleRanks at the same index. Its tier title comes from
      // the same backward search over ScoreList, run on extra[0], which the row also shows as the
      // score.
      List<GameObject> list = VoUtils.GetGameObjList(gri_rank, Singleton<StarCraftMode>.Instance.rank.battleRanks.Count);
      global::com.game.data.SysStarCraftGoalReward scoreReward = null;
      for (int i = 0; i < list.Count; i++)
      {
        PCustomDataType.PBattleRank rank = Singleton<StarCraftMode>.Instance.rank.battleRanks[i];
        // Reset per row so a row with no tier shows an empty title instead of the previous row's.
        scoreReward = null;
        list[i].FindInChild<UILabel>("name").text = rank.name;
        SetRank(list[i].FindInChild<UISprite>("rank"), list[i].FindInChild<UILabel>("num"), rank.rank);
        list[i].FindInChild<UILabel>("job").text = Assets.Scripts.com.game.consts.PlayerConst.GetJobName(rank.job);
        list[i].FindInChild<UILabel>("score").text = rank.extra[0].ToString();
        for (int j = Singleton<StarCraftMode>.Instance.ScoreList.Count - 1; j >= 0; j--)
        {
          if (Singleton<StarCraftMode>.Instance.ScoreList[j].id <= rank.extra[0])
          {
            scoreReward = Singleton<StarCraftMode>.Instance.ScoreList[j];
            break;
          }
        }

        list[i].FindInChild<UILabel>("lvl").text = scoreReward != null ? scoreReward.title : string.Empty;
      }

      // The reward icon appears only when a tier was reached; ItemContainer is added on first use
      // and reused afterwards.
      NGUITools.SetActive(go_item, reward != null);
      if (reward != null)
      {
        ItemContainer box = go_item.AddMissingComponent<ItemContainer>().initContainer();
        box.setGoods(reward.drop, 0U);
        box.updateGoodsSprite();
      }
      // HandleAfterOpenView resets downTime and writes this label again right after calling
      // UpdateInfo.
      btn_get.label.text = "领取(" + this.downTime + ")";
    }

    /// <summary>
    /// Ranks 1 to 3 show a medal sprite and clear the number label; any other rank, including 0,
    /// hides the sprite and prints the number.
    /// </summary>
    private void SetRank(UISprite sp, UILabel lab, uint rank)
    {
      if (rank == 1)
      {
        NGUITools.SetActive(sp, true);
        sp.spriteName = "icon_LVone";
        lab.text = string.Empty;
      }
      else if (rank == 2)
      {
        NGUITools.SetActive(sp, true);
        sp.spriteName = "icon_LVtwo";
        lab.text = string.Empty;
      }
      else if (rank == 3)
      {
        NGUITools.SetActive(sp, true);
        sp.spriteName = "icon_LVthree";
        lab.text = string.Empty;
      }
      else
      {
        NGUITools.SetActive(sp, false);
        lab.text = rank.ToString();
      }
    }

    public override void RegisterUpdateHandler()
    {
      Singleton<StarCraftMode>.Instance.dataUpdated += new DataUpateHandler(UpdateDate);
    }

    public override void CancelUpdateHandler()
    {
      Singleton<StarCraftMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateDate);
    }

    private void UpdateDate(object sender, int code)
    {
      // Code 6 marks the reward as claimed: the button is disabled and downTime set to -1, which
      // stops the countdown in Update.
      if (code == 6)
      {
        btn_get.isEnabled = false;
        btn_get.label.text = "已领取";
        this.downTime = -1;
      }
    }

    protected override void HandleAfterOpenView()
    {
      UpdateInfo();
      // The countdown restarts at 6 seconds on every open, and the button is enabled again.
      this.downTime = 6;
      btn_get.isEnabled = true;
      btn_get.label.text = "领取(" + this.downTime + ")";
    }

    public override void Update()
    {
      // Ticks at most once per second of Time.time. time only advances after a normal tick, so
      // once downTime is -1 the check passes every frame but returns at once.
      if (Time.time - this.time >= 1)
      {
        if (this.downTime == -1)
        {
          return;
        }

        this.downTime--;
        // After six ticks the claim is sent automatically, as if the button were pressed, and the
        // label switches to claimed without waiting for the reply.
        if (this.downTime == 0)
        {
          Singleton<StarCraftControl>.Instance.Request6();
          this.downTime = -1;
          btn_get.label.text = "已领取";
          return;
        }

        this.time = Time.time;
        btn_get.label.text = "领取(" + this.downTime + ")";
      }
    }

    /// <summary>
    /// Time.time at the last counted tick, first taken when the view object is constructed.
    /// </summary>
    private float time = Time.time;
    /// <summary>
    /// Seconds left before the automatic claim; -1 means the countdown has finished or the reward
    /// was claimed.
    /// </summary>
    private float downTime = 6;

    private UILabel lab_name;
    private UILabel lab_rank;
    private UILabel lab_job;
    private UILabel lab_itemName;
    private UILabel lab_lvl;
    private UILabel lab_score;

    private UISprite sp_rank;
    private Button btn_get;

    private UIGrid gri_rank;

    private GameObject go_item;
  }
}
