/*
 * Result panel shown after a PUBG round ends. On open it reads PUBGMode.battleInfo: round 3 shows
 * the rank reward and any other round shows the score reward, each chosen by matching the player's
 * rank or score against PUBGMode's cached tables. A 15-second countdown on the exit button, ticked
 * by Update about once a second, calls Exit when it runs out, and the player can also press the
 * button. Exit revives a dead player and then loads either scene 10000, which reopens PUBGView, or
 * the next round's map.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Revive;
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.module.test;
using Assets.Scripts.com.game.module.pubg;
	
/// <summary>
/// Marks the class for xLua hotfix patching in stateless mode.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]	
public class PUBGOverView : BaseView<PUBGOverView>
{
	#region 参数
	private Button btn_exit;
    private UILabel lab_exit;

    private UILabel lab_rank;
    private UILabel lab_score;

    private GameObject rankReward;
    private GameObject scoreReward;
    
    private GameObject go_rank;
    private GameObject go_score;

    private UIGrid grid_rankReward;
    private UIGrid grid_scoreReward;
	#endregion

	#region 本地变量
	/// <summary>
	/// Countdown seconds for the exit button; -1 means no countdown, so Update leaves the label
	/// alone.
	/// </summary>
	private int exitTime = -1;
    private int leftTime = -1;
    private float time = Time.time;
	#endregion

	#region 继承方法
	public override string url{get { return "UI/PUBG/PUBGOverView.assetbundle";}}
    public override ViewLayer layerType{ get { return ViewLayer.MiddleLayer; }}
    public override bool isDestroy { get { return true; }}
    public override bool IsShowMoney { get { return false; } }
    protected override void Init()
    {
        btn_exit = FindInChild<Button>("button_exit");
        lab_exit = FindInChild<UILabel>("button_exit/label");
        btn_exit.onClick = Exit;
        
        rankReward = FindChild("rankReward/rankReward");
        scoreReward = FindChild("scoreReward/scoreReward");
        grid_scoreReward = FindInChild<UIGrid>("scoreReward/scoreReward/grid");
        grid_rankReward = FindInChild<UIGrid>("rankReward/rankReward/grid");
        lab_rank = FindInChild<UILabel>("rankReward/tips");
        lab_score = FindInChild<UILabel>("scoreReward/tips");
        go_rank = FindChild("rankReward");
        go_score = FindChild("scoreReward");
    }

    protected override void HandleAfterOpenView()
    {
        UpdateInfo();
    }
	#endregion

	#region 功能函数
	private void UpdateInfo()
    {
        // The countdown restarts each time the panel opens.
        exitTime =  15;
        if (Singleton<PUBGMode>.Instance.battleInfo.round == 3)
        {
            go_rank.SetActive(true);
            go_score.SetActive(false);
            SetRankReward();
            lab_rank.text = string.Format("您本场比赛排名达到第{0}名，这是您的奖励", Singleton<PUBGMode>.Instance.battleInfo.myRank);
        }
        else
        {
            go_score.SetActive(true);
            go_rank.SetActive(false);
            SetScoreReward();
            lab_score.text = string.Format("您本场比赛获得积分达到{0}分，这是您的奖励", Singleton<PUBGMode>.Instance.battleInfo.myScore);
        }
    }

    private void Exit(GameObject go)
    {
        exitTime = -1;
        leftTime = -1;
        CloseView();

        // A dead player is revived, and any open ReviveView closed, before the scene change.
        if (AppMap.Instance.me.IsDie)
        {
            if (Singleton<ReviveView>.Instance.IsOpened)
                Singleton<ReviveView>.Instance.CloseView();
            Singleton<RoleMode>.Instance.ReLife(3);
        }
        // After round 3 the player goes to scene 10000, and changeMapFunc opens PUBGView once the
        // map changes. Otherwise the next round's map is loaded, for example SysPubgVo id 3 after
        // round 2.
        if (Singleton<PUBGMode>.Instance.battleInfo.round == 3)
        {
            Singleton<MapMode>.Instance.changeMapFunc = () => { Singleton<PUBGView>.Instance.OpenView(); };
            Singleton<MapMode>.Instance.changeScene(10000, enterCallFunction: false);
        }
        else
        {
            Singleton<MapMode>.Instance.changeScene(BaseDataMgr.instance.GetDataById<SysPubgVo>(Singleton<PUBGMode>.Instance.battleInfo.round + 1).map, enterCallFunction: false);
        }
    }

    private void SetScoreReward()
    {
        SysPubgGoalReward vo = new SysPubgGoalReward();
        // Walks the goals from the end and keeps the last one whose id is at or below myScore: ids
        // 100, 300 and 600 with a score of 350 pick 300. If none match, vo stays the new empty
        // instance.
        for (int i = Singleton<PUBGMode>.Instance.GoalList.Count -1 ; i >= 0 ; i--)
        {
            if (Singleton<PUBGMode>.Instance.battleInfo.myScore >= Singleton<PUBGMode>.Instance.GoalList[i].id)
            {
                vo = Singleton<PUBGMode>.Instance.GoalList[i];
                break;
            }
        }

        SysDrop drop = BaseDataMgr.instance.GetDataById<SysDrop>(vo.drop);
        // Passes the drop's entry count to VoUtils.GetGameObjList and fills each returned grid
        // object with entry [0] as the item id and [1] as the count, at 0.85 scale.
        List<GameObject> goList = VoUtils.GetGameObjList(grid_scoreReward, drop.drop_list.Length);
        for (int i = 0; i < goList.Count; i++)
        {
            ItemContainer container = goList[i].AddMissingComponent<ItemContainer>().initContainer();
            container.SetActive(true);
            container.setGoods(drop.drop_list[i][0]);
            container.setItemCount(drop.drop_list[i][1]);
            container.updateGoodsSprite();
            container.gameObject.transform.localScale = Vector3.one * 0.85f;
        }
        grid_scoreReward.Reposition();
    }

    private void SetRankReward()
    {
        SysPubgRankReward vo = new SysPubgRankReward();
        // Takes the first rank band whose top id is at or above myRank: ids 1, 3 and 10 with rank
        // 2 pick band 3. If none match, vo stays the new empty instance.
        for (int i = 0; i <= Singleton<PUBGMode>.Instance.RankList.Count - 1; i++)
        {
            if (Singleton<PUBGMode>.Instance.battleInfo.myRank <= Singleton<PUBGMode>.Instance.RankList[i].id)
            {
                vo = Singleton<PUBGMode>.Instance.RankList[i];
                break;
            }
        }
        SysDrop drop = BaseDataMgr.instance.GetDataById<SysDrop>(vo.drop);
        List<GameObject> goList = VoUtils.GetGameObjList(grid_rankReward, drop.drop_list.Length);
        for (int i = 0; i < goList.Count; i++)
        {
            ItemContainer container = goList[i].AddMissingComponent<ItemContainer>().initContainer();
            container.SetActive(true);
            container.setGoods(drop.drop_list[i][0]);
            container.setItemCount(drop.drop_list[i][1]);
            container.updateGoodsSprite();
            container.gameObject.transform.localScale = Vector3.one * 0.85f;
        }
        grid_rankReward.Reposition();
    }

    private uint[][] GetRankReward(SysStarCraftRankReward vo)
    {
        if (vo == null)
            return null;
        return BaseDataMgr.instance.GetDropVo(vo.drop).drop_list;
    }

    private uint[][] GetScoreReward(SysStarCraftGoalReward vo)
    {
        if (vo == null)
            return null;
        return BaseDataMgr.instance.GetDropVo(vo.drop).drop_list;
    }

    public override void Update()
    {
        // Once a second the label counts down from 15 to 1. On the tick where exitTime reaches 0,
        // Exit runs and resets it to -1, which stops further ticks.
        if (Time.time - time >= 1)
        {
            time = Time.time;
            if (exitTime == 0)
            {
                Exit(null);
            }
            else if (exitTime != -1)
            {
                lab_exit.text = "继续(" + exitTime + "s)";
                exitTime -= 1;
            }
        }
    }
    #endregion
}
