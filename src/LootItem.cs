/*
 * Drives one row of the loot target list. It binds the row's child widgets once, then draws a
 * PChallengeLordSnatch record as head icon, name, score, guild, fighting-power title, first
 * companion and relation. The loot button follows protectedCd: 0 allows looting, 1 shows a fixed
 * busy label, and larger values are an end timestamp that Update counts down every second through
 * SetLeftTimeValue. Clicking the head requests chat role info for anyone but the local player.
 * Clicking loot sends the loot request for the row's role id.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Manager;
using Com.Game.Module.Guild;
using Com.Game.Module.Friend;
using Com.Game.Module.Arena;
using Com.Game.Module.Chat;
using com.game;
using com.game.utils;
using Assets.Scripts.com.game.module.ChallengeTheLords;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class LootItem : MonoBehaviour
{
	private UILabel lab_name;
	private UILabel lab_score;
	private UILabel lab_relation;
	private UILabel lab_lv;
	private UILabel lab_guild;
	private Button btn_roleHead;
	private UISprite sp_roleHead;
	private Button btn_loot;
	private UILabel lab_cd;
	private UISprite sp_title;
	private GameObject temp_pet;
	private UILabel lab_pet_lv;
	private UISprite sp_pet_lv;
	private GameObject go_pet_star;
	private UISprite sp_petIcon;
	
	private PChallengeLordSnatch data;

	private bool inited;
	private float timer;
	/// <summary>
	/// Can be called repeatedly, because LootView calls it every time a recycled row is filled. The
	/// inited flag means only the first call looks up children and attaches click handlers.
	/// </summary>
	public void Init()
	{
		if (inited)
		{
			return;
		}
		lab_name = gameObject.FindInChild<UILabel>("lab_name");
		lab_score = gameObject.FindInChild<UILabel>("lab_score");
		lab_relation = gameObject.FindInChild<UILabel>("lab_relation");
		btn_roleHead = gameObject.FindInChild<Button>("btn_roleHead");
		btn_roleHead.onClick = OnRoleHeadBtnClick;
		lab_lv = btn_roleHead.gameObject.FindInChild<UILabel>("lab_lv");
		lab_guild = gameObject.FindInChild<UILabel>("lab_guild");
		sp_roleHead = btn_roleHead.gameObject.FindInChild<UISprite>("head_icon");
		btn_loot = gameObject.FindInChild<Button>("btn_loot");
		btn_loot.onClick = OnLootClick;
		sp_title = gameObject.FindInChild<UISprite>("sp_title");
		temp_pet = gameObject.FindChild("temp_pet");
		lab_pet_lv = temp_pet.FindInChild<UILabel>("level");
		sp_pet_lv = temp_pet.FindInChild<UISprite>("sp_lv");
		go_pet_star = temp_pet.FindChild("star");
		sp_petIcon = temp_pet.FindInChild<UISprite>("sp_petIcon");
		inited = true;
	}

	private void OnRoleHeadBtnClick(GameObject go)
	{
		if (data.roleId != MeVo.instance.Id)
		{
			ChatMode.Instance.requestChatRoleInfo(data.roleId, 2);
		}
	}

	private void OnLootClick(GameObject go)
	{
		// Any positive protectedCd blocks the request, even though the button is already disabled
		// in that state.
		if (data.protectedCd > 0)
		{
			return;
		}
		LootControl.Instance.Request_127_3(data.roleId);
	}
	
	public void SetData(PChallengeLordSnatch lootInfo)
	{
		this.data = lootInfo;
		sp_roleHead.SetHeadIcon(string.Empty, data.job, data.sex, data.turnLvl, true);
		lab_lv.text = data.lvl.ToString();
		lab_name.text = string.Format("[402d27]{0}", ArenaMode.GetChallengerName(data.sex, data.roleId, data.roleName));
		lab_score.text = string.Format("[925d3c]积分:[129f31]{0}", data.score);
		// The guild line is filled only when guildId is above 0, using the second element returned
		// by GetGuildNameIcon.
		lab_guild.text = data.guildId > 0 ? string.Format("[925d3c]家族:[402d27]{0}", Singleton<GuildMode>.Instance.GetGuildNameIcon(this.data.guildName)[1]) : string.Empty;
		// Restarts the one-second tick, so the countdown label next updates a full second after
		// each new record.
		timer = Time.realtimeSinceStartup;
		btn_loot.isEnabled = data.protectedCd == 0;
		if (data.protectedCd == 0)
		{
			btn_loot.label.text = "掠夺";
		}
		else if (data.protectedCd == 1)
		{
			btn_loot.label.text = "掠夺中";
		}
		else
		{
			SetLeftTimeValue();
		}
		SetTitle();
		SetPet();
		SetRelation();
	}

	private void SetTitle()
	{
		SysFightPointTitleVo vo = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(data.fpTitle);
		if (vo != null)
		{
			sp_title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
			sp_title.SetTitleIcon(vo.title.ToString());
		}
		else
		{
			sp_title.spriteName = string.Empty;
		}
	}

	private void SetPet()
	{
		lab_pet_lv.text = string.Empty;
		// Only the first pet entry is shown. Its key is the pet table id and its val is the star
		// count.
		PKeyValue kv = data.pet != null && data.pet.Count > 0 ? data.pet[0] : null;
		if (kv != null)
		{
			temp_pet.SetActive_EX(true);
			sp_petIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
			SysPetBase sysPetVo = BaseDataMgr.instance.GetDataById<SysPetBase>(kv.key);
			if (sysPetVo != null)
			{
				sp_petIcon.spriteName = (sysPetVo.head_icon / 10).ToString();
				sp_pet_lv.spriteName = "dj_" + sysPetVo.type;
			}
			for (int i=0; i<go_pet_star.transform.childCount; i++)
			{
				go_pet_star.transform.GetChild(i).gameObject.SetActive(i + 1 <= kv.val);
			}
		}
		else
		{
			temp_pet.SetActive_EX(false);
		}
	}

	private void SetRelation()
	{
		lab_relation.text = string.Format("[925d3c]{0}", Singleton<FriendMode>.Instance.GetRelationStr(data.roleId));
	}

	void Update()
	{
		if (Time.realtimeSinceStartup - timer > 1)
		{
			timer = Time.realtimeSinceStartup;
			SetLeftTimeValue();
		}
	}

	public void SetLeftTimeValue() 
	{
		if (data.protectedCd > 1)
		{
			// Seconds left is the end timestamp minus server time. For example, protectedCd 1000
			// at timestamp 940 gives 60, which is formatted as minutes and seconds. At exactly 0
			// the label shows zero and the button stays disabled until a later tick finds the
			// value negative.
			int time = (int)data.protectedCd - com.game.module.SystemData.ServerTime.Instance.Timestamp;
			if (time < 0)
			{
				time = 0;
				// Clearing protectedCd on the stored record stops further countdown updates and
				// lets OnLootClick send the request.
				data.protectedCd = 0;
				btn_loot.isEnabled = data.protectedCd == 0;
				btn_loot.label.text = "掠夺";
				return;
			}
			btn_loot.label.text = TimeUtil.GetTimeMmss(time);
		}
	}
}
