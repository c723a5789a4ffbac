/*
 * Drives one row in a list of other miners who can be helped. SetData fills the name, head icon
 * and help reward, Update refreshes a countdown, and the help button passes the row's role id to
 * GoldMinerControl.HelpOther. This class does not hook Update to the engine, so the owner must
 * call it for the countdown to move.
 */
using Com.Game.Module;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using com.game.module.SystemData;
using Proto;
using PCustomDataType;
using Com.Game;
using XLua;
using com.game.sound;

[Hotfix(HotfixFlag.Stateless)]
public class MinerHelpItem
{
	private UISprite m_headIcon;
	private ItemContainer m_rewardItem1;
	private ItemContainer m_rewardItem2;
	private UILabel m_name;
	private UILabel m_coldDown;
	public int RemainTime{ get; set;}
	private Button m_btnHelp;
	public ulong m_roleId;
	float timer = 1f;
	public MinerHelpItem (GameObject obj)
	{
		m_headIcon = NGUITools.FindInChild<UISprite> (obj, "head");
		m_rewardItem1 = NGUITools.AddMissingComponent<ItemContainer> (NGUITools.FindChild (obj, "item1")).initContainer ();
		m_rewardItem2 = NGUITools.AddMissingComponent<ItemContainer> (NGUITools.FindChild (obj, "item2")).initContainer ();
		m_btnHelp = NGUITools.FindInChild<Button> (obj, "btn_help");
		m_name = NGUITools.FindInChild<UILabel> (obj, "name");
		m_coldDown = NGUITools.FindInChild<UILabel> (obj, "time");
		m_btnHelp.onClick = OnHelpBtnClick;
	}

	private void InitGift()
	{
		// The first num pair of config row 1057 supplies the reward shown in the first slot, and
		// the second slot is always hidden.
		SysMiscClient config = BaseDataMgr.instance.GetDataById<SysMiscClient>(1057);
		if(Singleton<GoldMinerModel>.Instance.HelpRewardTimes > 0)
		{
			m_rewardItem1.SetItem(config.num[0][0],config.num[0][1]);
		}
		// The first slot is hidden whenever HelpRewardTimes is zero.
		m_rewardItem1.SetActive(Singleton<GoldMinerModel>.Instance.HelpRewardTimes != 0);
		m_rewardItem2.SetActive(false);
	}

	public void SetData(PMinerInfo info)
	{
		InitGift();
		m_roleId = info.roleId;
		RemainTime = (int)info.remainTime;
		m_name.text = info.name;
		m_headIcon.SetHeadIcon(info.customIcon,info.job,info.sex,info.turnLvl);
	}

	public void Update()
	{
		// RemainTime is compared with the server timestamp as an end time. With RemainTime 5000
		// and Timestamp 4700 the label shows 300 seconds as hh:mm:ss. Once the timestamp passes
		// RemainTime the label keeps its last text.
		if(this.RemainTime - ServerTime.Instance.Timestamp >= 0)
		{
			m_coldDown.text = TimeUtil.GetTimeHhmmss(this.RemainTime - ServerTime.Instance.Timestamp);
		}
	}
	private void OnHelpBtnClick(GameObject obj)
	{
		Singleton<GoldMinerControl>.Instance.HelpOther(m_roleId);
	}
}
