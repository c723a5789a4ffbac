/*
 * Drives the in-battle overlay for a devils tower map: a countdown clock, a killed-versus-total
 * monster counter, a foldable side panel, and success and fail panels that auto-continue after ten
 * seconds. BattleView opens it through TryOpen. After opening, it asks DevilsTowerMode to
 * broadcast INIT_DEVILSTOWERBATTLEVIEW, and it handles that code and the mode's later SUCCESS and
 * FAIL codes in DataUpdatedWithParam, while kill counts come from CopyClearManager. Update ticks
 * about once a second, advancing the result countdowns and recomputing the remaining time from the
 * map end timestamp. Each number on screen is written as a 't_' token per digit.
 */
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.copy;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Copy;
using com.game.vo;
using PCustomDataType;
using Proto;
using UnityEngine;
namespace Assets.Scripts.com.game.module.DevilsTower
{

    public class DevilsTowerBattleView : BaseView<DevilsTowerBattleView>, BattleViewNode
    {
        /// <summary>
        /// Remaining battle seconds; -1 until INIT_DEVILSTOWERBATTLEVIEW loads the map duration,
        /// then recomputed on each tick in Update.
        /// </summary>
        int timeLeft = -1;
        UIGrid grid_reward;
        
        /// <summary>
        /// Time.time of the last Update tick; starting at -1 makes the first Update run a tick.
        /// </summary>
        float time = -1;
        Button btn_fold;
        Button btn_failExit;
        Button btn_failRetry;
        Button btn_successGoOn;

        UILabel lab_successGoOnTimeLeft;
        UILabel lab_failExitTimeLeft;
        /// <summary>
        /// Result-panel countdowns in seconds; -1 means inactive, a positive value is decremented
        /// on each tick, and 0 makes Update call OnContinueClick.
        /// </summary>
        int successGoOnTimeLeft = -1;
        int failExitTimeLeft = -1;

        GameObject panel;
        GameObject fail;
        GameObject success;
        GameObject reward;

        bool isFolded = false;

        UILabel lab_time_fen;
        UILabel lab_time_miao;
        UILabel lab_Cur;
        UILabel lab_Max;
        /// <summary>
        /// Total monsters on the map, read from MapParser when the view opens.
        /// </summary>
        int AllMonCount;

