/*
 * Shows the snatch log of the lords challenge: a text block with other players' records and a list
 * of the player's own records. On open it shows the cached data and asks the loot control for
 * fresh records. Update then repeats both requests every five seconds of real time. Loot model
 * updates are routed by code to the two display methods.
 */
using System;
using System.Collections.Generic;
using com.game.module.core;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.net;
using com.game.Public.Message;
using Proto;
using System.Linq;
using com.game.data;
using com.game.vo;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using Com.Game.Module.Arena;
using Com.Game.Module.Manager;

public class ChallengeTheLordsLogView : BaseView<ChallengeTheLordsLogView> {

	public override bool IsLazyUI
	{
		get{
			return true;
		}
	}

	private UILabel lab_other;
	private GameObject go_person;
	private GameObject temp_me;
	private UIScrollView sv_;
	private UITable tab_;

	protected override void Init ()
	{
		base.Init ();
		lab_other = FindInChild<UILabel>("lab_other");
		go_person = FindChild("go_person");
		temp_me = FindChild("go_person/temp_me");
		sv_ = FindInChild<UIScrollView>("go_person/list/sv_");
		tab_ = FindInChild<UITable>("go_person/list/sv_/tab_");
	}

	protected override void HandleAfterOpenView ()
	{
		base.HandleAfterOpenView ();
		// Starts the poll timer at open, so the first repeat comes five seconds later.
		timer = Time.realtimeSinceStartup;
		this.ShowOtherLog ();
		this.ShowSelfLog (true);
		Singleton<LootControl>.Instance.GetLootRecordInfo ();
		Singleton<LootControl>.Instance.Request_127_13();
	}
	protected override void HandleBeforeCloseView ()
	{
		// Reset so that after the next open the first self-log update resets the scroll again.
		isFrist = true;
		base.HandleBeforeCloseView ();
	}

	public override void RegisterUpdateHandler ()
	{
		base.RegisterUpdateHandler ();
		Singleton<LootModel>.Instance.dataUpdated+=DataUpdated;
	}

	public override void CancelUpdateHandler ()
	{
		Singleton<LootModel>.Instance.dataUpdated-=DataUpdated;
		base.CancelUpdateHandler ();
	}

	public override void DataUpdated (object sender, int code)
	{
		base.DataUpdated (sender, code);
		// Only events from the loot model count. Code 255 refreshes the other-players text and 250
		// the own list. The scroll resets only on the first 250 after opening.
		if(sender == Singleton<LootModel>.Instance)
		{
			if(code == 255)
			{
				this.ShowOtherLog();
			}else if(code == 250)
			{
				this.ShowSelfLog(isFrist);
				isFrist = false;
			}
		}
	}

    private bool isFrist = true;
	private float timer = 0;
	public override void Update ()
	{
		base.Update ();
		// Real time is used, so the poll still runs when the game time scale changes.
		if (Time.realtimeSinceStartup - timer >= 5) {
			timer = Time.realtimeSinceStartup;
			Singleton<LootControl>.Instance.GetLootRecordInfo ();
			Singleton<LootControl>.Instance.Request_127_13 ();
		}
	}

	private void ShowOtherLog()
	{
		lab_other.text = Singleton<LootModel>.Instance.GetOtherInfo ();
	}

	private int snatchMaxCount = 0;
	private List<PCustomDataType.PChallengeLordSnatchLog> cacheSelf = new List<PCustomDataType.PChallengeLordSnatchLog>();
	private void ShowSelfLog(bool restSV = true)
	{
		if(restSV) ExtendUtils._Reset_(sv_, Vector3.zero);//重置滚动条
		cacheSelf.Clear();
		var snatch = Singleton<LootModel>.Instance.GetSelfInfo();
		var ss_snatch = Singleton<LootModel>.Instance.GetSelfInfo(false);
		// The first list's length is kept so each row can tell which list it came from; the second
		// list is appended after it.
		if(snatch!=null)snatchMaxCount = snatch.Count;
		if(snatch!=null)foreach(var item in snatch) cacheSelf.Add(item);
		if(ss_snatch!=null)foreach(var item in ss_snatch) cacheSelf.Add(item);
		// The old loader is recycled before a new one is built over the merged list.
		ExtendUtils.RecycleGFLoader(tab_.gameObject);
		ExtendUtils.BuildGFLoader(tab_.gameObject,temp_me,cacheSelf.Count,0,1,OnMeItemShow).Boot();
	}


	private void OnMeItemShow(GameObject go, int index, int fristIndex, bool reposition)
	{
		if(reposition) tab_.Reposition();
		var cacheData = cacheSelf.Count>index?cacheSelf[index]:null;
        if (cacheData != null) {
            // Example: with 3 entries from the first list and 2 from the second, rows 0 to 2 are
            // worded as the player's own raids. Rows 3 and 4 are worded as raids on the player.
            bool snatch = index < snatchMaxCount;
            string text=null;
            if (snatch)
            {
                // An isWin of 1 picks the success text with the score; any other value picks the
                // failure text.
                if (cacheData.isWin == 1)
                {//胜
                    text = string.Format("我成功夺走【{0}】[fff550]{1}[-]点积分\n本次挑战领主获得[fff550]{1}[-]点积分", ArenaMode.GetChallengerName(1, cacheData.roleId, cacheData.roleName), cacheData.score);
                }
                else
                {
                    text = string.Format("我抢夺【{0}】[fff550]失败[-] ", ArenaMode.GetChallengerName(1, cacheData.roleId, cacheData.roleName));
                }
            }
            else {
                if (cacheData.isWin == 1)
                {//胜
                    text = string.Format("【{0}】成功夺走你[fff550]{1}[-]点积分\n本次挑战领主扣除[fff550]{1}[-]点积分", ArenaMode.GetChallengerName(1, cacheData.roleId, cacheData.roleName),cacheData.score);
                }
                else
                {
                    text = string.Format("【{0}】掠夺你[fff550]失败[-]", ArenaMode.GetChallengerName(1, cacheData.roleId, cacheData.roleName));
                }
            }
            go.GetComponent<UILabel>().text = text;
        }
        else
        {
            // Rows past the end of the merged list are hidden.
            go.SetActive_EX(false);
        }
	}
}
