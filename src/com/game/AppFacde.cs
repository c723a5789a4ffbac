/*
 * Sets up the game's feature controllers in two stages and then reports the player's profile to an
 * external SDK. Init reads the Instance of a long list of Singleton<...> controller types and
 * throws away each ToString result, so each line keeps only whatever effect the Instance access
 * has. FamilyWarControl is the one type in Init that gets an explicit Init call.
 * InitAfterIntoScene repeats this pattern and also calls feature methods with fixed arguments;
 * outside debug mode it then builds a JSON profile from MeVo.instance and LoginMode and passes it
 * to MySDKManager.SDKEnterScene. ReConnect only asks PVPPKControl for its room list. All state
 * lives in the singletons these methods touch.
 */
namespace com.game
{
	using com.game.module;
	using Com.Game.Module.Activity;
	using Assets.Scripts.com.game.module.Alchemy.Refine;
	using com.game.module.login;
	using com.game.module.map;
	using com.game.module.marry;
	using com.game.module.PVPPK;
	using com.game.module.SystemData;
	using com.game.module.Task;
	using com.game.module.test;
	using com.game.module.Warehouse;
	using com.game.start;
	using com.game.vo;
	using Com.Game.Module.Arena;
	using Com.Game.Module.BOSS;
	using com.game.module.BabelTower;
	using com.game.module.Bingo;
	using Com.Game.Module.Buff;
	using Com.Game.Module.Chat;
	using com.game.module.Community;
	using Com.Game.Module.Copy;
	using com.game.module.CrossTeamDuel;
	using com.game.module.Experience;
	using com.game.module.Mall;
	using Com.Game.Module.DaysGift;
	using com.game.module.GiftLuckyRoulette;
	using Assets.Scripts.com.game.module.CActivity;
	using com.game.module.giftlottery;
	using com.game.module.GiftSevenDay;
	using com.game.module.GitCornucopia;
	using Com.Game.Module.GratiaGiftShop;
	using Com.Game.Module.Guild;
	using com.game.module.ChangeName;
	using Com.Game.Module.Closet;
	using Com.Game.Module.Equip;
	using Com.Game.Module.Exchange;
	using Com.Game.Module.Friend;
	using com.game.module.HpMpFlow;
	using Com.Game.Module.Pet;
	using com.game.module.Team;
	using Com.Game.Module.TeamCopy;
	using Com.Game.Module.MPAutomaticKill;
	using Com.Game.Module.GoldBox;
	using Com.Game.Module.GoldHit;
	using Com.Game.Module.LuckWand;
	using Com.Game.Module.MonsterAtlas;
	using Com.Game.Module.Treasure;
	using Com.Game.Module.GuildWar;
	using Com.Game.Module.OffHook;
	using com.game.module.Party;
	using Com.Game.Module.Role;
	using Com.Game.Module.Skill;
	using Com.Game.Module.LordTreasure;
	using global::game.module.Alchemy.Reborn;
	using com.game.module.Mail;
	using com.game.module.Store;
	using Com.Game.Module.SystemSetting;
	using Assets.Scripts.com.game.module.VIP;
	using Com.Game.Module.GuardShengZong;
	using com.game.module.LoginAward;
	using Com.Game.Module.Guild.GuildBoss;
	using Com.Game.Module.FiveRefine;
	using Assets.Scripts.com.game.module.Alchemy.Wing;
	using Assets.Scripts.com.game.module.Flower;
	using Assets.Scripts.com.game.module.RedPacket;
	using Assets.Scripts.com.game.module.RecycleShop;
	using Assets.Scripts.com.game.module.WaBao;
	using com.game.module.StarMaze;
	using com.game.module.Meditation;
	using com.game.module.Achievement;
	using Assets.Scripts.com.game.module.ChallengeTheLords;
	using Assets.Scripts.com.game.module.pubg;
	using Assets.Scripts.com.game.module.DungeonTeam;
	using Assets.Scripts.com.game.module.Blood;
	using Assets.Scripts.com.game.module.VoidInvasion;
	using com.game.module.cardReward;
	using Assets.Scripts.com.game.module.TaierPass;
	using Assets.Scripts.com.game.module.BloodRuin;
	using Assets.Scripts.com.game.module.Auction;
	using com.game.module.Synthesis;
	using Assets.Scripts.com.game.module.DungeonEnter;
	using Assets.Scripts.com.game.module.GodnessLight;
	using com.game.module.WorldLeader;
	using Assets.Scripts.com.game.module.BloodTask;
	using Assets.Scripts.com.game.module.RoleTitle;
	using Com.Game.Module.KingWar;
	using Main;
	using UnityEngine;

