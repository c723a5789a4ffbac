/*
 * Shows the in-battle World Leader panel with the player's rank and damage, the top ranking rows
 * and the boss reborn countdown. BattleView calls TryOpen, which opens it only on wild leader
 * maps; opening requests the ranking for the current map, and the mode's code 2 updates drive
 * UpdateRank. UpdateRank stores the reborn time that Update checks once per second to swap the
 * ranking panel for the countdown and back. The side button slides the panel in and out, and Hide
 * and Show force that state.
 */
namespace com.game.module.WorldLeader.view
{
    using com.game.module.battle;
    using com.game.module.main;
    using com.game.module.SystemData;
    using com.game.module.test;
    using com.game.utils;
    using com.u3d.bases.debug;
    using System;
    using UnityEngine;
    using com.game.module.WorldLeader;

    public class WorldLeaderBattleView : BaseView<WorldLeaderBattleView>, global::BattleViewNode, com.game.module.test.IView
    {
        private UILabel labMyTop;
        private UILabel labMyDamage;
        private Button btnLeft;
        private GameObject container;
        private GameObject rankItem;
        private UIGrid grid_rank;
        private bool isOpen = true;
        private GameObject panel;
        private GameObject tips;
        /// <summary>
        /// The initializer takes Time.time when the view object is created; Update compares against
        /// it to tick once per second.
        /// </summary>
        private float time = Time.time;
        private GameObject task;
        private UILabel lab_rebornTime;
        /// <summary>
        /// -1 means nothing to do, 0 means the boss is up and the task panel must be shown again,
        /// and any other value is the reborn time counted down to.
        /// </summary>
        private float rebornTime = -1f;

        protected override void HandleAfterOpenView()
        {
            Singleton<WorldLeaderControl>.Instance.Requiest_135_3(MapParser.Instance.MapId);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        private void UpdateRank()
        {
            this.rebornTime = Singleton<WorldLeaderMode>.Instance.battleInfo.rebornTime;
            uint myDamage = Singleton<WorldLeaderMode>.Instance.battleInfo.myDamage;
            // Damage of 10000 or more is shown in whole thousands by integer division: 25300 shows
            // as "25k", 9999 stays "9999".
            this.labMyDamage.text = (myDamage >= 0x2710) ? ((myDamage / 0x3e8)) + "k" : myDamage.ToString();
            // A rank of 0 means not ranked and shows a fixed language-table word instead.
            this.labMyTop.text = (Singleton<WorldLeaderMode>.Instance.battleInfo.myRank > 0) ? Singleton<WorldLeaderMode>.Instance.battleInfo.myRank.ToString() : LanguageManager.GetWord("BossTipsView_600");
            if (Singleton<WorldLeaderMode>.Instance.battleInfo != null)
            {
                // Runs to the larger of the rank count and the existing row count, so surplus rows
                // from a longer earlier ranking are hidden rather than left stale.
                for (int i = 0; (i < Singleton<WorldLeaderMode>.Instance.battleInfo.ranks.Count) || (i < this.grid_rank.transform.childCount); i++)
                {
                    // Rows are found by index name; a missing one is cloned from row "0", the
                    // template, and renamed when it is filled.
                    GameObject go = this.grid_rank.FindChild(i.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(this.grid_rank.gameObject, this.rankItem);
                    }
                    if (i >= Singleton<WorldLeaderMode>.Instance.battleInfo.ranks.Count)
                    {
                        go.SetActive(false);
                    }
                    else
                    {
                        go.SetActive(true);
                        go.name = i.ToString();
                        NGUITools.FindInChild<UILabel>(go, "name").text = Singleton<WorldLeaderMode>.Instance.battleInfo.ranks[i].name;
                        // The score is the first extra value of each rank entry, formatted like
                        // the player's own damage.
                        myDamage = Singleton<WorldLeaderMode>.Instance.battleInfo.ranks[i].extra[0];
                        NGUITools.FindInChild<UILabel>(go, "score").text = (myDamage >= 0x2710) ? ((myDamage / 0x3e8)) + "k" : myDamage.ToString();
                        NGUITools.FindInChild<UILabel>(go, "rank").text = Singleton<WorldLeaderMode>.Instance.battleInfo.ranks[i].rank.ToString();
                    }
                }
                this.grid_rank.Reposition();
            }
        }

        protected override void Init()
        {
            this.btnLeft = this.FindInChild<Button>("container/btnLeft");
            this.btnLeft.onClick = new UIWidgetContainer.VoidDelegate(this.FunctionMenuSwitch);
            this.container = base.FindChild("container");
            this.panel = base.FindChild("container/panel");
            this.labMyTop = this.FindInChild<UILabel>("container/panel/task/rank");
            this.labMyDamage = this.FindInChild<UILabel>("container/panel/task/score");
            this.task = base.FindChild("container/panel/task");
            this.labMyTop.text = LanguageManager.GetWord("BossTipsView_100");
            this.labMyDamage.text = "0";
            this.lab_rebornTime = this.FindInChild<UILabel>("container/panel/downTime");
            this.rankItem = base.FindChild("container/panel/task/ScrollView/members/0");
            this.grid_rank = this.FindInChild<UIGrid>("container/panel/task/ScrollView/members");
        }

        public bool TryOpen(BattleView battle)
        {
            if (MapParser.Instance.IsWildLeaderMap)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                this.OpenView();
                base.gameObject.SetActive(true);
                return true;
            }
            return false;
        }