        #region implemented abstract members of BaseView
        public override bool IsLazyUI { get { return true; } }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        #endregion
        /// <summary>
        /// Forwards to the group and floor currently selected in DevilsTowerView.
        /// </summary>
        private uint currentGroup
        {
            get
            {
                return Singleton<DevilsTowerView>.Instance.SelectedGroup;
            }
        }
        private uint currentFloor
        {
            get
            {
                return Singleton<DevilsTowerView>.Instance.SelectedFloor;
            }
        }
        /// <summary>
        /// Both result panels start hidden; the retry and continue buttons share OnContinueClick,
        /// so failing and succeeding leave through the same path.
        /// </summary>
        protected override void Init() 
        {
            panel = FindChild("panel");
            fail = FindChild("fail");
            success = FindChild("success");
            reward = NGUITools.FindChild(success, "reward");
            fail.SetActive(false);
            success.SetActive(false);
            grid_reward = NGUITools.FindInChild<UIGrid>(reward, null);
            btn_fold = FindInChild<Button>("btn_fold");
            btn_failExit = NGUITools.FindInChild<Button>(fail, "button_exit");
            btn_failRetry = NGUITools.FindInChild<Button>(fail, "button_reTry");
            btn_successGoOn = NGUITools.FindInChild<Button>(success, "button_continue");

            btn_fold.onClick = OnFoldClick;
            btn_failExit.onClick = OnExitClick;
            btn_failRetry.onClick = OnContinueClick;
            btn_successGoOn.onClick = OnContinueClick;

            lab_time_fen = NGUITools.FindInChild<UILabel>(panel.gameObject, "time/fen");
            lab_time_miao = NGUITools.FindInChild<UILabel>(panel.gameObject, "time/miao");

            lab_Cur = NGUITools.FindInChild<UILabel>(panel.gameObject, "info/cur");
            lab_Max = NGUITools.FindInChild<UILabel>(panel.gameObject, "info/max");

            lab_successGoOnTimeLeft = NGUITools.FindInChild<UILabel>(success, "button_continue/label");
            lab_failExitTimeLeft = NGUITools.FindInChild<UILabel>(fail, "button_exit/label");
        }
        /// <summary>
        /// Each click toggles isFolded, turns the fold button 180 degrees and tweens the panel 181
        /// units left (fold) or right (unfold) from its current position over 0.2 seconds.
        /// </summary>
        void OnFoldClick(GameObject go)
        {
            isFolded = !isFolded;
            Vector3 temp = panel.transform.localPosition;
            btn_fold.gameObject.transform.Rotate(new Vector3(0, 0, 180));
            if (isFolded)
            {
                temp.x -= 181 ;
            }
            else
            {
                temp.x += 181;
            }
            TweenPosition.Begin(panel, .2f, temp);
        }
        /// <summary>
        /// Both countdowns are set to -1 before closing, so Update does not fire OnContinueClick on
        /// a later tick.
        /// </summary>
        void OnExitClick(GameObject go) 
        {
            timeLeft = -1;
            failExitTimeLeft = -1;
            successGoOnTimeLeft = -1;
            fail.SetActive(false);
            success.SetActive(false);
            CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
		}
        /// <summary>
        /// Same teardown as OnExitClick; for players at level 80 or above it also sets
        /// MapMode.changeMapFunc so DevilsTowerView opens after the map change. Update calls this
        /// with null when either countdown runs out, the fail panel's exit countdown included.
        /// </summary>
        void OnContinueClick(GameObject go)
        {
            timeLeft = -1;
            failExitTimeLeft = -1;
            successGoOnTimeLeft = -1;
            fail.SetActive(false);
            success.SetActive(false);
            CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
            if (MeVo.instance.Level >= 80)
            {
                Singleton<MapMode>.Instance.changeMapFunc = Singleton<DevilsTowerView>.Instance.OpenView;
            }
        }
        /// <summary>
        /// UpdateBattleInfo sends INIT_DEVILSTOWERBATTLEVIEW, which DataUpdatedWithParam answers by
        /// loading the duration; the kill counter is reset to two zero digits. The total is padded
        /// to two digits: 7 becomes 't_0t_7', 12 becomes 't_1t_2'.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<DevilsTowerMode>.Instance.UpdateBattleInfo();
            AllMonCount = MapParser.Instance.MonsterNum;
            lab_Cur.text = "t_0t_0";
            if (AllMonCount >= 10)
            {
                string numStr = AllMonCount.ToString();
                string str = string.Empty;
                for (int i = 0; i < numStr.Length; i++)
                {
                    str += "t_" + numStr[i];
                }
                lab_Max.text = str;
            }
            else
            {
                lab_Max.text = "t_0t_" + AllMonCount;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<DevilsTowerMode>.Instance.dataUpdated += DataUpdatedWithParam;
            CopyClearManager.Instance.handlListWithParam += UpdateNum;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<DevilsTowerMode>.Instance.dataUpdated -= DataUpdatedWithParam;
            CopyClearManager.Instance.handlListWithParam -= UpdateNum;
        }
        /// <summary>
        /// Receives the current kill count from CopyClearManager and writes it with the same
        /// two-digit 't_' padding as the total.
        /// </summary>
        void UpdateNum(int num)
        {
            if (num >= 10)
            {
                string numStr = num.ToString();
                string str = string.Empty;
                for (int i = 0; i < numStr.Length; i++)
                {
                    str += "t_" + numStr[i];
                }
                lab_Cur.text = str;                
            }
            else
            {
                lab_Cur.text = "t_0t_" + num;
            }
        }
        void DataUpdatedWithParam(object sender, int code)
        {
            switch (code)
            {
                case DevilsTowerMode.INIT_DEVILSTOWERBATTLEVIEW:
                    timeLeft = MapParser.Instance.MapVo.duration;
                    ShowTime(timeLeft);
                    break;
                case DevilsTowerMode.SUCCESS:
                    successGoOnTimeLeft = 10;
                    // The postfix decrement shows 10 while storing 9; Update then shows the
                    // prefix-decremented values 8 down to 0 and calls OnContinueClick on the tick
                    // after 0.
                    lab_successGoOnTimeLeft.text = "继续挑战(" + successGoOnTimeLeft-- + "秒)";
                    success.SetActive(true);
                    UpdateRewards();
                    break;
                case DevilsTowerMode.FAIL:
                    failExitTimeLeft = 10;
                    // Same countdown pattern as the success case, written to the exit button
                    // label.
                    lab_failExitTimeLeft.text = "离开("+failExitTimeLeft-- +"秒)";
                    fail.SetActive(true);
                    break;
            }

        }
        /// <summary>
        /// Fills the seven fixed slots named '0' to '6' under reward: the first rewards.Count slots
        /// get an ItemContainer showing the item and its count, and the rest are hidden, so rewards
        /// beyond the seventh are not shown. The grid is repositioned afterwards so the layout
        /// follows the changed visibility.
        /// </summary>
        void UpdateRewards()
        {
            for (int i = 0; i < 7; i++)
            {
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(reward, i.ToString())).initContainer();
                if (i < Singleton<DevilsTowerMode>.Instance.rewards.Count)
                {
                    uint id = Singleton<DevilsTowerMode>.Instance.rewards[i].id;
                    uint cnt = Singleton<DevilsTowerMode>.Instance.rewards[i].count;
                    ic.setGoods(id, 0, true);
                    ic.setItemCount(cnt, true, false, false, 1);
                    ic.updateGoodsSprite();
                    ic.gameObject.SetActive(true);
                }
                else
                {
                    ic.gameObject.SetActive(false);
                }
                
            }
            grid_reward.Reposition();
        }

