/*
 * Runs the in-battle overlay for material dungeons: a foldable panel with time left and kill
 * counts, and success and failure panels that each start a ten-second countdown. BattleView offers
 * it through TryOpen, which opens it only on a material copy map. MaterialCopyModel codes fill
 * rewards (4), show success (2) or failure (3), and show the wave counter (5); CopyClearManager
 * reports kills. Update ticks once a second, and a countdown that expires calls OnContinueClick,
 * which quits the copy and reopens dungeon selection after the map changes. Numbers are drawn as
 * "t_" followed by each digit.
 */
using UnityEngine;
using com.game;
using com.game.utils;
using com.game.manager;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using com.game.module.battle;
using com.game.module.copy;
using com.game.module.map;
using com.game.data;
using com.game.module.main;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.vo;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// Implements BattleViewNode so BattleView can hand its top overlay to this view through
    /// TryOpen.
    /// </summary>
    public class MaterialsCopyBattleView : BaseView<MaterialsCopyBattleView>, IView, BattleViewNode
    {
        private UIGrid grid_reward;

        private Button btn_fold;
        private Button btn_failExit;
        private Button btn_failRetry;
        private Button btn_successGoOn;

        private UILabel lab_time_fen, lab_time_miao;
        private UILabel lab_Cur, lab_Max;
        private UILabel lab_successGoOnTimeLeft, lab_failExitTimeLeft;

        private GameObject panel, fail, success, reward;

        private UILabel m_monWave;

        /// <summary>
        /// Seconds until MapMode.EndTimestamp, recomputed on every once-per-second tick.
        /// </summary>
        private int timeLeft = -1;
        /// <summary>
        /// Time.time of the last tick; -1 makes the first Update after opening tick at once.
        /// </summary>
        private float time = -1;

        private int AllMonCount;//怪物总数

        private bool isFolded;

        /// <summary>
        /// -1 means the countdown is inactive; when Update finds 0, it calls OnContinueClick.
        /// </summary>
        private int successGoOnTimeLeft = -1;
        private int failExitTimeLeft = -1;

        /// <summary>
        /// Guide id that OpenMaterialView opens; HandleAfterOpenView sets it from the map name.
        /// </summary>
        private int UIGuideConstId = 441;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.panel = this.FindChild("panel");
            this.fail = this.FindChild("fail");
            this.success = this.FindChild("success");
            this.reward = this.success.FindChild("reward");

            this.lab_time_fen = this.panel.gameObject.FindInChild<UILabel>("time/fen");
            this.lab_time_miao = this.panel.gameObject.FindInChild<UILabel>("time/miao");

            m_monWave = this.panel.gameObject.FindInChild<UILabel>("info/mon_wave");
            m_monWave.gameObject.SetActive(false);

            this.lab_Cur = this.panel.gameObject.FindInChild<UILabel>("info/cur");
            this.lab_Max = this.panel.gameObject.FindInChild<UILabel>("info/max");

            this.fail.SetActive(false);
            this.success.SetActive(false);

            this.grid_reward = this.reward.FindInChild<UIGrid>();

            this.btn_fold = this.FindInChild<Button>("btn_fold");
            this.btn_failExit = this.fail.FindInChild<Button>("button_exit");
            this.btn_failRetry = this.fail.FindInChild<Button>("button_reTry");
            this.btn_successGoOn = this.success.FindInChild<Button>("button_continue");

            this.btn_fold.onClick = this.OnFoldClick;
            this.btn_failExit.onClick = this.OnExitClick;
            this.btn_failRetry.onClick = this.OnContinueClick;
            this.btn_successGoOn.onClick = this.OnContinueClick;

            this.lab_successGoOnTimeLeft = this.success.FindInChild<UILabel>("button_continue/label");
            this.lab_failExitTimeLeft = this.fail.FindInChild<UILabel>("button_exit/label");
        }

        /// <summary>
        /// Slides the panel 181 units left or back over 0.2 s and turns the fold button 180 degrees
        /// to match.
        /// </summary>
        private void OnFoldClick(GameObject go)
        {
            this.isFolded = !this.isFolded;

            Vector3 pos = this.panel.transform.localPosition;
            this.btn_fold.gameObject.transform.Rotate(new Vector3(0, 0, 180));
            if (isFolded)
            {
                pos.x -= 181;
            }
            else
            {
                pos.x += 181;
            }

            TweenPosition.Begin(panel, 0.2f, pos);
        }

        /// <summary>
        /// Resets both countdowns and hides the result panels before closing, so neither countdown
        /// can fire later; quits without scheduling the selection view.
        /// </summary>
        private void OnExitClick(GameObject go)
        {
            this.timeLeft = -1;
            this.failExitTimeLeft = -1;
            this.successGoOnTimeLeft = -1;

            this.fail.SetActive(false);
            this.success.SetActive(false);

            this.CloseView();

            Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
        }

        /// <summary>
        /// Also resets time to -1, so the next opening ticks at once.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();

            this.timeLeft = -1;
            this.failExitTimeLeft = -1;
            this.successGoOnTimeLeft = -1;

            this.time = -1;
        }

        /// <summary>
        /// Behaves like OnExitClick but registers OpenMaterialView as changeMapFunc for the coming
        /// map change. Retry, continue and both expired countdowns all end here.
        /// </summary>
        private void OnContinueClick(GameObject go)
        {
            this.timeLeft = -1;
            this.failExitTimeLeft = -1;
            this.successGoOnTimeLeft = -1;

            this.fail.SetActive(false);
            this.success.SetActive(false);

            this.CloseView();

            Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
            Singleton<MapMode>.Instance.changeMapFunc = this.OpenMaterialView;
        }

        /// <summary>
        /// Closes every view, then reopens the dungeon selection through its guide id only for
        /// players of level 80 or above.
        /// </summary>
        private void OpenMaterialView()
        {
            ViewManager.CloseAllView();

            if (MeVo.instance.Level >= 80)
            {
                UIGuideConst.openByUIGuideID2(this.UIGuideConstId);
            }
        }

        /// <summary>
        /// The current count starts as "t_0t_0". A maximum below 10 is padded to two digits, e.g. 7
        /// gives "t_0t_7", while 12 gives "t_1t_2".
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            this.fail.SetActive(false);
            this.success.SetActive(false);

            this.AllMonCount = MapParser.Instance.MonsterNum;
            this.lab_Cur.text = "t_0t_0";

            if (AllMonCount >= 10)
            {
                string temp = this.AllMonCount.ToString();
                string numStr = string.Empty;

                for (int i = 0; i < temp.Length; ++i)
                {
                    numStr += "t_" + temp[i];
                }

                this.lab_Max.text = numStr;
            }
            else
            {
                this.lab_Max.text = "t_0t_" + this.AllMonCount;
            }

            // The guide id becomes 441 when the map name's first two characters equal the literal
            // below, and 442 otherwise or when the name is null.
            string mapName = MapParser.Instance.GetMapName(MapParser.Instance.MapId);
            if(mapName!=null){
                mapName=mapName.Substring(0,2);
            }

            if (mapName == "坐骑")
            {
                this.UIGuideConstId = 441;
            }
            else
            {
                this.UIGuideConstId = 442;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MaterialCopyModel>.Instance.dataUpdated += this.DataUpdatedWithParam;
            CopyClearManager.Instance.handlListWithParam += this.UpdateNum;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MaterialCopyModel>.Instance.dataUpdated -= this.DataUpdatedWithParam;
            CopyClearManager.Instance.handlListWithParam -= this.UpdateNum;
        }

        /// <summary>
        /// Uses the same digit rendering as the maximum, so a kill count of 3 shows "t_0t_3".
        /// </summary>
        private void UpdateNum(int num)
        {
            if (num >= 10)
            {
                string temp = num.ToString();
                string numStr = string.Empty;

                for (int i = 0; i < temp.Length; ++i)
                {
                    numStr += "t_" + temp[i];
                }

                this.lab_Cur.text = numStr;
            }
            else
            {
                this.lab_Cur.text = "t_0t_" + num;
            }
        }

        private void DataUpdatedWithParam(object sender, int code)
        {
            switch (code)
            {
                case 4:
                    this.UpdateRewards();
                    break;
                case 2:
                    this.successGoOnTimeLeft = 10;
                    // The post-decrement shows 10 and leaves the counter at 9 for Update to
                    // continue from; case 3 does the same.
                    this.lab_successGoOnTimeLeft.text = "继续挑战(" + (successGoOnTimeLeft--) + "秒)";
                    this.success.SetActive(true);
                    break;
                case 3:
                    this.failExitTimeLeft = 10;
                    this.lab_failExitTimeLeft.text = "离开(" + (failExitTimeLeft--) + "秒)";
                    this.fail.SetActive(true);
                    break;
                case 5:
                    m_monWave.gameObject.SetActive(true);
                    m_monWave.text = Singleton<MaterialCopyModel>.Instance.m_msgWave.wave + "/" + Singleton<MaterialCopyModel>.Instance.m_msgWave.waveSum;
                    break;
            }
        }

        /// <summary>
        /// Fills the seven fixed slots "0" to "6" from the model's reward message and hides the
        /// unused ones; rewards past the seventh are not shown.
        /// </summary>
        private void UpdateRewards()
        {
            for (int i = 0; i < 7; ++i)
            {
                ItemContainer container =
                    this.reward.FindChild(i.ToString()).AddMissingComponent<ItemContainer>().initContainer();

                if (i < Singleton<MaterialCopyModel>.Instance.m_msgReward.reward.Count)
                {
                    uint goodId = Singleton<MaterialCopyModel>.Instance.m_msgReward.reward[i].id;
                    uint goodNum = Singleton<MaterialCopyModel>.Instance.m_msgReward.reward[i].count;

                    container.setGoods(goodId);
                    container.setItemCount(goodNum);
                    container.updateGoodsSprite();
                    container.gameObject.SetActive(true);
                }
                else
                {
                    container.gameObject.SetActive(false);
                }
            }

            this.grid_reward.Reposition();
        }

        /// <summary>
        /// Returns false and opens nothing unless the current map is a material copy; otherwise it
        /// closes BattleView's top view and shows the exit button.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.isMaterialCopy)
            {
                battle.CloseTopView();
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                this.OpenView();
                this.gameObject.SetActive(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// At most once a second, a countdown at 0 triggers OnContinueClick, which resets both to
        /// -1. A positive countdown is decremented and relabeled, and the remaining time is drawn
        /// only while between 0 and the map's duration.
        /// </summary>
        public override void Update()
        {
            if (Time.time - time > 1f)
            {
                if (failExitTimeLeft == 0)
                {
                    OnContinueClick(null);//跳转到副本界面

                }
                if (failExitTimeLeft > 0)
                {
                    this.lab_failExitTimeLeft.text = "离开(" + (--failExitTimeLeft) + "秒)";
                }

                if (successGoOnTimeLeft == 0)
                {
                    OnContinueClick(null);
                }
                if (successGoOnTimeLeft > 0)
                {
                    this.lab_successGoOnTimeLeft.text = "继续挑战(" + (--successGoOnTimeLeft) + "秒)";
                }

                timeLeft = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
				if(timeLeft >= 0 && timeLeft <= MapParser.Instance.MapVo.duration)
               	{
                	ShowTime(timeLeft);
                }
                time = Time.time;
            }
        }

        /// <summary>
        /// Index 1 of the split time goes to the fen label and index 0 to the miao label, each
        /// digit drawn with the "t_" prefix.
        /// </summary>
        public void ShowTime(int time)
        {
            string[] temp = TimeUtil.GetTimeArrageToHMS(time);

            string min = string.Empty;
            for (int i = 0; i < temp[1].Length; ++i)
            {
                min += "t_" + temp[1][i];
            }

            string sec = string.Empty;
            for (int i = 0; i < temp[0].Length; ++i)
            {
                sec += "t_" + temp[0][i];
            }

            this.lab_time_fen.text = min;
            this.lab_time_miao.text = sec;
        }
    }
}