	/// <summary>
	/// Holds no state of its own; the methods act only on the singleton controllers and modules
	/// they name.
	/// </summary>
	public class AppFacde
	{
		/// <summary>
		/// Created when the class is first used. The constructor is public, so other AppFacde
		/// objects can still be made, and any of them runs the same singletons.
		/// </summary>
		public static readonly AppFacde instance = new AppFacde();

		/// <summary>
		/// Does nothing; callers must call Init and InitAfterIntoScene themselves.
		/// </summary>
		public AppFacde()
		{
		}

		/// <summary>
		/// Has no guard against a second call. Calling it again repeats every Instance access and
		/// calls FamilyWarControl.Init again.
		/// </summary>
		public void Init()
		{
			// The ToString value is discarded; the line is there for the Instance access. Every
			// line down to the end of the method follows this pattern, and they run in the order
			// written.
			Singleton<MapControl>.Instance.ToString();
			Singleton<LoginControl>.Instance.ToString();
			Singleton<GoodsControl>.Instance.ToString();
			Singleton<WarehouseControl>.Instance.ToString();
			Singleton<RoleControl>.Instance.ToString();
			Singleton<EquipSetControl>.Instance.ToString();
			Singleton<LordTreasureControl>.Instance.ToString();
			Singleton<Equip1Control>.Instance.ToString();
			Singleton<AwardControl>.Instance.ToString();
			Singleton<ChatControl>.Instance.ToString();
			Singleton<MailControl>.Instance.ToString();
			Singleton<StoreControl>.Instance.ToString();
			Singleton<SystemSettingControl>.Instance.ToString();
			Singleton<ArenaControl>.Instance.ToString();
			Singleton<VoidLordControl>.Instance.ToString();
			Singleton<GoldBoxControl>.Instance.ToString();
			Singleton<GoldHitControl>.Instance.ToString();
			Singleton<LuckWandControl>.Instance.ToString();
			Singleton<TreasureControl>.Instance.ToString();
			Singleton<ActivityControl>.Instance.ToString();
			Singleton<GuildControl>.Instance.ToString();
			Singleton<GuildRedPacketControl>.Instance.ToString();
			Singleton<VIPControl>.Instance.ToString();
			Singleton<BuffControl>.Instance.ToString();
			Singleton<GuardControl>.Instance.ToString();
			Singleton<LoginAwardControl>.Instance.ToString();
			Singleton<GuildBossControl>.Instance.ToString();
			Singleton<FiveRefineControl>.Instance.ToString();
			Singleton<DarkBossBattleControl>.Instance.ToString();
			Singleton<GiftLuckyRouletteControl>.Instance.ToString();
			Singleton<TeamCopyControl>.Instance.ToString();
			Singleton<WingControl>.Instance.ToString();
			Singleton<MountControl>.Instance.ToString();
			Singleton<FlowerControl>.Instance.ToString();
			Singleton<PetControl>.Instance.ToString();
			Singleton<TeamControl>.Instance.ToString();
			Singleton<RedPacketControl>.Instance.ToString();
			Singleton<ChangeNameControl>.Instance.ToString();
			Singleton<TaskControl>.Instance.ToString();
			Singleton<RecycleShopControl>.Instance.ToString();
			Singleton<ExperienceControl>.Instance.ToString();
			Singleton<Com.Game.Module.HangUp.HangUpControl>.Instance.ToString();
			Singleton<ClosetControl>.Instance.ToString();
			Singleton<MallControl>.Instance.ToString();
			Singleton<DiggerControl>.Instance.ToString();
			Singleton<StarMazeControl>.Instance.ToString();
			Singleton<MeditationControl>.Instance.ToString();
			Singleton<PVPPKControl>.Instance.ToString();
			Singleton<AchievementControl>.Instance.ToString();
			Singleton<PartyControl>.Instance.ToString();
			Singleton<GiftSevenDayControl>.Instance.ToString();
			Singleton<CommunityControl>.Instance.ToString();
			Singleton<HpMpFlowControl>.Instance.ToString();
			Singleton<GiftLotteryControl>.Instance.ToString();
			Singleton<ForgeControl>.Instance.ToString();
			Singleton<NewServerActivityControl>.Instance.ToString();
			Singleton<NewYearActivityControl>.Instance.ToString();
			Singleton<SpriteDeedControl>.Instance.ToString();
			Singleton<ChallengeLordsBattleControl>.Instance.ToString();
			Singleton<BabelTowerControl>.Instance.ToString();
			Singleton<Assets.Scripts.com.game.module.DevilsTower.DevilsTowerControl>.Instance.ToString();
			Singleton<MysteriousPlacesControl>.Instance.ToString();
			Singleton<PUBGControl>.Instance.ToString();
			Singleton<GuildWarControl>.Instance.ToString();
			Singleton<RoleSkillViewControl>.Instance.ToString();
			Singleton<DungeonTeamControl>.Instance.ToString();
			Singleton<BloodControl>.Instance.ToString();
			Singleton<TeamConfirmControl>.Instance.ToString();
			Singleton<RobberTreasureBattleControl>.Instance.ToString();
			Singleton<VoidInvasionControl>.Instance.ToString();
			Singleton<CampfireControl>.Instance.ToString();
			Singleton<CActivityControl>.Instance.ToString();
			Singleton<TransPowerControl>.Instance.ToString();
			Singleton<CardRewardControl>.Instance.ToString();
			Singleton<ChapterControl>.Instance.ToString();
			Singleton<TaierPassControl>.Instance.ToString();
			Singleton<ZorkDoorBossControl>.Instance.ToString();
			Singleton<AttachMagicControl>.Instance.ToString();
			Singleton<EquipStarControl>.Instance.ToString();
			Singleton<BloodRuinControl>.Instance.ToString();
			Singleton<MoneyTreeControl>.Instance.ToString();
			Singleton<MiningWarControl>.Instance.ToString();
			Singleton<AuctionControl>.Instance.ToString();
			// The only line in Init that calls a method other than ToString, so FamilyWarControl's
			// Init runs here every time Init runs.
			Singleton<FamilyWarControl>.Instance.Init();
			Singleton<RankControl>.Instance.ToString();
			Singleton<GoldMinerControl>.Instance.ToString();
		}

