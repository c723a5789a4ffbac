/*
 * Shows the player's guild members in a scrolling grid, with buttons to apply, recruit and quit,
 * and six headers that sort the list. OpenTheView stores the guide flag and asks GuildMode for the
 * member list. GuildMode's dataUpdated event is subscribed in OnRegiest and removed in OnRemove,
 * and it drives UpdateMemberInfo, which rebuilds one GuildMemberItem per member and recounts who
 * is online. A sort click copies GuildMode's cached list, reorders the copy and passes it to
 * UpdateMemberInfo, so the cached order is untouched. A shared arrow and a selection mark are
 * re-parented between headers and rows to show the current sort and the chosen member.
 */
using System.Collections.Generic;
using Com.Game.Module.Guild;
using Proto;
using PCustomDataType;
using UnityEngine;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.LocalVar;
using com.game.module.Guide;
using com.game;
using com.game.vo;
using System;
using com.game.utils;
using XLua;

[Hotfix(Flag = HotfixFlag.Stateless)]
public class GuildMenberView : SimpleView
{
	private Button m_btnApply;
	private Button m_btnHiring;
	private Button m_btnQuit;

	private GameObject m_memberPrefab;
	private UIScrollView m_memberSV;
	private UIGrid m_memberGrid;

	private UILabel labOnline;

	private List<GuildMemberItem> memberItemList = new List<GuildMemberItem>();


	private GameObject m_redPoint;

	private GameObject go_markRoot;
	private GameObject go_itemMark;
	private GameObject go_jiantou;
	private Button btn_job;
	private Button btn_title;
	private Button btn_fight;
	private Button btn_activity;
	private Button btn_online;
	private Button btn_lvl;

	private bool isPower;

	/// <summary>
	/// The sort state lives across clicks and hides. Clicking the current header flips isUp, and
	/// clicking any other header sets it back to true.
	/// </summary>
	private SortType curSort = SortType.Online;
	private bool isUp = true;



	protected override void Init()
	{
		base.Init();

		m_memberSV = FindInChild<UIScrollView>("left/guild_info/list/sv_");
		m_memberGrid = NGUITools.FindInChild<UIGrid>(m_memberSV.gameObject, "grid");
		// The grid's first child is the row template handed to VoUtils.GetGameObjList. It is
		// hidden so it does not appear as an empty row.
		m_memberPrefab = m_memberGrid.transform.GetChild(0).gameObject;
		m_memberPrefab.SetActive(false);



		m_btnHiring = FindInChild<Button>("btn_oneKey");
		m_btnHiring.onClick = OnHiringClick;

		m_btnApply = FindInChild<Button>("btn_apply");
		m_btnApply.onClick = (o) =>
			{
				Singleton<GuildApplyView>.Instance.OpenView();
			};

		// This marker on the apply button is shown or hidden once a second by Update, following
		// GuildMode.ShowApplyTips.
		m_redPoint = m_btnApply.FindChild("hhhd");
		m_redPoint.SetActive(false);

		m_btnQuit = FindInChild<Button>("btn_remove");
		m_btnQuit.onClick = (o) =>
			{
				QuitGuildOnClick();
			};

		labOnline = FindInChild<UILabel>("onLine");   //在线人数

		go_markRoot = FindChild("go_markRoot");
		go_itemMark = NGUITools.FindChild(go_markRoot, "go_itemMark");
		// The headers are named "0" to "5". SortOnClick parses the name into SortType, so these
		// names must match the enum order, from lvl as 0 to Online as 5.
		btn_lvl =  FindInChild<Button>("sort/0");
		btn_job = FindInChild<Button>("sort/1");
		btn_title = FindInChild<Button>("sort/2");
		btn_fight =  FindInChild<Button>("sort/3");
		btn_activity = FindInChild<Button>("sort/4");
		btn_online = FindInChild<Button>("sort/5");
		go_jiantou = FindChild("sort/jiantou");
		btn_lvl.onClick = btn_job.onClick = btn_title.onClick = btn_fight.onClick = btn_activity.onClick = btn_online.onClick = SortOnClick; 
	}

