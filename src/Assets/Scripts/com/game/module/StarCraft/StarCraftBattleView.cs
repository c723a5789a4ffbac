/*
 * Drives the in-battle overlay for the StarCraft map. It asks the server for battle info, then
 * redraws its rank list, score progress and result rewards whenever StarCraftMode raises a data
 * code. DataUpdate is the only entry from the mode, so RegisterUpdateHandler must run before data
 * arrives or nothing is drawn. Timer fields hold seconds taken from the server clock, and Update
 * ticks them once per real second to drive the pre-battle countdown, the camp-change notice, the
 * auto-exit and the remaining-time label. Exit resets those timers, closes the view and moves the
 * player to another scene.
 */
using Assets.Scripts.com.game.module.StarCraft;
using com.game;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.main;
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.net;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.StarCraft
{
    public class StarCraftBattleView : BaseView<StarCraftBattleView>, BattleViewNode
    {
        /// <summary>
        /// Seconds left before the camp switch; -1 means no switch is pending, and Update counts it
        /// down by one each tick.
        /// </summary>
        private int changeCampTime = -1;

        private Button button_fold;

        private Button button_viewall;
        private Button button_exit;
        /// <summary>
        /// Seconds left before the result screen leaves on its own; UpdateResult sets it to 60, and
        /// -1 means inactive.
        /// </summary>
        private int exitTime = -1;

        /// <summary>
        /// Records which way the next ViewSwitch slides the panel; false means the panel is in its
        /// open position.
        /// </summary>
        private bool isPanelFolded = false;

        private UnityEngine.GameObject panel;

        private UnityEngine.GameObject rankView;
        /// <summary>
        /// Row "0" of the rank grid serves both as the first row and as the template that
        /// UpdateInfo and UpdateRank clone for later rows.
        /// </summary>
        private UnityEngine.GameObject rankItem;

        private UnityEngine.GameObject rewardView;
        private UnityEngine.GameObject rewardItem;

        private UnityEngine.GameObject over;
        private UnityEngine.GameObject rankReward;
        private UnityEngine.GameObject scoreReward;
        private UnityEngine.GameObject desc;
        private UnityEngine.GameObject item;

        private UIGrid grid_rank;
        private UIGrid grid_reward;
        private UIGrid grid_rankReward;
        private UIGrid grid;

        private UnityEngine.GameObject rankTip;
        private UnityEngine.GameObject scoreTip;

        private UILabel lab_leftTime;

        private UILabel lab_myRank;
        private UILabel lab_myScore;
        private UILabel lab_rewardScore;
        private UILabel lab_exit;
        private UILabel lab_respawnTime;
        private UILabel lab_respawnCost;
        private UILabel lab_desc;
        private UILabel lab_rank;
        private UILabel lab_nowLvl;
        private UILabel lab_nextLvl;
        private UILabel lab_value;

        private UISlider sli_score;

        /// <summary>
        /// Seconds until the battle ends, recomputed from the server clock each tick; -1 stops the
        /// timer label from updating.
        /// </summary>
        private int leftTime = -1;
        /// <summary>
        /// Largest rank list size seen so far. Rows created for an earlier, longer list are still
        /// visited, so they can be hidden when a shorter list arrives.
        /// </summary>
        private int maxRankCount = 0;
        /// <summary>
        /// Time of the last one-second tick in Update.
        /// </summary>
        private float time = Time.time;

        /// <summary>
        /// Seconds elapsed since the battle start time; values 1 to 19 show the pre-battle
        /// countdown, and 20 releases input.
        /// </summary>
        private int startTime = -1;
        private uint statisScore = 0;
        private UIToggle tog_rank;
        private UIToggle tog_reward;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsLazyUI
        {
            get { return true; }
        }

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        /// <summary>
        /// Resolves every widget by its path under the view root and wires the two tab toggles and
        /// the fold and exit buttons. The paths must match the prefab, or later lookups find
        /// nothing.
        /// </summary>
        protected override void Init()
        {
            panel = FindChild("panel");
            lab_leftTime = this.FindInChild<UILabel>("title/time");
            rankView = FindChild("panel/rank");
            grid_rank = this.FindInChild<UIGrid>("panel/rank/scrollView/grid");
            rankItem = FindChild("panel/rank/scrollView/grid/0");
            tog_rank = this.FindInChild<UIToggle>("panel/tog_rank");
            tog_rank.onStateChange = OnRank;
            button_fold = this.FindInChild<Button>("btn/button_fold");
            button_fold.onClick = ViewSwitch;
            lab_myRank = this.FindInChild<UILabel>("panel/rank/my_rank&score/my_rank");
            lab_myScore = this.FindInChild<UILabel>("panel/rank/my_rank&score/my_score");
            rewardView = FindChild("panel/reward");
            grid_reward = this.FindInChild<UIGrid>("panel/reward/scrollView/grid");
            rewardItem = FindChild("panel/reward/scrollView/grid/0");
            lab_rewardScore = this.FindInChild<UILabel>("panel/reward/score");
            tog_reward = this.FindInChild<UIToggle>("panel/tog_reward");
            tog_reward.onStateChange = OnReward;
            lab_respawnTime = this.FindInChild<UILabel>("respawn/respawn_in20s/label");
            lab_respawnCost = this.FindInChild<UILabel>("respawn/respawn_immediately/cost");
            over = FindChild("over");
            button_exit = this.FindInChild<Button>("over/button_exit");
            lab_exit = this.FindInChild<UILabel>("over/button_exit/label");
            button_exit.onClick = Exit;
            rankReward = FindChild("over/rankReward");
            scoreReward = FindChild("over/scoreReward");
            grid_rankReward = this.FindInChild<UIGrid>("over/scoreReward/grid");
            grid = this.FindInChild<UIGrid>("over/rankReward/grid");
            desc = FindChild("desc");
            lab_desc = this.FindInChild<UILabel>("desc/desc");
            rankTip = FindChild("over/tip1");
            scoreTip = FindChild("over/tip2");
            lab_rank = this.FindInChild<UILabel>("panel/reward/rank");
            lab_value = this.FindInChild<UILabel>("panel/reward/slider/value");
            sli_score = this.FindInChild<UISlider>("panel/reward/slider");
            lab_nextLvl = this.FindInChild<UILabel>("panel/reward/next");
            lab_nowLvl = this.FindInChild<UILabel>("panel/reward/now");
            item = FindChild("panel/reward/icon");
        }

        /// <summary>
        /// Shows the rank or reward page according to the current toggle values and hides the
        /// result and notice layers; it does nothing until battle info has arrived.
        /// </summary>
        private void SetPos()
        {
            if (StarCraftMode.Instance.info == null)
                return;

            rankView.SetActive(tog_rank.value);
            rewardView.SetActive(tog_reward.value);
            over.SetActive(false);
            desc.SetActive(false);
        }

        /// <summary>
        /// Acts only when the rank tab turns on: it shows that page, re-lays out the rows and hides
        /// the reward page. The off transition is left to OnReward.
        /// </summary>
        private void OnRank(bool state)
        {
            if (state)
            {
                rankView.SetActive(state);
                grid_rank.Reposition();
                rewardView.SetActive(!state);
            }
        }

        private void OnReward(bool state)
        {
            if (state)
            {
                rewardView.SetActive(state);
                rankView.SetActive(!state);
            }
        }

        /// <summary>
        /// Each press flips the fold state and turns the button half a turn. It then tweens the
        /// panel 308 units and the button 300 units left when folding, or right when unfolding. The
        /// targets are offsets from the current local positions, so two presses return both to
        /// where they started.
        /// </summary>
        private void ViewSwitch(UnityEngine.GameObject go)
        {
            isPanelFolded = !isPanelFolded;
            Vector3 buttonPos = button_fold.transform.localPosition;
            Vector3 panelPos = panel.transform.localPosition;
            button_fold.transform.Rotate(new Vector3(0, 0, 180));

            if (isPanelFolded)
            {
                panelPos.x -= 308;
                buttonPos.x -= 300;
            }
            else
            {
                panelPos.x += 308;
                buttonPos.x += 300;
            }
            TweenPosition.Begin(button_fold.gameObject, 0.15f, buttonPos);
            TweenPosition.Begin(panel, 0.2f, panelPos);
        }

        /// <summary>
        /// Clears all four timers so Update stops counting, then closes the view and changes to
        /// scene 10000. Update calls this with null when exitTime reaches zero.
        /// </summary>
        private void Exit(UnityEngine.GameObject go)
        {
            changeCampTime = -1;
            exitTime = -1;
            leftTime = -1;
            startTime = -1;
            CloseView();
            MapMode.Instance.changeScene(10000, true);
        }

        /// <summary>
        /// Subscribes DataUpdate to the mode's data events; CancelUpdateHandler removes the same
        /// handler so a closed view receives none.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            StarCraftMode.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            StarCraftMode.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// When the current map is not the StarCraft map, this first asks MapMode to change to
        /// scene 16001, then opens the view either way.
        /// </summary>
        public override void OpenView()
        {
            if (!MapParser.Instance.IsStarCraftMap)
            {
                MapMode.Instance.changeScene(16001);
            }

            base.OpenView();
        }

        /// <summary>
        /// Routes each mode code to its redraw method; codes without a case, such as UPDATE_GET,
        /// are ignored.
        /// </summary>
        private void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                case StarCraftMode.UPDATE_INFO:
                    UpdateInfo();
                    break;
                case StarCraftMode.UPDATE_RANK:
                    UpdateRank();
                    break;
                case StarCraftMode.UPDATE_SCORE:
                    UpdateScore();
                    break;
                case StarCraftMode.UPDATE_RESULT:
                    UpdateResult();
                    break;
                case StarCraftMode.UPDATE_CAMP:
                    UpdateCamp();
                    break;
            }
        }

        /// <summary>
        /// Requests fresh battle info, which comes back as UPDATE_INFO, and meanwhile resets the
        /// overlay. Tips and layers are hidden, the rank grid stays hidden until rank data shows
        /// it, and labels get their placeholder texts.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            StarCraftControl.Instance.Request1();
            rankTip.SetActive_EX(false);
            scoreTip.SetActive_EX(false);
            over.SetActive(false);
            desc.SetActive(false);

            SetPos();

            statisScore = 0;

            grid_rank.SetActive(false);

            lab_myRank.text = string.Format("[ffffff]{0}[-]", "我的排名:[FFE400]未上榜");
            lab_myScore.text = string.Format("[FFBD7A]{0}[-]", "我的积分:");
            lab_rewardScore.text = string.Format("[FFBD7A]{0}[-]", "累计积分;");
        }

        /// <summary>
        /// Hook used by the battle view. On the StarCraft map it closes the battle view's top view,
        /// shows the exit button in the top-right view, opens this view and returns true; elsewhere
        /// it returns false and does nothing.
        /// </summary>
        public bool TryOpen(global::com.game.module.battle.BattleView battle)
        {
            if (MapParser.Instance.IsStarCraftMap)
            {
                battle.CloseTopView();
                MainTopRightView.Instance.SetShowExit(true);
                OpenView();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts the info message's server timestamps into the startTime and leftTime counters,
        /// then fills the rank grid and rank labels and refreshes the score panel.
        /// </summary>
        private void UpdateInfo()
        {
            if (StarCraftMode.Instance.info == null)
                return;

            // startTime becomes seconds since the start. For example, a start 5 seconds ago gives
            // 5; the next tick raises it to 6, and the notice shows 14.
            startTime = ServerTime.Instance.Timestamp - (int)StarCraftMode.Instance.info.startTime;
            leftTime = StarCraftMode.Instance.info.endTime - ServerTime.Instance.Timestamp;

            // An empty rank list stops here, leaving the timers set but the grid, labels and score
            // panel untouched.
            if (StarCraftMode.Instance.info.battleRanks.Count == 0)
                return;

            if (StarCraftMode.Instance.info.battleRanks.Count > maxRankCount)
            {
                maxRankCount = StarCraftMode.Instance.info.battleRanks.Count;
            }

            // Walks up to maxRankCount rows. For example, a first info with 5 ranks reuses row 0
            // and clones rows 1 to 4; a later list of 3 fills rows 0 to 2 and hides rows 3 and 4.
            for (int i = 0; i < maxRankCount; i++)
            {
                GameObject go = grid_rank.FindChild(i.ToString());

                if (go == null)
                {
                    // A fresh clone is renamed to its index below, so the next FindChild by index
                    // finds it.
                    go = NGUITools.AddChild(grid_rank.gameObject, rankItem);
                }
                else
                {
                    if (i >= StarCraftMode.Instance.info.battleRanks.Count)
                    {
                        go.SetActive(false);
                        continue;
                    }
                }

                go.name = i.ToString();
                go.FindInChild<UILabel>("rank").text = StarCraftMode.Instance.info.battleRanks[i].rank.ToString();
                go.FindInChild<UILabel>("name").text = StarCraftMode.Instance.info.battleRanks[i].name;
                // The first extra value of each rank entry is shown as the score.
                go.FindInChild<UILabel>("score").text = StarCraftMode.Instance.info.battleRanks[i].extra[0].ToString();
                go.SetActive(true);
            }

            grid_rank.Reposition();

            string s;
            // A myRank of 0 counts as not ranked and shows the placeholder text instead of a
            // number.
            if (StarCraftMode.Instance.info.myRank != 0)
            {
                lab_rank.text = s = string.Format("[ffffff]{0}[-]", "我的排名:[FFE400]" + StarCraftMode.Instance.info.myRank);
                lab_myRank.text = s;
            }
            else
            {
                lab_rank.text = s = string.Format("[ffffff]{0}[-]", "我的排名:[FFE400]未上榜");
                lab_myRank.text = s;
            }

            UpdateScore();

            grid_rank.SetActive(true);
        }

        /// <summary>
        /// Uses the same row reuse as UpdateInfo, fed by the rank update message; a missing or
        /// empty list leaves the grid as it was.
        /// </summary>
        private void UpdateRank()
        {
            if (StarCraftMode.Instance.rank == null ||
                StarCraftMode.Instance.rank.battleRanks.Count == 0)
                return;

            if (StarCraftMode.Instance.rank.battleRanks.Count > maxRankCount)
            {
                maxRankCount = StarCraftMode.Instance.rank.battleRanks.Count;
            }

            for (int i = 0; i < maxRankCount; i++)
            {
                GameObject go = grid_rank.FindChild(i.ToString());

                if (go == null)
                {
                    go = NGUITools.AddChild(grid_rank.gameObject, rankItem);
                }
                else
                {
                    if (i >= StarCraftMode.Instance.rank.battleRanks.Count)
                    {
                        go.SetActive(false);
                        continue;
                    }
                }

                go.name = i.ToString();
                go.FindInChild<UILabel>("rank").text = StarCraftMode.Instance.rank.battleRanks[i].rank.ToString();
                go.FindInChild<UILabel>("name").text = StarCraftMode.Instance.rank.battleRanks[i].name;
                go.FindInChild<UILabel>("score").text = StarCraftMode.Instance.rank.battleRanks[i].extra[0].ToString();
                go.SetActive(true);
            }

            grid_rank.SetActive(true);
            grid_rank.Reposition();

            // Writes the server rank into both rank labels as it is, including 0.
            lab_myRank.text = lab_rank.text = "我的排名:[FFE400]" + StarCraftMode.Instance.rank.myRank;
        }

        /// <summary>
        /// Shows the player's score, coloured by whether it exceeds the first value of misc config
        /// 1075; a missing score message counts as 0. It then finds the highest reward tier whose
        /// id is at most the score, and shows that tier, the next one and a progress slider toward
        /// it.
        /// </summary>
        private void UpdateScore()
        {
            uint score = 0;
            if (StarCraftMode.Instance.score != null)
                score = StarCraftMode.Instance.score.myScore;
            var misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1075);

            lab_myScore.text = lab_rewardScore.text = "我的积分:" +
                               (score > misc.num[0][0] ? "[ee7474]" : "[129F31]")
                               + score;

            SysStarCraftGoalReward nowLvl = null;
            SysStarCraftGoalReward nextLvl = null;

            // The scan runs from the end, so ScoreList must be in ascending id order for the first
            // hit to be the highest tier reached. With tier ids 100, 300 and 600, a score of 350
            // gives now 300, next 600, label 350/600 and a slider of about 0.58; a score of 700
            // gives now 600, no next, label 700/600 and a slider of 1.
            for (int i = StarCraftMode.Instance.ScoreList.Count - 1; i >= 0; i--)
            {
                if (StarCraftMode.Instance.ScoreList[i].id <= score)
                {
                    nowLvl = StarCraftMode.Instance.ScoreList[i];

                    if (i != StarCraftMode.Instance.ScoreList.Count - 1)
                    {
                        nextLvl = StarCraftMode.Instance.ScoreList[i + 1];
                    }
                    break;
                }
            }

            // A score below the lowest tier leaves the tier labels, slider and icon as they were.
            if (nowLvl == null)
                return;

            lab_nowLvl.text = nowLvl.title;

            if (nextLvl == null)
            {
                NGUITools.SetActive(lab_nextLvl, false);
                lab_value.text = score + "/" + nowLvl.id;
                sli_score.value = 1;
            }
            else
            {
                NGUITools.SetActive(lab_nextLvl, true);
                lab_value.text = score + "/" + nextLvl.id;
                lab_nextLvl.text = nextLvl.title;
                sli_score.value = (float) score/nextLvl.id;
            }

            // Shows the reached tier's drop in the icon slot at 0.6 scale, adding an ItemContainer
            // to it on first use.
            var container = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
            container.setGoods(nowLvl.drop, 0, true);
            container.updateGoodsSprite();
            item.transform.localScale = 0.6f*Vector3.one;
        }

        /// <summary>
        /// Switches to the result layer, starts the 60-second auto-exit, and fills both reward
        /// grids from the result message.
        /// </summary>
        private void UpdateResult()
        {
            rankView.SetActive(false);
            rewardView.SetActive(false);
            desc.SetActive(false);
            over.SetActive(true);
            exitTime = 60;

            var rank = StarCraftMode.Instance.result.rank;
            SetRankReward(rank, grid);

            var score = StarCraftMode.Instance.result.score;
            SetScoreReward(score, grid_rankReward);
        }

        private void UpdateCamp()
        {
            // Turns the absolute switch timestamp into seconds from now, which Update counts down.
            changeCampTime = (int)StarCraftMode.Instance.camp.changeCampTime - ServerTime.Instance.Timestamp;
        }

        /// <summary>
        /// Finds the rank reward row whose desc covers the rank, either a single number or an
        /// inclusive range such as "4-10" (rank 5 matches), and fills the grid from that row's drop
        /// entries. desc must parse as integers, or int.Parse throws.
        /// </summary>
        private void SetRankReward(uint rank, UIGrid grid)
        {
            // Starts as three empty slots; when no row matches, the loop below hides every
            // container and the rank tip stays visible.
            uint[][] rankReward = new uint[3][];

            foreach (var vo in StarCraftMode.Instance.RankList)
            {
                int min,max;

                if (vo.desc.Contains("-"))
                {
                    string [] desc = vo.desc.Split('-');
                    min = int.Parse(desc[0]);
                    max = int.Parse(desc[1]);
                }
                else
                {
                    min = max = int.Parse(vo.desc);
                }

                if (rank >= min && rank <= max)
                {
                    rankReward = GetRankReward(vo);
                    break;
                }
            }

            // The tip is shown first and hidden as soon as one reward slot is filled, so it
            // remains only when there is nothing to show.
            rankTip.SetActive_EX(true);
            
            if (rankReward != null)
            {
                var list = VoUtils.GetGameObjList(grid, rankReward.Length);
                for (int i = 0; i < list.Count; i++)
                {
                    var container = NGUITools.AddMissingComponent<ItemContainer>(list[i]).initContainer();
                    // Each drop entry holds the item id at index 0 and the count at index 1; an
                    // entry with a zero item id hides its slot.
                    if (rankReward[i] != null && rankReward[i][0] != 0)
                    {
                        container.SetActive(true);
                        container.setGoods(rankReward[i][0], 0, true);
                        container.setItemCount(rankReward[i][1], true, false, false, 1);
                        container.updateGoodsSprite();
                        container.gameObject.transform.localScale = Vector3.one * 0.85f;
                        rankTip.SetActive_EX(false);
                    }
                    else
                    {
                        container.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// GetScoreReward returns a flat list of id and count pairs, so count is the number of
        /// pairs; for example, 101, 5, 102, 3 fills two slots. The tip shows only when there are no
        /// slots.
        /// </summary>
        private void SetScoreReward(uint score, UIGrid grid)
        {
            var scoreReward = StarCraftMode.Instance.GetScoreReward(score);
            var count = scoreReward.Count/2;
            var rewards = VoUtils.GetGameObjList(grid, count);

            for (var i = 0; i < rewards.Count; i++)
            {
                var container = NGUITools.AddMissingComponent<ItemContainer>(rewards[i]).initContainer();
                container.setGoods(scoreReward[i*2], 0, true);
                container.setItemCount(scoreReward[i*2 + 1], true, false, false, 1);
                container.updateGoodsSprite();
                container.gameObject.transform.localScale = Vector3.one*0.85f;
            }

            grid.Reposition();

            scoreTip.SetActive_EX(rewards.Count == 0);
        }

        /// <summary>
        /// Returns the drop list for the row's drop id, or null for a null row; GetScoreReward
        /// below does the same for a goal reward row.
        /// </summary>
        private uint[][] GetRankReward(SysStarCraftRankReward vo)
        {
            if (vo == null)
                return null;

            return BaseDataMgr.instance.GetDropVo(vo.drop).drop_list;
        }

        private uint[][] GetScoreReward(SysStarCraftGoalReward vo)
        {
            if (vo == null)
                return null;

            return BaseDataMgr.instance.GetDropVo(vo.drop).drop_list;
        }

        /// <summary>
        /// Work happens at most once per real second, measured with Time.time, and each tick moves
        /// every active counter by one.
        /// </summary>
        public override void Update()
        {
            if ((Time.time - time) >= 1)
            {
                time = Time.time;
                startTime++;

                // During seconds 1 to 19, input is disabled and the notice shows 20 minus the
                // elapsed seconds; at exactly 20, input is enabled again and the notice hides.
                if (startTime > 0 && startTime < 20)
                {
                    if (!MapMode.DisableInput)
                    {
                        MapMode.DisableInput = true;
                    }
                    desc.SetActive(true);
                    lab_desc.text = 20 - startTime + "秒后开始战斗,请玩家做好准备";
                }
                else if (startTime == 20)
                {
                    if (MapMode.DisableInput)
                    {
                        MapMode.DisableInput = false;
                    }
                    desc.SetActive(false);
                }

                // The camp notice counts down to 0, then hides, and the counter returns to the
                // inactive -1.
                if (changeCampTime == 0)
                {
                    changeCampTime = -1;
                    desc.SetActive(false);
                }
                else if (changeCampTime != -1)
                {
                    lab_desc.text = changeCampTime + "秒后将切换阵营,请玩家做好准备";
                    desc.SetActive(true);
                    changeCampTime--;
                }

                // exitTime counts down on the exit button label, and Exit runs on the tick it
                // reaches 0, which also resets it to -1.
                if (exitTime == 0)
                {
                    Exit(null);
                }
                else if (exitTime != -1)
                {
                    lab_exit.text = "继续(" + exitTime + "s)";
                    exitTime--;
                }

                // Remaining time is recomputed from the server clock instead of decremented, so
                // error between ticks does not build up. For example, 125 seconds shows 02:05;
                // once the end has passed, the label stays at 00:00 and the timer stops.
                if (leftTime != -1)
                {
                    if (StarCraftMode.Instance.info.endTime >= ServerTime.Instance.Timestamp)
                    {
                        leftTime = StarCraftMode.Instance.info.endTime - ServerTime.Instance.Timestamp;
                        int min = leftTime/60;
                        string minStr = min < 10 ? "0" + min : min + string.Empty;
                        int sec = leftTime%60;
                        string secStr = sec < 10 ? "0" + sec : sec + string.Empty;
                        lab_leftTime.text = minStr + ":" + secStr;
                    }
                    else
                    {
                        leftTime = -1;
                        lab_leftTime.text = "00:00";
                    }
                }
            }
        }
    }
}
