/*
 * Drives the star-craft entry window. On open it asks StarCraftControl for data with Request1, and
 * when StarCraftMode raises code 1 it fills in the first-place winner's 3D model, the rank reward
 * table, the score reward table and the activity timer. Two toggles switch between the score and
 * rank reward panels, a help button opens the rules for panel 404, and the go button changes to
 * scene 16001. Update refreshes the timer text once per second. While the activity runs it shows
 * the time left; once it has ended, it shows the next opening time from crontab entry 112, written
 * once per open.
 */
using UnityEngine;


using com.game.Public.Rules;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.consts;
using com.u3d.bases.display.controler;
using Com.Game.Module.Role;
using com.game.utils;

namespace Assets.Scripts.com.game.module.StarCraft
{
  public class StarCraftView : BaseView<StarCraftView>
  {
    public override string url
    {
      get
      {
        return "UI/StarCraft/StarCraftView.assetbundle";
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

    public override int panelID
    {
      get
      {
        return 404;
      }
    }

    public override bool isDestroy
    {
      get
      {
        return true;
      }
    }

    protected override void Init()
    {
      FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
      {
        this.CloseView();
      };
      btn_go = FindInChild<Button>("btn_go");
      btn_go.onClick = GoOnClick;
      modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
      modeContainer = FindChild("left/modelContainer");
      lab_name = FindInChild<UILabel>("left/name");
      lab_nameTop = FindInChild<UILabel>("left/nameTop");
      lab_now = FindInChild<UILabel>("now");
      tog_my = FindInChild<UIToggle>("toggle/ckb_my");
      tog_rank = FindInChild<UIToggle>("toggle/ckb_rank");
      tog_rank.onStateChange = OnStateChange;
      gri_myItems = FindInChild<UIGrid>("rank/my/items");
      gri_rank = FindInChild<UIGrid>("rank/scrollview/grid");
      gri_my = FindInChild<UIGrid>("my/scrollview/grid");
      // The grid children named "0" act as templates for new rows. Because the templates keep that
      // name, row 0 of each list is the template itself, filled in place.
      rankItem = gri_rank.FindChild("0");
      rewardItem = gri_my.FindChild("0");
      title = FindChild("left/title");
      myGo = FindChild("my");
      rankGo = FindChild("rank");

      btn_wen = FindInChild<Button>("left/wen");
      btn_wen.onClick = OnRule;

      ItemSpriteExt.SetTitleIcon(FindInChild<UISprite>("left/title"), 20427);
    }

    /// <summary>
    /// b is the rank toggle's state: checked shows the rank panel and hides the score panel,
    /// unchecked does the opposite.
    /// </summary>
    void OnStateChange(bool b)
    {
      myGo.SetActive(!b);
      rankGo.SetActive(b);
    }

    protected override void HandleAfterOpenView()
    {
      // over is cleared so SetTime may write the next-opening text again once the new data shows
      // the activity has ended.
      over = false;
      Singleton<StarCraftControl>.Instance.Request1();
    }

    public override void RegisterUpdateHandler()
    {
      Singleton<StarCraftMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdate);
    }

    public override void CancelUpdateHandler()
    {
      Singleton<StarCraftMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdate);
    }

    private void DataUpdate(object sender, int code)
    {
      // Only code 1 rebuilds the window; other StarCraftMode codes, such as the 6 used by the
      // overview, are ignored here.
      if (code == 1)
      {
        SetModel();
        SetRankReward();
        SetMyReward();
        SetTime();
      }
    }

    private void OnRule(GameObject obj)
    {
      RulesView.instance.ShowWindow(panelID, null);
    }

    private float time = Time.time;

    public override void Update()
    {
      // SetTime also runs from DataUpdate, so the label is filled before the first one-second
      // tick.
      if (Time.time - time >= 1)
      {
        time = Time.time;
        SetTime();
      }
    }

    private float downTime = 0;