	private void SortOnClick(GameObject go)
	{
		// int.Parse throws if a header name is not a number. Clicking "sort/3" gives
		// SortType.Fight.
		SortType type = (SortType)int.Parse(go.name);
		// For example, clicking Fight twice sorts by fight power from high to low the first time
		// (isUp true) and from low to high the second time.
		if(type == curSort)
			isUp = !isUp;
		else
			isUp = true;
		curSort = type;
		// The arrow moves under the clicked header and turns 180 degrees for isUp and 0 degrees
		// otherwise.
		UtilsHelper.AddChild(go.transform, go_jiantou.transform, true);

		go_jiantou.transform.localRotation = Quaternion.Euler(0, 0, isUp ? 180 : 0);

		GuildMemberListMsg_31_7 msg = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
		if (null == msg)
			return;
		// The list is copied so that sorting does not reorder the list held in GuildMode's cached
		// message.
		List<PGuildMember> members = new List<PGuildMember>(msg.list);
		switch(type)
		{
			case SortType.lvl:
				// With isUp, level is sorted high to low (b minus a), while Job sorts position low
				// to high. Each pair of branches only swaps the operands.
				if(isUp)
					members.Sort((a,b) => b.lvl - a.lvl);
				else
					members.Sort((a,b) => a.lvl - b.lvl);
				break;
			case SortType.Job:
				if(isUp)
					members.Sort((a,b) => (int)(a.position - b.position));
				else
					members.Sort((a,b) => (int)(b.position - a.position));
				break;
			case SortType.Title:
				if(isUp)
					members.Sort((a,b) => (int)(b.fightPointTitle - a.fightPointTitle));
				else
					members.Sort((a,b) => (int)(a.fightPointTitle - b.fightPointTitle));
				break;
			case SortType.Fight:
				if(isUp)
					members.Sort((a,b) => (int)b.fightPoint - (int)a.fightPoint);
				else
					members.Sort((a,b) => (int)a.fightPoint - (int)b.fightPoint);
				break;
			case SortType.Activity:
				if(isUp)
					members.Sort((a,b) => (int)(b.liveness - a.liveness));
				else
					members.Sort((a,b) => (int)(a.liveness - b.liveness));
				break;
			case SortType.Online:
				// Online has no key of its own: isUp keeps the cached order and the other
				// direction reverses it.
				if(isUp)
				{

				}
				else
					members.Reverse();
				break;
		}

		UpdateMemberInfo(true, members);
	}


	enum SortType
	{
		lvl,
		Job,
		Title,
		Fight,
		Activity,
		Online,
	}
	protected override void OnRegiest()
	{
		base.OnRegiest();
		Singleton<GuildMode>.Instance.dataUpdated += UpdateMemberHandle;
	}


	protected override void OnRemove()
	{
		base.OnRemove();
		Singleton<GuildMode>.Instance.dataUpdated -= UpdateMemberHandle;
	}

	public override void Hide()
	{
		base.Hide();

		// The mark returns to its root and the arrow returns to the online header. curSort and
		// isUp are not reset, so the arrow keeps the last direction.
		UtilsHelper.AddChild(go_markRoot.transform, go_itemMark.transform, false);
		UtilsHelper.AddChild(btn_online.transform, go_jiantou.transform, true);
		go_jiantou.transform.localRotation = Quaternion.Euler(0, 0, isUp ? 180 : 0);
	}

	private void OnHiringClick (GameObject go)
	{
		// While hiringTime is ahead of server time, the remaining seconds are shown instead of
		// recruiting. For example, hiringTime 1000 and now 940 pass 60 to GetRemainTime.
		if (Singleton<GuildMode>.Instance.hiringTime > ServerTime.Instance.Timestamp)
		{
			MessageManager.Show("喊话冷却"+TimeUtil.GetRemainTime((int)Singleton<GuildMode>.Instance.hiringTime - ServerTime.Instance.Timestamp));
		}
		else
		{
			Singleton<GuildMode>.Instance.Hiring ();
		}
	}

