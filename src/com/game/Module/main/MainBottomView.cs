using com.game.autoroad;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.Task;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using Assets.Scripts.com.game.module.main;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// Bottom bar of the main screen, on MainView's "bottom" child. It holds the bag, guild chat
    /// and guild assist buttons, the hang-up (auto fight) switch, the team-follow tip (a press
    /// leaves the follow), the auto-road tip naming the map walked to, the task-accepted effect,
    /// the balloon tips above the bar and the robber-treasure invitation.
    /// </summary>
    public class MainBottomView : BaseView<MainBottomView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public bool needCheckFunOpen = true;

        public Button btnBeibao;
        public Button btn_guildChat;
        public Button btn_guildAssist;
        public Button btn_teamFollow;
        public GameObject guaJi;
        public MainBallonToolTip BallonToolTip = new MainBallonToolTip();
        public RobberTreasureView robberTreasureView = new RobberTreasureView();

        private GameObject guaJiOn;
        private GameObject autoRoad;
        private UILabel lab_autoRoadMap;
        private GameObject taskAccepted;
        private bool autoRoadStarted;

        protected override void Init()
        {
            btnBeibao = FindInChild<Button>("btn_beibao");
            btn_guildChat = FindInChild<Button>("btn_guildChat");
            btn_guildAssist = FindInChild<Button>("btn_guildAssist");
            btn_teamFollow = FindInChild<Button>("btn_teamFollow");
            guaJi = FindChild("guaji");
            guaJiOn = FindChild("guaji/on");
            autoRoad = FindChild("autoRoad");
            lab_autoRoadMap = FindInChild<UILabel>("autoRoad/lab_map");
            taskAccepted = FindChild("taskAccepted");
            BallonToolTip.buildView(FindChild("ballonToolTip"));
            robberTreasureView.buildView(FindChild("robberTreasure"));

            // Leaving the follow is asked of the server; the team mode hides the tip on its reply.
            btn_teamFollow.onClick = go => Singleton<TeamControl>.Instance.ExitFollow();
            // The switch turns the half-auto fight on or off; SetHalfAi calls UpdateAutoSystem.
            FindInChild<Button>("guaji").onClick = go =>
            {
                if (AppMap.Instance.me != null)
                {
                    AppMap.Instance.me.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                }
            };

            btn_teamFollow.SetActive(false);
            autoRoad.SetActive(false);
            taskAccepted.SetActive(false);
            robberTreasureView.Hide();
        }

        protected override void HandleAfterOpenView()
        {
            BallonToolTip.Show();
            ShowTeamFollowTips(MeVo.instance.TeamFollowState);
            UpdateAutoSystem();
            needCheckFunOpen = true;
        }

        protected override void HandleBeforeCloseView()
        {
            BallonToolTip.Hide();
        }

        /// <summary>
        /// The hang-up switch shows "on" while the auto or half-auto fight runs.
        /// </summary>
        public void UpdateAutoSystem()
        {
            if (guaJiOn == null)
            {
                return;
            }
            BattleMode battleMode = Singleton<BattleMode>.Instance;
            guaJiOn.SetActive(battleMode.IsAutoSystem || battleMode.IsHalfAutoSystem);
        }

        public void ShowTeamFollowTips(bool show)
        {
            if (btn_teamFollow != null)
            {
                btn_teamFollow.SetActive(show);
            }
        }

        /// <summary>
        /// Shows the auto-road tip with the name of the map walked to; Update hides it once the
        /// walk that follows has ended. The tip names only the map: the target tile (x, y) and
        /// the task the walk is for (isTask, taskVo) are accepted from the callers.
        /// </summary>
        public void ShowAutoRoad(uint mapId, uint x, uint y, bool isTask = false, TaskVo taskVo = null)
        {
            if (autoRoad == null)
            {
                return;
            }
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            lab_autoRoadMap.text = mapVo != null ? mapVo.name : string.Empty;
            autoRoad.SetActive(true);
            autoRoadStarted = false;
        }

        /// <summary>
        /// Plays the task-accepted effect once: shown now, hidden 1.5 s later.
        /// </summary>
        public void ShowTaskAcceptedEffect()
        {
            if (taskAccepted == null)
            {
                return;
            }
            taskAccepted.SetActive(false);
            taskAccepted.SetActive(true);
            vp_Timer.In(1.5f, delegate { taskAccepted.SetActive(false); }, null);
        }

        /// <summary>
        /// A button of this bar whose function just opened: it becomes visible.
        /// </summary>
        public void AddFlyTargetButton(GameObject target)
        {
            if (target != null)
            {
                target.SetActive(true);
            }
        }

        public override void Update()
        {
            if (gameObject == null || !IsOpened)
            {
                return;
            }
            if (autoRoad.activeSelf)
            {
                if (AutoRoad.intance.isRoading)
                {
                    autoRoadStarted = true;
                }
                else if (autoRoadStarted)
                {
                    autoRoad.SetActive(false);
                }
            }
            if (needCheckFunOpen)
            {
                // Buttons whose function is still closed stay hidden.
                needCheckFunOpen = false;
                btnBeibao.SetActive(FunOpenMgr.Instance.CheckNeedAddToOpenList(btnBeibao.gameObject));
                btn_guildChat.SetActive(FunOpenMgr.Instance.CheckNeedAddToOpenList(btn_guildChat.gameObject));
                btn_guildAssist.SetActive(FunOpenMgr.Instance.CheckNeedAddToOpenList(btn_guildAssist.gameObject));
            }
        }
    }
}
