/*
 * Shows a preview panel for the lords challenge with the player's character model, a reward grid
 * and the activity status. On open it asks the control for rank info, builds the model and fills
 * the rewards from config. The rank reply arrives later through the model's parameterised event
 * and refreshes the status text. Closing the panel destroys the character model.
 */
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using com.game.vo;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using Com.Game.Module.Arena;
using UnityEngine;
using System.Linq;
using com.game;
using com.game.data;
using com.game.module;
using com.game.module.login;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using com.u3d.bases.display.character;

public class ChallengeShowView : BaseView<ChallengeShowView> {
	public ChallengeShowView()
	{
	}

	public override string url{
		get{
			return "UI/ChallengeTheLords/ChallengeShowView.assetbundle";
		}
	}
	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.MiddleLayer;
		}
	}
	public override ShowTweenType isShowTween {
		get {
			return ShowTweenType.NORMAL;
		}
	}
	public override bool isDestroy {
		get {
			return true;
		}
	}
	private UILabel lab_time;
	private Button btn_open;
	private UIGrid gri_reward;
	private GameObject modelParent;
	private GameObject m_role;
	/// <summary>
	/// Read once from config 1070 when the view object is created. It is indexed by job minus one,
	/// so job 1 uses the first entry.
	/// </summary>
	private uint[] weapons = BaseDataMgr.instance.GetDataById<SysMiscClient>(1070).num[0];
	protected override void Init()
	{
		lab_time = FindInChild<UILabel> ("time");
		btn_open = FindInChild<Button> ("btn");
		gri_reward = FindInChild<UIGrid> ("scrollview/Grid");
		modelParent = FindChild ("model");

		// Clicking closes this panel and opens the lords view on its personal rank tab.
		btn_open.onClick = (GameObject o) => {
			CloseView ();
			Singleton<ChallengeTheLordsView>.Instance.OpenView(ChallengeTheLordsView.SubType.PersonRank);
		};
	}

	protected override void HandleAfterOpenView ()
	{
		// The request goes out before the status is set. UpdateTime runs now on the cached data,
		// and again when the reply raises the rank update.
		Singleton<Assets.Scripts.com.game.module.ChallengeTheLords.ChallengeTheLordsControl>.Instance.GetRankInfo();
		loadRoleMode();
		UdpateInfo ();
	}
	protected override void HandleBeforeCloseView ()
	{
		DisposeMode();
	}

	void UdpateInfo()
	{
		// Takes the first auction row of type 1 whose server_day range holds the current server
		// day, with both ends inclusive. Its rotation must also contain 7 and its score contain 1.
		SysGuildAuction act = BaseDataMgr.instance.GetItems<SysGuildAuction>( x=>x.type==1 && x.server_day[0] <= Singleton<LoginMode>.Instance.serverOpenedDay
		                                                                      &&x.server_day[1] >= Singleton<LoginMode>.Instance.serverOpenedDay 
		                                                                      && x.rotation.ToList().Contains(7)
		                                                                      && x.score.ToList().Contains(1) )[0];
		SysDrop d = BaseDataMgr.instance.GetDropVo(act.award_show);
		// Each drop entry gives the item id at index 0 and the count at index 1; one grid cell is
		// made per entry.
		var list = VoUtils.GetGameObjList(gri_reward,d.drop_list.Length);
		for(int i=0;i<list.Count;i++)
		{
			ItemContainer contain = NGUITools.AddMissingComponent<ItemContainer>(list[i]).initContainer();
			contain.setGoods(d.drop_list[i][0],0,true);
			contain.setItemCount(d.drop_list[i][1],true);
			contain.updateGoodsSprite();
		}
		// The grid is laid out once, after all cells are filled.
		gri_reward.Reposition ();
		
		UpdateTime ();
	}

	public override void RegisterUpdateHandler (){
		Singleton<ChallengeTheLordsModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
	}
	public override void CancelUpdateHandler (){
		Singleton<ChallengeTheLordsModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
	}
	private void DataUpdatedWithParam(object sender, int code, object param) {
		// Only the rank update code refreshes the time; other codes are ignored.
		if(code == ChallengeTheLordsModel.UPDATE_RANK_INFO) 
		{
			UpdateTime();
		}
	}

	private void UpdateTime()
	{
		// An end time later than the server time means the activity is running now.
		if(Singleton<ChallengeTheLordsModel>.Instance.cacheData.endTime > ServerTime.Instance.Timestamp)
		{
			lab_time.text = "已开启";
		}else
		{
			SysCrontabActivity d =  BaseDataMgr.instance.GetDataById<SysCrontabActivity>(108);
			// Minutes are zero-padded: a start of 20 hours and 5 minutes shows as "20:05".
			lab_time.text = "下次开启时间："+VoUtils.GetActivityOpenWeek(d) + "  " + d.start_hour + ":" + (d.start_min>=10?d.start_min.ToString():"0"+d.start_min);
		}
	}
	private void DisposeMode()
	{
		if (m_role != null) {
			GameObject.Destroy (m_role);
			m_role = null;
		}
	}
	private void loadRoleMode()
	{
		// Any previous model is destroyed first, so reopening does not leave two characters.
		DisposeMode();
		// The weapon is changed on a clone, so the player's own data keeps its weapon.
		PlayerVo info = MeVo.instance.Clone();
		info.WeaponId = weapons[MeVo.instance.job - 1];
		RoleDisplay roleDisplay = DisplayCreater.CreatePlayer(info);
		m_role = roleDisplay.gameObject;
		roleDisplay.AddToUINode(modelParent.transform, Vector3.zero, 100.0f, 100, -1, null, 345, 0, null);
		roleDisplay.IsShowFootTrace = false;
	}
}
