using UnityEngine;
namespace com.game.Public.LocalVar
{
    /// <summary>
    /// Key names for LocalVarManager. Every value is stored under the player Id joined to the key,
    /// unless a caller passes isWorld to the int methods. Renaming a constant loses what devices
    /// already saved under the old string, and two constants with the same text share one stored
    /// value. Some keys are prefixes, not whole keys. ResetData appends each StatisLog.StepAll
    /// entry to NEWBIE_STEP_SEND, and COPY_WORLD_ID takes the ID of the copy being entered.
    /// </summary>
    public class LocalVarConst
    {
        /// <summary>
        /// 副本中的世界ID  后面加副本是进入的ID
		/// 主要是防止摄像机突然切换回世界场景
        /// </summary>
        public const string COPY_WORLD_ID = "Copy_WorldId";
        /// <summary>
        /// 聊天频道设置
        /// </summary>
        public const string CHAT_REC_ZH_CHANNEL = "Chat_RecieveZongHeChannel";
        /// <summary>
        /// These follow the ZH key above, with one stored receive setting per chat channel.
        /// </summary>
        public const string CHAT_REC_ZY_CHANNEL = "Chat_RecieveZhenYingChannel";
        public const string CHAT_REC_SL_CHANNEL = "Chat_RecieveSiLiaoChannel";
        public const string CHAT_REC_DW_CHANNEL = "Chat_RecieveTeamChannel";
        /// <summary>
        /// 打开技能界面的弹框
        /// </summary>
        public const string GUIDE_SKILL_OPEN = "Guide_SkillOpen";
        /// <summary>
        /// 登录服务器
        /// </summary>
		public const string LOGIN_SERVER = "Login_Server";
		/// <summary>
        /// 当天登录次数
        /// </summary>
        public const string LOGIN_NUMONDATE = "LoginNumOnDate";
        /// <summary>
        /// 商城界面列表
        /// </summary>
        public const string MALLSHOP_LIST = "MallShopList";
        /// <summary>
        /// 仙盟驻地弹出宣言面板
        /// </summary>
        public const string GUILD_VIEW_HAS_OPEN = "Guild_View_Has_Open";
        /// <summary>
        /// 日常指引是否第一次提示
        /// </summary>
		public const string DAILY_GO_HAS_GUIDE = "Daily_Go_Has_Guide";
        /// <summary>
        /// 等级恢复的
        /// </summary>
        public const string NEED_LEVEL_UP_PANEL_OPEN = "NEED_LEVEL_UP_PANEL_OPEN";
		/// <summary>
        /// 新手引导的主线步骤
        /// </summary>
        public const string NEWBIE_STEP_SEND = "Newbie_Step_Send";
		/// <summary>
        /// 是否需要展示飞升特效的标记
        /// </summary>
        public const string PET_WAKEUP_FLY_FLAG = "Pet_Wakeup_Fly_Flag";
        /// <summary>
        /// 新手引导的快速快速  不用做任务 卡住玩家
        /// </summary>
        public const string GUIDE_QUIKE_FINISH_TASK = "GUIDE_QUIKE_FINISH_TASK";


        /// <summary>
        /// 到达30级，引导玩家去使用魔方
        /// </summary>
        public const string GUIDE_WAREHOUSE = "GUIDE_WAREHOUSE";

        /// <summary>
        /// 引导玩家去使用奇铺
        /// </summary>
        public const string GUIDE_AUTION = "GUIDE_AUTION";

        /// <summary>
        /// 引导玩家去领取惊喜礼包
        /// </summary>
        public const string GUIDE_SURPRISECHEST = "GUIDE_SURPRISECHEST";

        /// <summary>
        /// 引导玩家去完成零食屋任务
        /// </summary>
        public const string GUIDE_SNACKS = "GUIDE_SNACKS";

        /// <summary>
        /// 引导玩家去挑战副本
        /// </summary>
        public const string GUIDE_EXCCOPY = "GUIDE_EXCCOPY";


        /// <summary>
        /// 直接弹出经验副本面板，引导玩家去挑战
        /// </summary>
        public const string FIRST_EXP_TASK = "FIRST_EXP_TASK";



		//当前整个引导的所有标记
        public const string GUIDE_FLAG = "Guide_Flag";
       
        
        /// <summary>
        /// 交友家园引导
        /// </summary>
        public const string GUIDE_LOVE_HOME = "Guide_Love_Home";

        /// <summary>
        /// 魂力引导
        /// </summary>
        public const string GUIDE_SOUL = "Guide_Soul";
        
        /// <summary>
        /// 测试包更新模式开关
        /// </summary>
        public const string IS_TEST_UPDATE_MODE = "Is_Test_Update_Mode";

        /// <summary>
        /// 腾讯支付需要弹出确认框
        /// </summary>
        public const string TENCENT_PAY_NEED_CONFIRM = "Tencent_Pay_Need_Confirm";
        /// <summary>
        /// 腾讯支付List
        /// </summary>
        public const string TENCENT_PAY_ORDER_LIST = "Tencent_Pay_Order_List";
        /// <summary>
        /// 腾讯支付金额List
        /// </summary>
        public const string TENCENT_PAY_MONEY_LIST = "Tencent_Pay_Money_List";
        /// <summary>
        /// 娃宝信息记录
        /// </summary>
        public const string WA_BAO = "wa_bao";
        /// <summary>
        /// 战力指引的ID
        /// </summary>
        public const string POWER_GUIDE = "power_guide";

        /// <summary>
        /// 跨服地图中玩家选择快捷传送
        /// </summary>
        public const string CROSS_MAP_QUICK_TRANSFER = "Cross_Map_Quick_Transfer";


        public const string GUIDE_FIRST_OPEN = "GUIDE_FIRST_OPEN";
        /// <summary>
        /// 暗域BOSS最终挑战通知
        /// </summary>
        public const string GUIDE_DARK_BOSS = "GUIDE_DARK_BOSS";

        /// <summary>
        /// 头像存取临时文件
        /// </summary>
        public const string AVATAR_ETAG = "AVATAR_ETAG";
        /// <summary>
        /// 头像加载时间
        /// </summary>
        public const string AVATAR_LOAD_TIME = "AVATAR_LOAD_TIME";
        /// <summary>
        ///社交关系数据
        /// </summary>
        public const string FACEBOOK_INVITE_USER_LIST = "facebook_invite_user_list";
        /// <summary>
        /// Facebook已经邀请玩家id
        /// </summary>
        public const string FACEBOOK_HAS_INVITE_USER_LIST = "facebook_has_invite_user_list";

        /// <summary>
        /// 上次自动弹出公告的那一天
        /// </summary>
        public const string LAST_AUTO_OPEN_GONGGAO_DAY = "last_auto_open_gonggao_day";


        /// <summary>
        /// 上次挑战副本时的副本ID
        /// </summary>
        public const string LAST_FIGHT_COPYID = "last_fight_copyid";

    }
}