    private bool over = false;

    private void SetTime()
    {
      // While endTime is still ahead of the server timestamp, the label shows the remaining span
      // as minutes and seconds.
      if (Singleton<StarCraftMode>.Instance.info.endTime > ServerTime.Instance.Timestamp)
      {
        lab_now.text = "[96612d]进行中：   [129f31]" + TimeUtil.GetTimeMmss((int)Singleton<StarCraftMode>.Instance.info.endTime - ServerTime.Instance.Timestamp);
      }

      else if (!over)
      {
        SysCrontabActivity data = global::com.game.manager.BaseDataMgr.instance.GetDataById<SysCrontabActivity>(112U);
        // Minutes under 10 get a leading zero, so start hour 20 and minute 5 read 20:05.
        lab_now.text = "[925d3c]下次开启时间：[129f31]" + VoUtils.GetActivityOpenWeek(data) + "  " + data.start_hour + ":" + (data.start_min < 10 ? "0" + data.start_min : data.start_min.ToString());
        over = true;
      }
    }

    /// <summary>
    /// Builds one row per ScoreList entry, reusing the grid child named after the index or cloning
    /// rewardItem when it is missing; the row label is the entry's id.
    /// </summary>
    private void SetMyReward()
    {
      for (int i = 0; i < Singleton<StarCraftMode>.Instance.ScoreList.Count; i++)
      {
        global::com.game.data.SysStarCraftGoalReward vo = Singleton<StarCraftMode>.Instance.ScoreList[i];
        GameObject go = gri_my.FindChild(i.ToString());
        if (go == null)
        {
          go = NGUITools.AddChild(gri_my.gameObject, rewardItem);
        }
        go.name = i.ToString();
        go.SetActive(true);
        go.FindInChild<UILabel>("num").text = Singleton<StarCraftMode>.Instance.ScoreList[i].id.ToString();

        // A one-entry drop list with count 1 is built from vo.drop, so only slot 0 can show an
        // item and slots 1 and 2 are always hidden; slot 0 is hidden too when drop is 0.
        uint[][] drop = new uint[][]
        {
          new uint[]{ vo.drop, 1 }
        };
        // Each row has three item slots named 0 to 2 under items; any slot past the drop list, or
        // whose item id is 0, is hidden.
        for (int j = 0; j < 3; j++)
        {
          ItemContainer container = NGUITools.FindChild(go, "items/" + j).AddMissingComponent<ItemContainer>().initContainer();
          if (drop.Length > j && drop[j][0] != 0)
          {
            container.SetActive(true);
            container.setGoods(drop[j][0], 0);
            container.setItemCount(drop[j][1], true);
            container.updateGoodsSprite();
          }
          else
          {
            container.SetActive(false);
          }
        }

        // The inner grid is repositioned after hiding slots so the visible items close up; the
        // outer grid then lays out the rows.
        go.FindInChild<UIGrid>("items").Reposition();
      }

      gri_my.Reposition();
    }
    

    private void SetRankReward()
    {
      for (int i = 0; i < Singleton<StarCraftMode>.Instance.RankList.Count; i++)
      {
        global::com.game.data.SysStarCraftRankReward vo = Singleton<StarCraftMode>.Instance.RankList[i];
        GameObject go = gri_rank.FindChild(i.ToString());
        if (go == null)
        {
          go = NGUITools.AddChild(gri_rank.gameObject, rankItem);
        }
        go.name = i.ToString();
        go.SetActive(true);
        // Rank rows show a range that starts just after the previous entry's id: ids 1, 3 and 10
        // give 1, 2-3 and 4-10. The ranges read correctly only when ids ascend.
        if (i == 0)
        {
          go.FindInChild<UILabel>("num").text = vo.id.ToString();
        }
        else
        {
          go.FindInChild<UILabel>("num").text = (Singleton<StarCraftMode>.Instance.RankList[i - 1].id + 1) + "-" + vo.id;
        }

        // drop_list rows are read as item id and count pairs, and up to three of them are shown
        // with the same slot rule as the score rows.
        uint[][] drop = BaseDataMgr.instance.GetDropVo(vo.drop).drop_list;
        for (int j = 0; j < 3; j++)
        {
          ItemContainer container = NGUITools.FindChild(go, "items/" + j).AddMissingComponent<ItemContainer>().initContainer();
          if (drop.Length > j && drop[j][0] != 0)
          {
            container.SetActive(true);
            container.setGoods(drop[j][0], 0);
            container.setItemCount(drop[j][1], true);
            container.updateGoodsSprite();
          }
          else
          {
            container.SetActive(false);
          }
        }
        go.FindInChild<UIGrid>("items").Reposition();
      }
      gri_rank.Reposition();
    }

