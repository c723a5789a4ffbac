/*
 * Drives the in-battle guild war HUD and keeps several obsolete city-panel classes.
 * GuildWarBattleView reads the shared FamilyWarModel snapshot held in info and repaints three
 * things from it: the totem balls, the score title bar and the personal kill-reward list. It
 * repaints when the model raises dataUpdated, and Update polls once per second for timers and the
 * player's position. A result code puts up an end panel with a six-tick countdown that ends in a
 * scene change to map 23201. GuildWarView reads its own state message to choose which round tab
 * and which panels to show.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.battle;
using com.game.module.core;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using Proto;
using System.Linq;
using Com.Game.Module.Guild;
using PCustomDataType;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class GuildWarBattleView : BaseView<GuildWarBattleView>, BattleViewNode
{
	/// <summary>
	/// Collapse/expand button for the side panel; FunctionMenuSwitch rotates it and slides it along
	/// with the panel.
	/// </summary>
	private Button btnLeft;
	/// <summary>
	/// True while the side panel is expanded; starts expanded, matching panel x = 0.
	/// </summary>
	private bool isOpen = true;
	private UISprite[] balls = new UISprite[3];
	private UnityEngine.GameObject[] preTitle = new UnityEngine.GameObject[2];
	private UnityEngine.GameObject[] finalTitle = new UnityEngine.GameObject[3];
	private GameObject panel;
	/// <summary>
	/// Snapshot shared with FamilyWarModel; it is read again on open and on data code 3, so the
	/// field may trail the model between those points.
	/// </summary>
	private Proto.GuildWarLiveInfoMsg_55_3 info = Singleton<FamilyWarModel>.Instance.warInfo;
	/// <summary>
	/// Time of the last once-per-second tick in Update.
	/// </summary>
	private float time = UnityEngine.Time.time;
	/// <summary>
	/// Seconds left on the end-panel countdown; -1 means no countdown is running.
	/// </summary>
	private int exitTime = -1;
	private UnityEngine.GameObject container;
	private UIToggle tog_task;
	private UIToggle tog_rank;
	private UILabel lbl_leftScore;
	private UILabel lbl_middleScore;
	private UILabel lbl_rightScore;
	private UILabel lbl_myScore;
	private UILabel lbl_reviveTime;
	private UILabel lbl_overTips;
	private UILabel lbl_overMyRank;
	private UILabel lbl_overGuildRank;
	private UILabel lbl_overTime;
	private UILabel lbl_myRankScore;
	private UILabel lab_time;
	private UIGrid gri_reward;
	private UnityEngine.GameObject go_priTitle;
	private UnityEngine.GameObject go_finalTitle;
	private UnityEngine.GameObject go_rewardItem;
	private UnityEngine.GameObject go_tips;
	private UnityEngine.GameObject go_over;
	private UnityEngine.GameObject go_revive;
	private UnityEngine.GameObject go_time;
	/// <summary>
	/// Whichever title bar (two-guild or three-guild) UpdateTask last chose; Update shows or hides
	/// it by phase.
	/// </summary>
	private UnityEngine.GameObject go_curTitle;
	private bool run = false;
	private int last = 0;

	public override ViewLayer layerType
	{
		get
		{
			return ViewLayer.NoneLayer;
		}
	}

	public override bool IsLazyUI
	{
		get
		{
			return true;
		}
	}


	/// <summary>
	/// Looks up every widget once; UpdateTask and UpdateRank test balls[0] for null so calls made
	/// before this has run do nothing.
	/// </summary>
	protected override void Init()
	{
		btnLeft = NGUITools.FindInChild<Button>(gameObject, "container/btnLeft");
		btnLeft.onClick = FunctionMenuSwitch;
		panel = this.FindChild("container/panel");
		container = this.FindChild("container");
		tog_task = this.FindInChild<UIToggle>("container/panel/btnTask");
		tog_rank = this.FindInChild<UIToggle>("container/panel/btnRank");
		// The handler runs on both check and uncheck; only checking activates the rank panel, but
		// the list is rebuilt either way.
		tog_rank.onStateChange += o => 
		{
			if (o)
			{
				this.FindChild("container/panel/rank").SetActive_EX(true);
			}
			UpdateRank();
		};
		lbl_myScore = this.FindInChild<UILabel>("container/panel/task/score");
		lbl_myRankScore = this.FindInChild<UILabel>("container/panel/rank/score");
		
		// Three totem balls and three final-round title slots share the indices 0..2, which
		// correspond to totem key or camp i + 1.
		for (int i = 0; i < 3; i++)
		{
			balls[i] = this.FindInChild<UISprite>("container/panel/task/" + i);
			finalTitle[i] = this.FindChild("title1/" + i);
		}

		for (int i = 0; i < 2; i++)
		{
			preTitle[i] = this.FindChild("title/" + i);

		}
		go_priTitle = this.FindChild("title");
		go_finalTitle = this.FindChild("title1");
		
		gri_reward = this.FindInChild<UIGrid>("container/panel/rank/ScrollView/items");
		go_rewardItem = this.FindChild("container/panel/rank/ScrollView/items/0");
		
		go_tips = this.FindChild("tips");
		go_revive = this.FindChild("tips/revive");
		go_over = this.FindChild("tips/over");
		go_time = this.FindChild("time");
		
		lab_time = this.FindInChild<UILabel>("time/time");
		lbl_reviveTime = this.FindInChild<UILabel>("tips/revive/return/Label");
		lbl_overTime = this.FindInChild<UILabel>("tips/over/exit/Label");
		lbl_overMyRank = this.FindInChild<UILabel>("tips/over/my");
		lbl_overGuildRank = this.FindInChild<UILabel>("tips/over/guild");
		lbl_overTips = this.FindInChild<UILabel>("tips/over/desc");
		
		var btn_exit = this.FindInChild<Button>("tips/over/exit");
		
		btn_exit.onClick = ExitOnClick;
		
	}

	/// <summary>
	/// Resets scores to zero before the first model refresh; the task tab is checked after a 0.5 s
	/// delay.
	/// </summary>
	protected override void HandleAfterOpenView()
	{
		lbl_myScore.text = "0";
		lbl_myRankScore.text = "0";

		vp_Timer.In(0.5f, () =>
		{
			tog_task.value = true;
		});
		
		go_tips.SetActive(false);
		
		go_finalTitle.SetActive_EX(false);
		go_priTitle.SetActive_EX(false);
		// Reloads the snapshot, since the field initializer captured it when the view object was
		// created.
		info = Singleton<FamilyWarModel>.Instance.warInfo;
		UpdateTask();
		UpdateTitle();


		// No phase banner is shown when already on map 23201.
		if (MapParser.Instance.MapId != 23201)
		{
			Singleton<CopyPhaseView>.Instance.OpenTheView(MapParser.Instance.MapId, 1);
		}
		

		
		
	}

	protected override void HandleBeforeCloseView()
	{
		base.HandleBeforeCloseView();

		go_tips.SetActive(false);
	}

	/// <summary>
	/// In the ready phase, both title bars are hidden and the countdown panel shows a fixed
	/// preparation message; otherwise the countdown panel is hidden.
	/// </summary>
	private void UpdateTitle()
	{
		if (Singleton<FamilyWarModel>.Instance.IsInReadyTime())
		{
			go_finalTitle.SetActive_EX(false);
			go_priTitle.SetActive_EX(false);
			go_time.SetActive_EX(true);
			this.FindInChild<UILabel>("time/Sprite (1)/Label").text = "家族战准备中";
		}
		else
		{
			go_time.SetActive_EX(false);
		}
	}

	/// <summary>
	/// Colours each totem by owner and fills whichever title bar fits the number of guilds.
	/// </summary>
	private void UpdateTask()
	{
		if (info == null || balls[0] == null)
		{
			return;
		}
		lbl_myScore.text = info.score.ToString();
		lbl_myRankScore.text = info.score.ToString();
		// With no totem data, all three balls show the neutral sprite tuteng_0.
		if (info.totemInfo.Count == 0)
		{
			for (int i = 0; i < 3; i++)
			{
				balls[i].spriteName = "tuteng_0";
			}
		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				// Totem keys are 1-based, so ball i matches key i + 1.
				var camp = info.totemInfo.Find(o => o.key == i + 1);
			
				// An owner of 0 means neutral; the player's own guild gets tuteng_1 and any other
				// guild gets tuteng_2.
				if (camp.val == 0)
				{
					balls[i].spriteName = "tuteng_0";
				}

				else if (camp.val == MeVo.instance.guildId)
				{
					balls[i].spriteName = "tuteng_1";
				}
				else
				{
					balls[i].spriteName = "tuteng_2";

				}
			}
		}
		

		
		// Titles are filled only during the fight phase; Update does the showing and hiding
		// through go_curTitle.
		if (Singleton<FamilyWarModel>.Instance.IsInFightTime())
		{
			// Three guilds use the final-round bar, indexed by camp 1..3; any other count uses the
			// two-sided bar.
			if (info.guildInfo.Count == 3)
			{
				go_curTitle = go_finalTitle;
				go_priTitle.SetActive_EX(false);
				for (int i = 0; i < 3; i++)
				{

					var camp = info.guildInfo.Find(o => o.camp == i + 1);
					if (camp != null)
					{

						// The guild name is split by GetGuildNameIcon, element 1 is used, and it
						// is shortened by GetSimpleName to length 8.
						finalTitle[i].FindInChild<UILabel>("name").text = VoUtils.GetSimpleName(Singleton<GuildMode>.Instance.GetGuildNameIcon(camp.guildName)[1], 8);
						finalTitle[i].FindInChild<UILabel>("score").text = camp.score.ToString();
					}else
					{
						finalTitle[i].FindInChild<UILabel>("name").text = "暂无信息";
						finalTitle[i].FindInChild<UILabel>("score").text =  "0";
					}
			
				}
			}
			else
			{
				go_curTitle = go_priTitle;
				go_finalTitle.SetActive_EX(false);
				var my = info.guildInfo.Find(o => o.guildId == MeVo.instance.guildId);
				// The opponent is the first entry whose guild id differs from the player's; with
				// more than two entries the others are ignored.
				var enemy = info.guildInfo.Find(o => o.guildId != MeVo.instance.guildId);
				if (my != null)
				{
					preTitle[0].FindInChild<UILabel>("name").text = VoUtils.GetSimpleName(Singleton<GuildMode>.Instance.GetGuildNameIcon(my.guildName)[1], 8);
					preTitle[0].FindInChild<UILabel>("score").text = my.score.ToString();
				}else
				{
					preTitle[0].FindInChild<UILabel>("name").text = "暂无信息";
					preTitle[0].FindInChild<UILabel>("score").text =  "0";
				}
				if (enemy != null)
				{
					preTitle[1].FindInChild<UILabel>("name").text = VoUtils.GetSimpleName(Singleton<GuildMode>.Instance.GetGuildNameIcon(enemy.guildName)[1], 8);
					preTitle[1].FindInChild<UILabel>("score").text = enemy.score.ToString();

				}
				else
				{
					preTitle[1].FindInChild<UILabel>("name").text = "暂无信息";
					preTitle[1].FindInChild<UILabel>("score").text =  "0";

				}
			}
		}
	}

	public override void RegisterUpdateHandler()
	{
		Singleton<FamilyWarModel>.Instance.dataUpdated +=
			DataUpdatedWithParam;
	}

	public override void CancelUpdateHandler()
	{
		Singleton<FamilyWarModel>.Instance.dataUpdated -=
			DataUpdatedWithParam;
	}

	/// <summary>
	/// Code 3 reloads the snapshot and refreshes the task and rank lists, keeping the scroll
	/// position. Code 16 repaints from the current snapshot and updates the title. Code 4 opens the
	/// end panel.
	/// </summary>
	private void DataUpdatedWithParam(object sender, int code)
	{
		if (code == 3)
		{
			info = Singleton<FamilyWarModel>.Instance.warInfo;
			UpdateTask();
			UpdateRank(false);
		}


		if (code == 16)
		{
			UpdateTask();
			UpdateTitle();
		}
		else  if (code == 4)
		{
		Exit();
		}
	}

	/// <summary>
	/// All work here is throttled to one pass per second of game time.
	/// </summary>
	public override void Update()
	{
		if (UnityEngine.Time.time - time >= 1)
		{
			time = UnityEngine.Time.time;
			
			// Countdown trace: Exit sets 6; the ticks show 5,4,3,2,1,0; the tick after 0 leaves,
			// so about seven seconds pass from the panel opening.
			if(exitTime==-1){}
			else if (exitTime == 0)
			{
				exitTime = -1;
				ExitOnClick(null);
			}
			else
			{
				exitTime--;
				lbl_overTime.text = "继续(" + exitTime + "s)";
			}

			if (Singleton<FamilyWarModel>.Instance.IsInFightTime())
			{
				if (AppMap.Instance.me != null)
				{
					if (!isIn)
					{
						// The player is inside while local x is strictly between 33 and 40. The
						// isIn flag sends Request_55_6 once on entry and Request_55_7 once on
						// exit, not every tick.
						if (AppMap.Instance.me.transform.localPosition.x > 33 && AppMap.Instance.me.transform.localPosition.x < 40)
						{
							isIn = true;
							Singleton<FamilyWarControl>.Instance.Request_55_6();
						}
					}

					if (isIn && (AppMap.Instance.me.transform.localPosition.x <= 33
					    || AppMap.Instance.me.transform.localPosition.x >= 40))
					{
						isIn = false;
						Singleton<FamilyWarControl>.Instance.Request_55_7();
					}
				}
			}
			
			
			if (Singleton<FamilyWarModel>.Instance.warInfo != null)
			{
				// In the ready phase the title bar is hidden and the remaining time is shown as
				// mm:ss. After that, the title is shown and the phase banner opens when the end
				// time equals 5, then again 6 s later.
				var endtime = Singleton<FamilyWarModel>.Instance.GetEndTime();
				if (Singleton<FamilyWarModel>.Instance.IsInReadyTime())
				{
					if (go_curTitle != null)
					{
						go_curTitle.SetActive_EX(false);
					}
					lab_time.text =TimeUtil.GetTimeMmss(endtime);	
				}
				else
				{
					if (go_curTitle != null)
					{
						go_curTitle.SetActive_EX(true);
					}
					if (endtime == 5)
					{
						Singleton<CopyPhaseView>.Instance.OpenTheView(MapParser.Instance.MapId, info.stage);
						vp_Timer.In(6f, () =>
						{
							Singleton<CopyPhaseView>.Instance.OpenTheView(MapParser.Instance.MapId, info.stage);
							
						});
                        
					}
				}
			}
		}
	}


	/// <summary>
	/// Whether the player was inside the x range on the previous tick.
	/// </summary>
	private bool isIn;
	/// <summary>
	/// Shared by the exit button and the countdown end; it stops the countdown, returns to map
	/// 23201 unless already there, and hides the tips.
	/// </summary>
	private void ExitOnClick(GameObject go)
	{
		exitTime = -1;
		if (MapParser.Instance.MapId != 23201)
		{
			Singleton<MapMode>.Instance.changeScene(23201, true, 0, 0, 0, null, false, false,true);
		}
		
		go_tips.SetActive(false);
	}

	/// <summary>
	/// Shows the result panel from the model's resultInfo and starts the countdown that Update runs
	/// down.
	/// </summary>
	public void Exit()
	{
		go_tips.SetActive(true);
		go_tips.GetComponent<UIAnchor>().enabled = true;
		go_revive.SetActive(false);
		go_over.SetActive(true);

		lbl_overGuildRank.text = Singleton<FamilyWarModel>.Instance.resultInfo.guildScore.ToString();
		lbl_overTips.text = Singleton<FamilyWarModel>.Instance.resultInfo.isWin == 1 ? "恭喜，获得家族战的胜利！" : "抱歉，未获得家族战的胜利";
		lbl_overMyRank.text = Singleton<FamilyWarModel>.Instance.resultInfo.roleScore.ToString();
		exitTime = 6;
	}




	/// <summary>
	/// Builds one row per personal reward entry; restSV resets the scroll view first, and data
	/// updates pass false so the list does not jump.
	/// </summary>
	private void UpdateRank(bool restSV = true)
	{
		if (info == null || balls[0] == null)
		{
			gri_reward.gameObject.SetActive_EX(false);
			return;
		}

		gri_reward.gameObject.SetActive_EX(true);
		if (restSV)
		{
			this.FindInChild<UIScrollView>("container/panel/rank/ScrollView").ResetPosition();
		}


		var rewards = BaseDataMgr.instance.GetDataListByType<SysGuildwarRewardPerson>();

		// Row objects come from the grid template go_rewardItem, one per reward entry.
		var list = VoUtils.GetGameObjList(gri_reward, go_rewardItem, rewards.Count, true);

		for (int i = 0; i < list.Count; i++)
		{
			list[i].FindInChild<UILabel>("name").text = "击杀人数:";
			
			list[i].SetActive_EX(true);
			
			list[i].FindInChild<UILabel>("score").text=rewards[i].id.ToString();
			
			// The reward is marked reached only when the threshold is below the score: threshold
			// 10 with score 10 stays unmarked, and score 11 marks it.
			list[i].FindChild("get").SetActive(rewards[i].id < info.score);
			
			var drop = BaseDataMgr.instance.GetDataById<SysDrop>(rewards[i].drop);
			
			var itemgo = list[i].FindChild("item");

			var item = itemgo.AddMissingComponent<ItemContainer>().initContainer();
			// Only the first drop entry is shown, as item id then count, scaled to 0.6.
			item.setGoods(drop.drop_list[0][0], 0, true);
			item.setItemCount(drop.drop_list[0][1]);
			item.updateGoodsSprite();
			item.transform.localScale = Vector3.one * 0.6f;
	
		}
		gri_reward.Reposition();
	}

	
	
	/// <summary>
	/// Battle node hook: on guild war maps it shows this HUD, closes the battle top view, shows the
	/// exit button and returns true; otherwise it returns false so other nodes can take over.
	/// </summary>
	public bool TryOpen(BattleView battle)
	{
		if (MapParser.Instance.IsGuildWar)
		{
			gameObject.SetActive(true);
			battle.CloseTopView(false);
			Singleton<MainTopRightView>.Instance.SetShowExit(true);
			OpenView();
			return true;
		}
		return false;
	}


	/// <summary>
	/// Flips the expanded state. The button turns 180° and moves to x 71 or -73 over 0.15 s. The
	/// panel slides to x 0 or -263 over 0.2 s.
	/// </summary>
	private void FunctionMenuSwitch(GameObject go)
	{
		isOpen = !isOpen;
		Vector3 tmpPos = panel.transform.localPosition;
		btnLeft.transform.Rotate(new Vector3(0, 0, 180));
		if (isOpen)
		{
			tmpPos.x = 0;
			TweenPosition.Begin(btnLeft.gameObject, 0.15f, new Vector3(71, 55, 0));
		}
		else
		{
			tmpPos.x = -263;
			TweenPosition.Begin(btnLeft.gameObject, 0.15f, new Vector3(-73, 55, 0));
		}

		TweenPosition.Begin(panel, 0.2f, tmpPos);
	}

	/// <summary>
	/// Collapses the panel if needed, then hides the toggle button; Show does the reverse.
	/// </summary>
	public void Hide()
	{
		if (isOpen)
		{
			FunctionMenuSwitch(null);
		}

		btnLeft.SetActive(false);
	}

	public void Show()
	{
		if (!this.isOpen)
		{
			FunctionMenuSwitch(null);
		}

		btnLeft.SetActive(true);
	}

	/// <summary>
	/// An active object is cycled off and on first. The container then fades and slides between x
	/// -190 and 0 over 0.5 s, in whichever direction the flag asks for.
	/// </summary>
	public void SetActive(bool active)
	{
		if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}

		if (active)
		{
			TweenUtils.AddTweenAlphaComponent(container, 0f, 1f, 0.5f, true);
			Vector3 localPosition = container.transform.localPosition;
			TweenUtils.AddTweenPositionComponent(container, new Vector3(-190f, localPosition.y, localPosition.z),
				new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseInOut);
		}
		else
		{
			TweenUtils.AddTweenAlphaComponent(container, 1f, 0f, 0.5f, true);
			Vector3 localPosition2 = container.transform.localPosition;
			TweenUtils.AddTweenPositionComponent(container, new Vector3(0f, localPosition2.y, localPosition2.z),
				new Vector3(-190f, localPosition2.y, localPosition2.z), 0.5f, true, UITweener.Method.EaseInOut);
		}
	}
}

namespace Com.Game.Module.GuildWar
{
	/// <summary>
	/// Empty control with no network handlers.
	/// </summary>
	[Obsolete("废弃掉的，最新的为FamilyWarControl")]
	public class GuildWarControl : BaseControl<GuildWarControl>
	{
		protected override void NetListener()
		{
		}
	}
	
	[Obsolete("废弃掉的，最新的为FamilyWarModel")]
	public class GuildWarMode : BaseMode<GuildWarMode>
	{
	}
	
	/// <summary>
	/// City panel with ready, start and final layouts selected by the round toggles; uses asset
	/// bundle UI/GuildWar/GuildWarView and panel id 75.
	/// </summary>
	[Obsolete("废弃掉的，最新的为FamilyWarView")]
public class GuildWarView : BaseView<GuildWarView>
{
	private UILabel lbl_time;
	private UILabel lbl_readyTime;
	private UILabel lbl_startTime;
	
	private UILabel lbl_leftGuild;
	private UILabel lbl_rightGuild;
	private UILabel lbl_myScore;

	private Button btn_rank;
	private Button btn_score;
	private Button btn_apply;
	private Button btn_go;

	private GameObject go_rank;
	private GameObject go_score;
	private GameObject go_my;
	private GameObject go_fightItem;
	
	private GameObject go_final;
	private GameObject go_pre;
	private GameObject go_ready;

	private GameObject go_rankItem;
	private GameObject go_rewardItem;
	private GameObject go_start;
	private UIToggle tog_first;
	private UIToggle tog_second;
	private UIToggle tog_final;
	private UIGrid gri_fight;
	private UIGrid gri_rank;
	private UIGrid gri_reward;
	
	
	private GameObject[] nowTips=new GameObject[3];




	/// <summary>
	/// State message that drives every layout choice; state values, canJoin and endTime are read
	/// throughout.
	/// </summary>
	private Proto.GuildWarStateMsg_55_1 info;


	public override string url
	{
		get
		{
			return "UI/GuildWar/GuildWarView.assetbundle";
		}
	}


	public override bool isDestroy
	{
		get
		{
			return true;
		}
	}


	public override int panelID
	{
		get
		{
			return 75;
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

	/// <summary>
	/// Wires close buttons for the main, rank and score panels. Joining closes the view and moves
	/// to map 23201, and applying sends Request_55_2.
	/// </summary>
	protected override void Init()
	{
		FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
		FindInChild<Button>("rank/btn_close").onClick = o => { go_rank.SetActive(false); };
		FindInChild<Button>("score/btn_close").onClick = o => { go_score.SetActive(false); };

		lbl_time = FindInChild<UILabel>("time");
		lbl_readyTime = FindInChild<UILabel>("ready/time");
		lbl_startTime = FindInChild<UILabel>("start/time");
		lbl_rightGuild = FindInChild<UILabel>("start/pre/my/right");
		lbl_leftGuild = FindInChild<UILabel>("star/pre/my/left");
		
		lbl_myScore = FindInChild<UILabel>("score/score");
		
		go_rank = FindChild("rank");
		go_score = FindChild("score");
		go_my = FindChild("start/pre/my");
		go_final = FindChild("start/final");
		go_pre = FindChild("start/pre");
		go_start = FindChild("start");
		go_ready = FindChild("ready");


		go_fightItem = FindChild("start/pre/scrollview/grid/0");
		go_rankItem = FindChild("rank/items/grid/0");
		go_rewardItem = FindChild("score/items/grid/0");
		
		gri_fight = FindInChild<UIGrid>("start/pre/scrollview/grid");
		gri_rank = FindInChild<UIGrid>("rank/items/grid");
		gri_reward = FindInChild<UIGrid>("score/items/grid");
		
		
		
		FindInChild<Button>("btn_rank").onClick = o => { go_rank.SetActive(true); };
		btn_go = FindInChild<Button>("start/btn_go");
		btn_go.onClick = o =>
		{
			CloseView();
			Singleton<MapMode>.Instance.changeScene(23201, true, 0, 0, 0, null, false, false,true);
		};
		btn_apply = FindInChild<Button>("ready/btn_apply");
		btn_apply.onClick = o => { Singleton<FamilyWarControl>.Instance.Request_55_2(); };

		tog_final = FindInChild<UIToggle>("toggles/ckb_final");
		tog_first = FindInChild<UIToggle>("toggles/ckb_first");
		tog_second = FindInChild<UIToggle>("toggles/ckb_second");

		// All three round toggles share one handler, which uses UIToggle.current to tell them
		// apart.
		tog_second.onStateChange = tog_first.onStateChange = tog_final.onStateChange = OnStateChange;
		
		
		for (int i = 0; i < 3; i++)
		{
			nowTips[i] = FindChild("nowTips/" + i);
		}
	}

	/// <summary>
	/// Acts only when a toggle turns on. The final tab shows the start layout for states 11 and 12
	/// and the ready layout otherwise. The first tab shows the ready layout before state 3 or while
	/// applying is open.
	/// </summary>
	private void OnStateChange(bool b)
	{
		if (b)
		{
			int round = info.state;
			round -= 2;
			if (round > 4)
			{
				round -= 4;
			}
			if (UIToggle.current == tog_final)
			{
				if (info.state == 11 || info.state == 12)
				{
					go_start.SetActive(true);
					go_final.SetActive(true);
					go_pre.SetActive(false);
					go_ready.SetActive(false);
					lbl_startTime.text = LanguageManager.GetWord("GuildWarView_1005");
				}
				else
				{
					go_start.SetActive(false);
					go_ready.SetActive(true);
					lbl_readyTime.text = LanguageManager.GetWord("GuildWarView_1005");
				}

				btn_go.SetActive(info.canJoin == 1);
			}
			else if (UIToggle.current == tog_first)
			{
				if (info.state < 3 || CanApply)
				{
					go_start.SetActive(false);
					go_ready.SetActive(true);
					// The same text choice as on the start layout: states above 4 use word 1003
					// and the rest use 1001.
					lbl_readyTime.text = info.state > 4
						? LanguageManager.GetWord("GuildWarView_1003")
						: LanguageManager.GetWord("GuildWarView_1001");
				}
				else
				{
					go_start.SetActive(true);
					go_final.SetActive(false);
					go_pre.SetActive(true);
					go_ready.SetActive(false);
					
					lbl_startTime.text = info.state > 4
						? LanguageManager.GetWord("GuildWarView_1003")
						: LanguageManager.GetWord("GuildWarView_1001");
				}

				btn_go.SetActive(info.canJoin == 1);
			}
			else if (UIToggle.current == tog_second)
			{
				btn_go.SetActive(info.canJoin == 1);
			}
			// CanApply is read after the branch because reading it also updates the apply button.
			btn_apply.SetActive(CanApply);
		}
	}
	


	private void UpdateStartInfo(List<PGuildWarMatch> list)
	{
		
	}
	
	/// <summary>
	/// Fills a match row of up to three names. The third slot and fight1 appear only with three
	/// names, and the fight marker shifts to x -100 in that case. Empty slots show grey placeholder
	/// text and filled slots are drawn in brown.
	/// </summary>
	private void UpdateInfoItem(GameObject go, List<string> list, int count)
	{
		go.FindChild("2").SetActive(list.Count == 3);
		go.FindChild("fight").transform.localPosition =
			new Vector3(list.Count == 3 ? -100 : 0, 0, 0);
		go.FindChild("fight1").SetActive(list.Count == 3);
		for (int i = 0; i < 3; i++)
		{
			UILabel lab = go.FindInChild<UILabel>(i.ToString());
			if (i >= list.Count)
			{
				lab.color = new Color(146f/255, 146f/255, 146f/255);
				lab.text = "无";
			}
			else
			{
				lab.color = new Color(98f/255, 67f/255, 43f/255);
				lab.text = list[i];
			}
		}
	}

	/// <summary>
	/// Skips when nowTips was never found, such as before Init. It then selects the round tab,
	/// tips, schedule text, buttons and reward list for the current state.
	/// </summary>
	private void UpdateInfo()
	{
		if (!nowTips[0])
		{
			return;
		}
		// Round mapping: state minus 2, minus 4 more if above 4. Example: 5→3 and 9→7→3 pick the
		// second tab, 11→9→5 picks the final tab, and 3→1 and 7→5→1 pick the first tab.
		int round = info.state;
		round -= 2;
		if (round > 4)
		{
			round -= 4;
		}
		// The tab is set through a zero-delay timer rather than immediately.
		vp_Timer.In(0f, () =>
		{
			if (round == 3)
				tog_second.ForceSetValueTrue();
			else if (round == 5)
				tog_final.ForceSetValueTrue();
			else
				tog_first.ForceSetValueTrue();
		});
		

		
		// Current-round marker: slot 0 for states 3 or 5, slot 1 for 7 or 9, slot 2 for 11.
		nowTips[0].SetActive(info.state == 3 || info.state == 5);
		nowTips[1].SetActive(info.state == 7 || info.state == 9);
		nowTips[2].SetActive(info.state == 11);
		
		lbl_time.text = info.state >= 7 ? "预选赛&决赛：周六" : "预选赛：周三";
		tog_final.SetActive(info.state >= 7);
		btn_go.SetActive(info.canJoin == 1);
		btn_apply.SetActive(CanApply);
		UpdateRank();
		UpdateScore();
	}



	/// <summary>
	/// Besides its result, the getter sets the apply button: enabled when canJoin is 1, labelled as
	/// registered when canJoin is 2. Applying is open in states 1 or 6, or when endTime is 0.
	/// </summary>
	private bool CanApply
	{
		get
		{
			btn_apply.isEnabled = info.canJoin == 1;
			btn_apply.label.text = info.canJoin == 2 ? "已报名" : "报名";
			return info.state == 1 || info.state == 6 || info.endTime == 0;
		}
	}

	private void UpdateRank()
	{
	}
	
	/// <summary>
	/// One row per points reward, using the drop of the first drop id. Up to three item slots are
	/// filled and slots past the drop list length are hidden.
	/// </summary>
	private void UpdateScore()
	{
		var scoreList = BaseDataMgr.instance.GetDataListByType<SysGuildwarPointReward>();
		var list = VoUtils.GetGameObjList(gri_reward, go_rewardItem, scoreList.Count, true);
		for (int i = 0; i < list.Count; i++)
		{
			list[i].FindInChild<UILabel>("score").text = scoreList[i].id.ToString();

			var drop = BaseDataMgr.instance.GetDataById<SysDrop>(scoreList[i].drop[0]);
			for (int j = 0; j < 3; j++)
			{
				var itemgo = list[i].FindChild("grid/" + j);
				if (j < drop.drop_list.Length)
				{
					itemgo.SetActive(true);
					var item = itemgo.AddMissingComponent<ItemContainer>().initContainer();
					item.setGoods(drop.drop_list[j][0], 0, true);
					item.setItemCount(drop.drop_list[j][1]);
					item.updateGoodsSprite();
				}
				else
				{
					itemgo.SetActive(false);
				}
			}
		}
		gri_reward.Reposition();
	}


	/// <summary>
	/// Sends the state request, then paints at once from whatever info currently holds; the reply
	/// arrives later through DateUpdate.
	/// </summary>
	protected override void HandleAfterOpenView()
	{
		Singleton<FamilyWarControl>.Instance.Request_55_1();
		UpdateInfo();
		
	}

	public override void RegisterUpdateHandler()
	{
		Singleton<GuildWarMode>.Instance.dataUpdated +=
			DateUpdate;
	}

	public override void CancelUpdateHandler()
	{
		Singleton<GuildWarMode>.Instance.dataUpdated -=
			DateUpdate;
	}

	/// <summary>
	/// Code 1 repaints everything; code 2 refreshes only the join and apply buttons.
	/// </summary>
	private void DateUpdate(object sender, int code)
	{
		if (code == 1)
		{
			UpdateInfo();
		}

		if (code == 2)
		{
			btn_go.SetActive(info.canJoin == 1);
			btn_apply.SetActive(CanApply);
		}
	}
}
}