		/// <summary>
		/// Reads MeVo.instance, LoginMode and ServerTime for the SDK payload, so those must already
		/// hold the current player's data when this runs. Several types touched in Init, such as
		/// TaskControl, MountControl and ClosetControl, are used again here on the same singleton.
		/// </summary>
		public void InitAfterIntoScene()
		{
			Singleton<DarkBossControl>.Instance.CheckRedPointNeed();
			Singleton<RoleMode>.Instance.SGetEquipPosList();
			// ClosetControl was already accessed in Init; here it also gets RequestInfo.
			Singleton<ClosetControl>.Instance.RequestInfo();
			// The numeric arguments here and on the next three lines are passed through unchanged,
			// as fixed constants.
			Singleton<GoodsControl>.Instance.RequestGoodsInfo(22);
			Singleton<CarnivalControl>.Instance.RequestCarnivalInfo(4);
			Singleton<SubJobSkillControl>.Instance.GetSubJobInfo(3);
			Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(5);
			// Each of these ToString lines, like those in Init, matters only for its Instance
			// access, not its return value.
			Singleton<CopyControl>.Instance.ToString();
			Singleton<TaskControl>.Instance.ToString();
			Singleton<SkillControl>.Instance.ToString();
			Singleton<FriendControl>.Instance.ToString();
			Singleton<ExchangeControl>.Instance.ToString();
			Singleton<SynthesisControl>.Instance.ToString();
			Singleton<ChangeJobTaskControl>.Instance.ToString();
			Singleton<MarryControl>.Instance.ToString();
			Singleton<CollectControl>.Instance.ToString();
			Singleton<MountControl>.Instance.ToString();
			Singleton<DaysGiftControl>.Instance.GetInfo();
			Singleton<RebornControl>.Instance.ToString();
			Singleton<DailyDungeonControl>.Instance.ToString();
			Singleton<GoddessLightControl>.Instance.ToString();
			Singleton<WorldLeaderControl>.Instance.ToString();
			Singleton<MPAutomaticKillControl>.Instance.ToString();
			Singleton<RefineControl>.Instance.GetAddRateList();
			Singleton<BuffControl>.Instance.RequestBuffList();
			Singleton<ActivityMode>.Instance.ApplyOnlineGiftInfo();
			Singleton<ActivityMode>.Instance.QueryTestMode();
			Singleton<ActivityMode>.Instance.ApplyLevelGiftInfo();
			Singleton<ActivityMode>.Instance.ApplyZhanliGiftInfo();
			// These two calls differ only in their argument, 1 and then 2.
			Singleton<ActivityMode>.Instance.ApplyGetGongGao(1);
			Singleton<ActivityMode>.Instance.ApplyGetGongGao(2);
			Singleton<MallControl>.Instance.RequestFirstPayInfo();
			// The Send and Request methods below are called in the order listed, one after
			// another, with nothing waiting between them.
			Singleton<MallControl>.Instance.Send29_76();
			Singleton<YuLingControl>.Instance.ToString();
			Singleton<MailMode>.Instance.GetGongGaoInfo();
			Singleton<CrossTeamDuelControl>.Instance.ToString();
			Singleton<GitCornucopiaControl>.Instance.ToString();
			Singleton<GitCornucopiaControl>.Instance.Send_29_70();
			Singleton<GitCornucopiaControl>.Instance.Send_29_74();
			Singleton<ActivityMode>.Instance.GetHundredInfo();
			Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryBasicInfo();
			Singleton<BloodControl>.Instance.SendSoulInfo();
			Singleton<ExperienceControl>.Instance.RewardFindInfoMsgs();
			Singleton<MallMode>.Instance.ApplyMallDiscountGoodsMsg();
			// Five calls with the ids 1, 2, 3, 4 and 99, all with the flag true. Removing one
			// drops only that id's call.
			Singleton<MallMode>.Instance.ApplyLimitInfo(1, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(2, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(3, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(4, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(99, true);
			Singleton<MallMode>.Instance.ApplyGoodsCode();
			Singleton<BloodTaskControl>.Instance.RequestTeamTaskInfo();
			Singleton<GuildBossControl>.Instance.send_161_1();
			Singleton<SkillDestoryControl>.Instance.Sen_164_1();
			Singleton<BabelTowerControl>.Instance.Request_128_1();
			// 0u is an unsigned zero literal, used so the argument is a uint.
			Singleton<CopyPointMode>.Instance.ApplyCopyInfo(0u);
			Singleton<ArenaMode>.Instance.ApplyArenaInfo();
			Singleton<CActivityControl>.Instance.RequestForDailyGiftlist();
			Singleton<CActivityControl>.Instance.RequestForGrowthFundlist();
			Singleton<RedPacketControl>.Instance.RequestForRedPacketPoolMsg();
			Singleton<PVPPKControl>.Instance.ReqRoomInfo();
			Singleton<OffHookControl>.Instance.RequsetOffHookInfo();
			// HookHelperControl gets Init here, not in AppFacde.Init, so its setup depends on this
			// method being called.
			Singleton<HookHelperControl>.Instance.Init();
			Singleton<VIPControl>.Instance.getVipInfo();
			Singleton<RoleTitleControl>.Instance.SendInitRequest();
			Singleton<MarryControl>.Instance.Request_152_1();
			Singleton<VoidLordMode>.Instance.GetInfo();
			Singleton<BingoControl>.Instance.RequsetBingoInfo();
			Singleton<RoleHeadIconControl>.Instance.RequestCustomHeadIconList();
			Singleton<SystemSettingMode>.Instance.GetAllSystemSetting();
			Singleton<BloodBossControl>.Instance.RequestBloodBossInfo();
			Singleton<WorldLeaderControl>.Instance.Requeset_135_1();
			Singleton<KingWarControl>.Instance.Send_155_1();
			Singleton<KingWarControl>.Instance.Send_155_4();
			Singleton<GratiaGiftShopControl>.Instance.Sen_29_141();
			Singleton<MonsterAtlasControl>.Instance.Send_159_1();
			Singleton<BloodControl>.Instance.RequestBloodSkill();
			Singleton<BloodControl>.Instance.SendInfo();
			Singleton<VIPBossControl>.Instance.RequestBossInfo();
			Singleton<MallControl>.Instance.Request_29_14();
			Singleton<RoleTitleControl>.Instance.Send_132_10();
			Singleton<DarkBossControl>.Instance.RequestAssistCount();
			Singleton<MiningWarControl>.Instance.Sen_160_17();
			Singleton<GoldMinerControl>.Instance.GetMyMinerInfo();
			// Passes the current timestamp minus 1800, narrowed to uint. For example, a Timestamp
			// of 1,000,000 sends 998,200.
			Singleton<GuildAssistControl>.Instance.Send_31_75((uint)(ServerTime.Instance.Timestamp - 1800));
			Singleton<GuarderControl>.Instance.RequestInfo();
			// In debug mode the whole SDK block is skipped: no score upload and no SDKEnterScene
			// call.
			if (!AppStart.IsDebug())
			{
				// An exact string comparison against a fixed SDK type code. Only that one SDK type
				// also gets SDKUploadScore, with "0" and the player's level as a string.
				if (MySDKManager.SDKType == "000011")
				{
					MySDKManager.SDKUploadScore("0", MeVo.instance.Level.ToString());
				}
				// Each key set below becomes a field of the JSON object passed to SDKEnterScene,
				// so renaming a key changes the payload.
				LitJson.JsonData data = new LitJson.JsonData();
				data["roleName"] = MeVo.instance.Name;
				// The explicit JsonData casts pick JsonData's numeric conversions, so these values
				// are written as JSON numbers, not strings.
				data["level"] = (LitJson.JsonData) MeVo.instance.Level;
				// The role id is converted to a string first, so it is written as a JSON string,
				// unlike the numeric fields around it.
				data["roleId"] = MeVo.instance.Id.ToString();
				data["serverName"] = Singleton<LoginMode>.Instance.serverName;
				data["diamond"] = (LitJson.JsonData) MeVo.instance.diamond;
				data["vipLevel"] = (LitJson.JsonData) MeVo.instance.vip;
				data["gold"] = (LitJson.JsonData) MeVo.instance.gold;
				data["guildName"] = MeVo.instance.guildName;
				data["regTime"] = (LitJson.JsonData) MeVo.instance.regTime;
				data["serverTime"] = (LitJson.JsonData) ServerTime.Instance.Timestamp;
				// serverId is widened to long before the cast so that JsonData's long conversion
				// applies.
				data["serverId"] = (LitJson.JsonData) (long) MeVo.instance.serverId;
				data["loginServerId"] = (LitJson.JsonData) Singleton<LoginMode>.Instance.serverId;
				// A fixed address string sent as-is in every payload.
				data["binduserNoticeUrl"] = "http://gateway.example/api/tw/bind_user.php";
				// JsonMapper.ToJson turns the object into a single JSON string, and that string is
				// what the SDK receives.
				MySDKManager.SDKEnterScene(LitJson.JsonMapper.ToJson(data));
			}
			// Runs in both debug and non-debug mode, after the SDK block when that block runs.
			AppNet.main.DoCommitTecentMidInfo();
		}

		/// <summary>
		/// The only thing done on reconnect is refreshing the PVP room list. Nothing from Init or
		/// InitAfterIntoScene is run again here.
		/// </summary>
		public void ReConnect()
		{
			Singleton<PVPPKControl>.Instance.ReqRoomList();
		}
	}
}