    private void SetModel()
    {
      // With no final winner, the top label shows placeholder text, the title is hidden and no
      // model is built, so any earlier model stays in place.
      if (Singleton<StarCraftMode>.Instance.info.finalWinner.Count == 0)
      {
        lab_nameTop.text = "虚位以待";
        title.SetActive(false);
        lab_name.text = string.Empty;
        return;
      }

      PlayerVo vo = new PlayerVo(Singleton<StarCraftMode>.Instance.info.finalWinner[0]);


      // 设置玩家名字
      lab_name.text = "[e9c984]决赛排名第一:[fff5df]" + vo.Name;
      title.SetActive(true);
      lab_nameTop.text = string.Empty;


      // The model loads through LoadModeCallBack, but its transform is set here at once: it goes
      // under modeContainer at (0, -165, 0), with scale 225 on every axis and a 130 degree turn
      // about Y, and becomes modelSpin's target.
      RoleDisplay player = DisplayCreater.CreatePlayer(vo, false, LoadModeCallBack);
      player.transform.parent = modeContainer.transform;
      player.transform.localPosition = new Vector3(0, -110, 0) * 1.5f;
      player.transform.localScale = Vector3.one * 150 * 1.5f;
      player.transform.localRotation = Quaternion.Euler(new Vector3(0, 130, 0));
      modelSpin.target = player.transform;

      // Any previous model is disposed before the new one is kept, so repeated code 1 updates do
      // not stack models in the container.
      if (roleDisplay != null)
      {
        roleDisplay.Dispose();
        roleDisplay = player;
      }
      else
      {
        roleDisplay = player;
      }
    }

    /// <summary>
    /// Moves the loaded model onto the Mode layer and starts action 0 from a zero-delay vp_Timer
    /// callback. The cast throws unless the display is an ActionDisplay.
    /// </summary>
    private void LoadModeCallBack(BaseDisplay go)
    {
      NGUITools.SetLayer(go.gameObject, LayerMask.NameToLayer("Mode"));
      vp_Timer.In(0f, delegate
      {
        ((ActionDisplay) go).PlayAction(ActionMgr.GetAction(0), true, true, true);
      }, null);
    }

    private void GoOnClick(GameObject go)
    {
      Singleton<MapMode>.Instance.changeScene(16001U, true, 0f, 0f, 0U, null, false, false, true);
    }

    private RoleDisplay roleDisplay;

    // 模型容器
    private GameObject rankGo;
    private GameObject myGo;
    private GameObject modeContainer;
    private GameObject rankItem;
    private GameObject rewardItem;
    private GameObject title;
    private Button btn_wen;
    private Button btn_go;

    // 玩家模型
    private SpinWithMouse modelSpin;

    private UILabel lab_name;
    private UILabel lab_nameTop;
    private UILabel lab_now;

    // toggle
    private UIToggle tog_my;
    private UIToggle tog_rank;

    private UIGrid gri_my;
    private UIGrid gri_myItems;
    private UIGrid gri_rank;
    private UIGrid gri_rankItems;
  }
}
