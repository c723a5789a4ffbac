/*
 * Entry panel for the PUBG activity. Opening it clears the over flag and asks PUBGControl for
 * data. When PUBGMode raises UPDATE_INFO, the view copies info and fills the status line, the
 * first-place model, the rank reward list and the score goal list. Update refreshes the status
 * line about once a second. The Go button sends the player to the map of the current round.
 */
using Proto;
using Assets.Scripts.com.game.module.pubg;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Assets.Scripts.com.game.module.pubg
{
public class PUBGView : BaseView<PUBGView>
{
	#region 参数
	private GameObject rankGo;
    private GameObject myGo;
    private GameObject modeContainer;
    private GameObject rankItem;
    private GameObject rewardItem;
    private GameObject title;
    private Button btn_wen;
    private Button btn_go;
    private SpinWithMouse modelSpin;
    private UILabel lab_name;
    private UILabel lab_nameTop;
    private UILabel lab_now;
    private UILabel lab_myScore;
    private UIToggle tog_my;
    private UIToggle tog_rank;
    private UIGrid gri_my;
    private UIGrid gri_myItems;
    private UIGrid gri_rank;
    private UIGrid gri_rankItems;
    #endregion

	#region 本地变量
	/// <summary>
	/// Copy of PUBGMode.info taken on each UPDATE_INFO; SetTime does nothing while it is null.
	/// </summary>
	private PubgInfoMsg_130_1 info;
    /// <summary>
    /// SysPubgVo for info.round, set in SetMyInfo; GoOnClick uses its map and treats null as the
    /// activity not being open.
    /// </summary>
    private SysPubgVo now;
    /// <summary>
    /// Makes the next-opening text be built only once per open; HandleAfterOpenView clears it.
    /// </summary>
    private bool over;
    private float downTime;

    private RoleDisplay roleDisplay;
    /// <summary>
    /// Time of the last once-per-second refresh in Update.
    /// </summary>
    private float time = Time.time;
	#endregion

	#region 继承方法
	public override string url{
		get { return "UI/PUBG/PUBGView.assetbundle";}
	}

    public override ViewLayer layerType{ get { return ViewLayer.MiddleLayer; }}
    public override ViewType viewType { get { return ViewType.CityView; } }
    public override bool IsFullUI { get { return false; } }
    public override int panelID { get { return 403; } }

    public override bool isDestroy { get { return true; }}
    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
        btn_go = FindInChild<Button>("btn_go");
        btn_go.onClick = GoOnClick;
        modelSpin = FindInChild<SpinWithMouse>("left/roleBg");
        modeContainer = FindChild("left/modelContainer");
        lab_name = FindInChild<UILabel>("left/name");
        lab_nameTop = FindInChild<UILabel>("left/nameTop");
        lab_now = FindInChild<UILabel>("now");
        tog_my = FindInChild<UIToggle>("toggle/ckb_my");
        tog_rank = FindInChild<UIToggle>("toggle/ckb_rank");
        // Only the rank toggle is wired: its state shows the rank section and hides the "my"
        // section, or the reverse.
        tog_rank.onStateChange = OnStateChange;
        lab_myScore = FindInChild<UILabel>("my/num");
        gri_myItems = FindInChild<UIGrid>("rank/my/items");
        gri_rank = FindInChild<UIGrid>("rank/scrollview/grid");
        gri_my = FindInChild<UIGrid>("my/scrollview/grid");
        // Children named "0" in each grid are the templates; the fill methods name rows by index
        // so a later refresh finds and reuses them.
        rankItem = gri_rank.FindChild("0");
        rewardItem = gri_my.FindChild("0");
        title = FindChild("left/title");
        myGo = FindChild("my");
        rankGo = FindChild("rank");
        btn_wen = FindInChild<Button>("left/wen");
        btn_wen.onClick = OnRule;
    }

    private void OnStateChange(bool b)
    {
        myGo.SetActive (!b);
        rankGo.SetActive (b);
    }

    protected override void HandleAfterOpenView()
    {
        over = false;
        // Requests fresh data; the reply reaches DataUpdate through the handler
        // RegisterUpdateHandler adds.
        Singleton<PUBGControl>.Instance.request1();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<PUBGMode>.Instance.dataUpdated += DataUpdate;
    }
    public override void CancelUpdateHandler()
    {
        Singleton<PUBGMode>.Instance.dataUpdated -= DataUpdate;
    }
    private void DataUpdate(object sender, int code)
    {
        // Other codes, such as battle updates, are ignored here.
        if (code == PUBGMode.UPDATE_INFO)
        {
            info = Singleton<PUBGMode>.Instance.info;
            SetMyInfo();
            SetModel();
            SetRankReward();
            SetMyReward();
        }
    }
    public override void OpenView()
    {
        base.OpenView();
    }

    private void OnRule(GameObject obj)
    {
        global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
    }

    private void SetMyInfo()
    {
        now = BaseDataMgr.instance.GetDataById<SysPubgVo>(info.round);
        // Seconds from the server's current timestamp to info.endTime.
        downTime = (info.endTime) - ServerTime.Instance.Timestamp;
        SetTime();
    }

    #endregion

    #region 功能函数

    private void SetTime()
    {
        if (info == null)
            return;
        // A nonzero round shows the round in progress. Round 0 shows the next opening time from
        // crontab activity 109, with minutes padded: hour 20 and minute 5 give "20:05".
        if (info.round != 0)
        {
            lab_now.text = "[925d3c]进行中：[129f31]第" + VoUtils.GetChineseNum(info.round) + "战";
        }
        else
        {
            if (!over)
            {
                SysCrontabActivity activity = BaseDataMgr.instance.GetDataById<SysCrontabActivity>(109);
                lab_now.text = "[925d3c]下次开启时间：[129f31]" + VoUtils.GetActivityOpenWeek(activity) + "  " + activity.start_hour + ":" + (activity.start_min < 10 ? "0" + activity.start_min : activity.start_min.ToString());
                downTime = 0;
                // Once the text is set, later ticks skip the table lookup until the view is opened
                // again.
                over = true;
            }
        }
    }

    private void SetMyReward()
    {
        // The total score shown here is what PUBGOverView compares with the goal ids.
        lab_myScore.text = "积分（当前：" + info.myTotalScore+"）";

        for (int i = 0; i < Singleton<PUBGMode>.Instance.GoalList.Count; i++)
        {
            var vo = Singleton<PUBGMode>.Instance.GoalList[i];
            // Reuses the row named by its index or clones the template, then renames it so the
            // next refresh finds it.
            GameObject obj = gri_my.FindChild(i + "");
            if (obj == null)
                obj = NGUITools.AddChild(gri_my.gameObject, rewardItem);
            obj.name = i + "";
            obj.SetActive(true);
            // The row label is the goal id, which is the score needed for that reward.
            NGUITools.FindInChild<UILabel>(obj, "num").text = Singleton<PUBGMode>.Instance.GoalList[i].id +"";
            SysDrop drop = BaseDataMgr.instance.GetDropVo(vo.drop);
            uint[][] rewards = drop.drop_list;
            // Each row has three fixed reward slots. Slot j is shown only if the drop has a j-th
            // entry with a nonzero item id, where entry [0] is the item id and [1] the count.
            for (int j = 0; j < 3; j++)
            {
                ItemContainer item = NGUITools.FindChild(obj, "items/" + j).AddMissingComponent<ItemContainer>().initContainer();
                if (rewards.Length > j && rewards[j][0] != 0)
                {
                    item.SetActive(true);
                    item.setGoods(rewards[j][0]);
                    item.setItemCount(rewards[j][1]);
                    item.updateGoodsSprite();
                }
                else
                {
                    item.SetActive(false);
                }
            }
            NGUITools.FindInChild<UIGrid>(obj, "items").Reposition();
        }
        gri_my.Reposition();
    }

    private void SetRankInfo()
    {

    }

    /// <summary>
    /// Runs every frame but calls SetTime only once at least a second has passed since the last
    /// call.
    /// </summary>
    public override void Update()
    {
        if (Time.time - time >= 1)
        {
            time = Time.time;
            SetTime();
        }
    }

    private void SetRankReward()
    {
        for (int i = 0; i < Singleton<PUBGMode>.Instance.RankList.Count; i++)
        {
            var vo = Singleton<PUBGMode>.Instance.RankList[i];
            GameObject obj = gri_rank.FindChild(i + "");
            if (obj == null)
                obj = NGUITools.AddChild(gri_rank.gameObject, rewardItem);
            obj.name = i + "";
            obj.SetActive(true);
            // Labels show rank bands: ids 1, 3 and 10 give "1", "2-3" and "4-10". In the later
            // rows id + 1 is integer addition done before the text is joined.
            if (i == 0)
            {
                NGUITools.FindInChild<UILabel>(obj, "num").text = vo.id+"";
            }
            else
            {
                NGUITools.FindInChild<UILabel>(obj, "num").text = Singleton<PUBGMode>.Instance.RankList[i-1].id+1 + "-" + vo.id;
            }
            SysDrop drop = BaseDataMgr.instance.GetDropVo(vo.drop);
            uint[][] rewards = drop.drop_list;
            for (int j = 0; j < 3; j++)
            {
                ItemContainer item = NGUITools.FindChild(obj, "items/" + j).AddMissingComponent<ItemContainer>().initContainer();
                if (rewards.Length > j && rewards[j][0] != 0)
                {
                    item.SetActive(true);
                    item.setGoods(rewards[j][0]);
                    item.setItemCount(rewards[j][1]);
                    item.updateGoodsSprite();
                }
                else
                {
                    item.SetActive(false);
                }
            }
            NGUITools.FindInChild<UIGrid>(obj, "items").Reposition();
        }
        gri_rank.Reposition();
    }

    private uint[][] GetReward(SysPubgRankReward vo)
    {
        return BaseDataMgr.instance.GetDropVo(vo.drop).drop_list;
    }

    private void SetModel()
    {
        // With no final winner the panel shows a placeholder name, hides the title and builds no
        // model.
        if (Singleton<PUBGMode>.Instance.info.finalWinner.Count == 0)
        {
            lab_nameTop.text = "虚位以待";
            title.SetActive(false);
            lab_name.text = string.Empty;
            return;
        }
        // Builds the model from the first winner only and parents it to the model container with
        // fixed placement: local position (0, -165, 0), scale 225 and a 130-degree turn on Y,
        // which modelSpin then rotates.
        PlayerVo vo = new PlayerVo(Singleton<PUBGMode>.Instance.info.finalWinner[0]);

        lab_name.text = "[e9c984]决赛排名第一:[fff5df]" + vo.Name;
        title.SetActive(true);
        lab_nameTop.text = string.Empty;
        RoleDisplay model = DisplayCreater.CreatePlayer(vo, false, LoadModeCallBack);
        model.transform.parent = modeContainer.transform;
        model.transform.localPosition = new Vector3(0, -110, 0) * 1.5f;
        model.transform.localScale = Vector3.one * 150f * 1.5f;
        model.transform.localRotation = Quaternion.Euler(new Vector3(0, 130, 0));

        modelSpin.target = model.transform;

        // Any earlier model is disposed so each refresh leaves exactly one model in the container.
        if (roleDisplay != null)
        {
            roleDisplay.Dispose();
            roleDisplay = model;
        }
        else
        {
            roleDisplay = model;
        }
    }

    private void LoadModeCallBack(BaseDisplay go)
    {
        // Moves the loaded model onto the layer named "Mode", then starts the looping action
        // through vp_Timer.In(0, ...), which defers it instead of playing it inside the load
        // callback.
        NGUITools.SetLayer(go.gameObject, LayerMask.NameToLayer("Mode"));
        vp_Timer.In(0, () =>
        {
            ((ActionDisplay)go).PlayAction(ActionMgr.GetAction(0), true, true, true);
        });
    }

    private void GoOnClick(GameObject go)
    {
        if (now != null)
            Singleton<MapMode>.Instance.changeScene(now.map);
        else
            MessageManager.Show("活动未开启");
    }
    #endregion
}
}