        public override void Update()
        {
            // Work runs at most once per second; frames in between return without changes.
            if ((Time.time - this.time) >= 1f)
            {
                this.time = Time.time;
                if (this.rebornTime == -1f)
                {
                    return;
                }
                // On 0 the task panel returns and the countdown clears, then the value goes back
                // to -1 so this branch runs once.
                if (this.rebornTime == 0f)
                {
                    this.task.SetActive(true);
                    this.lab_rebornTime.text = string.Empty;
                    this.rebornTime = -1f;
                }
                else
                {
                    if (this.task.activeSelf)
                    {
                        this.task.SetActive(false);
                    }
                    // Remaining time is the mode's reborn time minus server time, formatted by
                    // GetTimeHhmmss.
                    this.lab_rebornTime.text = "BOSS复活时间：" + TimeUtil.GetTimeHhmmss((int) ((Singleton<WorldLeaderMode>.Instance.battleInfo.rebornTime - ServerTime.Instance.Timestamp)));
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<WorldLeaderMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateBossHandler);
        }

        private void UpdateBossHandler(object sender, int code)
        {
            // Only code 2 is handled; the boss list, log, count and owner updates don't touch this
            // panel.
            if (code == 2)
            {
                this.UpdateRank();
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WorldLeaderMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateBossHandler);
        }

        private void FunctionMenuSwitch(GameObject go)
        {
            // Each call flips the state, turns the button 180 degrees and tweens the panel to x 0
            // when open or -263 when collapsed, keeping its y and z, while the button moves to its
            // matching spot.
            this.isOpen = !this.isOpen;
            Vector3 localPosition = this.panel.transform.localPosition;
            this.btnLeft.transform.Rotate(new Vector3(0f, 0f, 180f));
            if (this.isOpen)
            {
                localPosition.x = 0f;
                TweenPosition.Begin(this.btnLeft.gameObject, 0.15f, new Vector3(71f, 55f, 0f));
            }
            else
            {
                localPosition.x = -263f;
                TweenPosition.Begin(this.btnLeft.gameObject, 0.15f, new Vector3(-73f, 55f, 0f));
            }
            TweenPosition.Begin(this.panel, 0.2f, localPosition);
        }

        public void Hide()
        {
            // Hide and Show switch only when the state differs, so repeated calls leave the panel
            // where it is; the button is then hidden or shown.
            if (this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(false);
        }

        public void Show()
        {
            if (!this.isOpen)
            {
                this.FunctionMenuSwitch(null);
            }
            this.btnLeft.SetActive(true);
        }

        public void SetActive(bool active)
        {
            if (base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
                base.gameObject.SetActive(true);
            }
            // When active is true the container slides from x -190 to 0 over half a second,
            // otherwise from 0 to -190; y and z stay as they are.
            if (active)
            {
                Vector3 localPosition = this.container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.container, new Vector3(-190f, localPosition.y, localPosition.z), new Vector3(0f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                Vector3 from = this.container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(this.container, new Vector3(0f, from.y, from.z), new Vector3(-190f, from.y, from.z), 0.5f, true, UITweener.Method.EaseIn);
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }
    }
}
