namespace com.game.module.Task
{
	/// <summary>
	/// 任务行为定义
	/// </summary>
    public class TaskAction
    {
        /// <summary>
        /// 任务对话npc
        /// </summary>
        public const string Npc = "n";

        /// <summary>
        /// 飞行到指定地图的npc并对话
        /// </summary>
        public const string Fly_To_Npc = "fn";

        /// <summary>
        /// 任务攻击怪物
        /// </summary>
        public const string MONSTER = "m";

        /// <summary>
        /// [fm,4002,1002,3:141:98]
        /// 飞行到怪物所在地图并打怪[fm,3:141:98,l:204:160]
        /// </summary>
        public const string Fly_To_MONSTER = "fm";

        /// <summary>
        /// 副本怪物
        /// </summary>
        public const string FB = "fb";

        /// <summary>
        /// 副本怪物
        /// </summary>
        public const string FBT = "fbt";

        /// <summary>
        /// 普通副本
        /// </summary>
        public const string FB_Normal = "pfb";

        /// <summary>
        /// 精英副本
        /// </summary>
        public const string FB_Elite = "jfb";

        /// <summary>
        /// 困难副本
        /// </summary>
        public const string FB_Hard = "kfb";

        /// <summary>
        /// 抽奖
        /// </summary>
        public const string Draw = "cj";

        /// <summary>
        /// 任务活动
        /// </summary>
        public const string HouDong = "hd";

        /// <summary>
        /// 任务送花
        /// </summary>
        public const string Flower_Give = "zs";

        /// <summary>
        /// 任务收到花
        /// </summary>
        public const string Flower_Recive = "sd";

        /// <summary>
        /// 任务使用商城限购道具
        /// </summary>
        public const string Mall_Limit = "sh";

        /// <summary>
        /// 任务使用道具
        /// </summary>
        public const string Item = "gm";

        /// <summary>
        /// 采集
        /// </summary>
        public const string Collect = "t";

        /// <summary>
        /// 丝绸之路交互
        /// </summary>
        public const string SilkRoad = "sr";

        /// <summary>
        /// 守护任务:守护目标、守护点、怪物
        /// </summary>
        public const string Protect = "protect";

        /// <summary>
        /// 跳转npc不对话
        /// </summary>
        public const string TzNpc = "tznpc";

        /// <summary>
        /// 进入副本入口
        /// </summary>
        public const string MapEnter = "fbjq";

        /// <summary>
        /// 任务跳转
        /// </summary>
        public const string ChangeMap = "d";

        /// <summary>
        /// 强化（任务）
        /// </summary>
        public const string QiangHua = "qh";

        /// <summary>
        /// 新手引导
        /// </summary>
        public const string Guide = "gd";

        /// <summary>
        /// 根据表配置动作执行
        /// </summary>
        public const string Special = "ts";

        /// <summary>
        /// 打开跨界面
        /// </summary>
        public const string OpenUI = "c";

    }
}