	private void QuitGuildOnClick()
	{
		// For this one guild id the player leaves at once. For every other id, LeaveGuild runs
		// only as the OK callback of a confirm dialog.
		if (MeVo.instance.guildId == 10000u)
		{
			LeaveGuild();
		}
		else
		{	
			ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GuildMemberView_100"), "OK_CANCEL", LeaveGuild);
		}
	}

	private void LeaveGuild()
	{
		Singleton<GuildMode>.Instance.LeaveGuild();
	}

	private void OnMemberItemClickCB(GameObject go)
	{
		UtilsHelper.AddChild(go.transform, go_itemMark.transform, true);
	}

	private void UpdateMemberHandle(object sender, int type)
	{
		// A members update rebuilds the whole list and resets the scroll. It reads GuildMode's
		// cached order, so any sort the user picked is dropped.
		if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS == type)
		{
			UpdateMemberInfo();
		}
		else if (Singleton<GuildMode>.Instance.UPDATE_MEMBER_MANAGER == type)
		{
			// A manager update with position 0 rebuilds without resetting the scroll. Any other
			// position is written in place onto each existing row through ManagerRoleId.
			if (Singleton<GuildMode>.Instance.ManagerPos == 0)
			{
				UpdateMemberInfo(false);
			}
			else
			{
				for (int i = 0; i < memberItemList.Count; i++)
				{
					memberItemList[i].SetMemberPosition(Singleton<GuildMode>.Instance.ManagerRoleId, Singleton<GuildMode>.Instance.ManagerPos);
				}
			}
		}
		else if (Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS == type)
		{
			UpdateMemberInfo();
		}
	}

	/// <summary>
	/// With a null list, GuildMode's cached list is used, and nothing is redrawn if no message is
	/// cached yet.
	/// </summary>
	private void UpdateMemberInfo(bool restSV = true, List<PGuildMember> list = null)
	{
		if (restSV)
		{
			m_memberSV._Reset_();
		}

		List<PGuildMember> members;
		if (null == list)
		{
			var msg = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
			if (null == msg)
			{
				return;
			}
			members = msg.list;
		}
		else
		{
			members = list;
		}
			
		// Items are recreated on every call. GetGameObjList supplies objects for members.Count
		// rows.
		memberItemList.Clear();
		int onlineCount = 0;
		List<GameObject> gameObjList = VoUtils.GetGameObjList(m_memberGrid, m_memberPrefab, members.Count);
		for (int i = 0; i < members.Count; i++)
		{
			GuildMemberItem item = new GuildMemberItem();
			item.Init(gameObjList[i], OnMemberItemClickCB);
			// The rank is the index in the given list, so after a sort it is the position in the
			// sorted order.
			int rank = i;
			item.SetMemberInfo(members[i], rank);
			memberItemList.Add(item);
			// A lastLogoutTime of 0 counts as online. If three members have logout times 0, 0 and
			// 12345, the label shows 2.
			if (members[i].lastLogoutTime == 0)
				onlineCount++;
		}

		var powerflag = LocalVarManager.GetBool("power_guide");
		// The guide script starts once, on a power open with at least two members. The flag is
		// saved first, so later refreshes skip it.
		if(isPower && !powerflag && memberItemList.Count > 1)
		{
			LocalVarManager.SetBool("power_guide", true);
			GuideScriptManager.Instance.BeginScript(998);
		}
		labOnline.text = "在线人员：" + onlineCount + "人";


		m_memberGrid.Reposition();
	}

	public	void	OpenTheView (bool isPower)
	{
		this.isPower = isPower;
		base.Show();

		// Nothing is drawn here. Rows appear when GuildMode raises dataUpdated and
		// UpdateMemberHandle calls UpdateMemberInfo.
		Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, false);
	}

	private void UpdateMyGuildInfoHandle(object sender, int type)
	{
		if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type)
		{
			UpdateMemberInfo();
		}
	}

	/// <summary>
	/// Time after which Update next checks the marker. If Time.time is 5.2, the next check comes
	/// after 6.2.
	/// </summary>
	private float redPointCheck;
	public void Update()
	{
		if (Time.time > redPointCheck)
		{
			redPointCheck = Time.time + 1;
			m_redPoint.SetActive(Singleton<GuildMode>.Instance.ShowApplyTips);
		}
	}
}
