using com.game.consts;
using com.game.manager;
using com.game.module.Guide;
using com.game.module.map;
using com.game.Public.Message;
using com.game.vo;
using UnityEngine;
using com.game.data;
using com.game.utils;
using com.game.module.fight;
using com.u3d.bases.controller;
using com.game.module.battle;
using com.game.module;
using com.game.module.test;
using com.game.module.effect;

namespace com.game.module.Task
{
	/// <summary>
	/// 任务令等牌子对应的任务数据
	/// </summary>
    public class TaskMonsterVo
    {
        public uint TaskId;

        public uint monsterId;

        public Vector3 monsterPos;

        public TaskMonsterVo(uint TaskId, uint monsterId, Vector3 monsterPos)
        {
            this.TaskId = TaskId;
            this.monsterId = monsterId;
            this.monsterPos = monsterPos;
        }
    }

    internal class TaskSpecialView : BaseView<TaskSpecialView>
    {
        private UISprite item;
        private UILabel labTitle;
        private Button btnOk;
        private float startTime;
        private SysSpecialTaskVo specialVo;

        public override string url
        {
            get
            {
                return "UI/Task/TaskSpecialView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            labTitle = this.FindInChild<UILabel>("anchor/name");
            btnOk = this.FindInChild<Button>("anchor/btn_equip");
            btnOk.onClick = OnOk;

            item = this.FindInChild<UISprite>("anchor/item/background");
        }
        /// <summary>
        /// Pressing OK and timing out both go through CloseView, so effects and the quest action
        /// run either way.
        /// </summary>
        void OnOk(GameObject go)
        {
            CloseView();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<MountMode>.Instance.MountDown();

            foreach (var m in specialVo.target)
            {
                Vector3 pos = Vector3.zero;
                // Target cells map to world space at 0.2 units per cell, offset by half a cell to
                // land on the cell centre. For example, cell 10 gives (10 + 0.5) * 0.2 = 2.1. Each
                // target entry must hold at least two values: x, then z.
                pos.x = (m[0] + 0.5f) * 0.2f;
                pos.y = 0f;
                pos.z = (m[1] + 0.5f) * 0.2f;
                // One effect is created per target cell, all using the same configured effect id.
                EffectMgr.Instance.CreateStorySceneEffect(specialVo.effect.ToString(), pos, null, null);
            }

            // The action runs two seconds after closing, so the scene effects placed above show
            // first. The lambda reads the specialVo field when it fires, not when it is scheduled.
            // A new OpenView within those two seconds would therefore run the newer quest's
            // action.
            vp_Timer.In(2f, () =>
            {
                Singleton<TaskModel>.Instance.PlayAction(specialVo.unikey);
            });
        }
        protected override void HandleAfterOpenView()
        {
            // The three-second countdown in Update is measured from this point.
            startTime = Time.realtimeSinceStartup;
            labTitle.text = specialVo.name;
            btnOk.label.text = specialVo.text;

            item.SetItemIcon((long)specialVo.icon);
        }

        public void OpenView(SysSpecialTaskVo vo)
        {
            // Must be set before base.OpenView, because both the open and close handlers read
            // specialVo.
            specialVo = vo;
            base.OpenView();
        }

        public override void Update()
        {
            // realtimeSinceStartup ignores Time.timeScale, so the popup closes three real seconds
            // after opening even while game time is paused or scaled.
            if(Time.realtimeSinceStartup - startTime >3f)
            {
                CloseView();
            }
        }
    }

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
    /// <summary>
    /// A quest paired with the map and tile coordinates to fly to.
    /// </summary>
    public struct FlayTaskVo
    {
        public TaskVo task;
        public uint mapId;
        public uint tx;
        public uint ty;

        public FlayTaskVo(TaskVo vo, uint mapId, uint tx, uint ty)
        {
            task = vo;
            this.mapId = mapId;
            this.tx = tx;
            this.ty = ty;
        }

        /// <summary>
        /// Only the task reference is dropped; mapId, tx and ty keep their values. Since this is a
        /// struct, Clear on a copy leaves the original untouched.
        /// </summary>
        public void Clear()
        {
            task = null;
        }
    }
}