        /// <summary>
        /// Takes the battle only on a devils tower map, closing the battle's top view and showing
        /// the exit button before opening; returns false on any other map.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsDevilsTowerMap)
            {
                battle.CloseTopView();
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                OpenView();
                gameObject.SetActive(true);
                return true;
            }
            return false;
        }

        public override void Update()
        {
            // Ticks at most once per second of Time.time; each tick handles both countdowns first,
            // then the clock.
            if (Time.time - time > 1)
            {
                if (failExitTimeLeft == 0)
                    OnContinueClick(null);
                if (failExitTimeLeft > 0)
                    lab_failExitTimeLeft.text = "离开(" + --failExitTimeLeft + "秒)";
                if (successGoOnTimeLeft == 0)
                    OnContinueClick(null);
                if (successGoOnTimeLeft > 0)
                    lab_successGoOnTimeLeft.text = "继续挑战(" + --successGoOnTimeLeft + "秒)";
                // Remaining time comes from the server clock, not a local decrement, and is shown
                // only when it lies between 0 and the map duration.
                timeLeft = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                if (timeLeft >= 0 && timeLeft <= MapParser.Instance.MapVo.duration)
                {
                    ShowTime(timeLeft);
                }
                time = Time.time;
            }
        }

        /// <summary>
        /// Index 1 of the GetTimeArrageToHMS result goes to lab_time_fen and index 0 to
        /// lab_time_miao, with each character prefixed by 't_'.
        /// </summary>
        public void ShowTime(int time)
        {
            string[] currTime = TimeUtil.GetTimeArrageToHMS(time);
            string strFen = string.Empty;
            for (int i = 0; i < currTime[1].Length;i++ )
            {
                strFen += "t_"+currTime[1][i];
            }
            string strMiao = string.Empty;
            for (int i = 0; i < currTime[0].Length; i++)
            {
                strMiao += "t_" + currTime[0][i];
            }
            lab_time_fen.text = strFen;
            lab_time_miao.text = strMiao;
        }
    }
}
