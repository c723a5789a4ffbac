/*
 * Drives a campfire activity panel: an activity countdown, a four-option quiz, a treat purchase
 * popup, a three-dice roll popup and a top-three ranking popup. When the view opens it sends
 * requests through CampfireControl and draws whatever CampfireMode already holds. CampfireMode's
 * dataUpdated event then delivers numbered codes that DataUpdatedWithParam routes to the matching
 * refresh method. Update keeps the countdowns running locally: once per second for the activity,
 * quiz and dice timers, and every frame for the slider and the rotating hint text. The fields
 * data, exitTime, showQuizTime and nextTime are shared between the event handlers and Update.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game;
using Proto;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.module.SystemData;
using com.game.data;
using com.game.sound;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.module.main;

namespace Com.Game.Module.Guild
{
    public class CampfireBattleView : BaseView<CampfireBattleView>
    {
        /// <summary>
        /// Wraps one quiz option. The child object's name is parsed as the option's position, and
        /// Init supplies names 1 to 4, so pos matches the 1-based answer numbers used by
        /// CampfireMode.answer and SysQuizVo.bingo.
        /// </summary>
        class questionItem
        {
            /// <summary>
            /// setInfo sets this to true and UpdateAnswer clears it, so clicks are ignored from the
            /// answer reveal until the next question is loaded.
            /// </summary>
            bool CanSelect;
            uint QuizNum;
            byte pos;
            UILabel lab_questions;
            UILabel lab_num;
            public GameObject select;
            public GameObject tips;
            public GameObject tips1;
            UIWidgetContainer btn_select;
            public questionItem(GameObject go)
            {
                // byte.Parse throws if the object name is not a whole number from 0 to 255.
                pos = byte.Parse(go.name);
                lab_questions = NGUITools.FindInChild<UILabel>(go, "label");
                lab_num = NGUITools.FindInChild<UILabel>(go, "num");
                select = NGUITools.FindChild(go, "hightlight");
                tips = NGUITools.FindChild(go, "tips");
                tips1 = NGUITools.FindChild(go, "tips1");
                btn_select = NGUITools.FindInChild<UIWidgetContainer>(go);
                btn_select.onClick = OnSclect;
            }
            /// <summary>
            /// Checks run in order: a choice already recorded in CampfireMode shows a message; an
            /// option closed by UpdateAnswer is ignored silently; otherwise a confirmation dialog
            /// appears.
            /// </summary>
            void OnSclect(GameObject g)
            {
                if (Singleton<CampfireMode>.Instance.isSelect)
                {
                    MessageManager.Show("不能更换答案");
                    return;
                }

                if (!CanSelect)
                {
                    return;
                }
                // The choice is sent with requset5 only on "yes", because it cannot be changed
                // later. The "no" callback does nothing.
                ConfirmMgr.Instance.ShowCommonAlert2("是否选择该答案(选择后不能更换答案)", "CAMPFIREDICE", () =>
                {
                    Singleton<CampfireControl>.Instance.requset5(QuizNum, pos);
                }, "是", () =>
                {
                }, "否");
            }
            /// <summary>
            /// Resets the option for a new question: selection is enabled again, the highlight and
            /// both result marks are hidden, and the vote count is set to 0.
            /// </summary>
            public void setInfo(string str, uint num)
            {
                CanSelect = true;
                QuizNum = num;
                select.SetActive(false);
                tips.SetActive(false);
                tips1.SetActive(false);
                lab_questions.text = str;
                UpdateSelectNum(0);
            }
            public void UpdateSelectNum(uint num)
            {
                lab_num.text = string.Format("{0}人选择", num);
            }
            /// <summary>
            /// tips marks the correct option, and tips1 marks the player's own pick only when it is
            /// wrong. Example: answer 2 with the player on 3 shows tips on option 2, tips1 on
            /// option 3, and nothing on options 1 and 4.
            /// </summary>
            public void UpdateAnswer(int answer)
            {
                if (pos == answer)
                {
                    tips.SetActive(true);
                }
                else if (pos == Singleton<CampfireMode>.Instance.answer && pos != answer)
                {
                    tips1.SetActive(true);
                }
                CanSelect = false;
            }
        }
        /// <summary>
        /// One ranking row holding a name, a score and a reward grid. UpdateRanking writes the
        /// labels directly, and UpdateInfo falls back to a placeholder name and "-" when the entry
        /// is null.
        /// </summary>
        class rankingItem
        {
            public UILabel lab_name;
            public UILabel lab_num;
            public UIGrid gri_item;
            public rankingItem(GameObject go)
            {
                lab_name = NGUITools.FindInChild<UILabel>(go, "name");
                lab_num = NGUITools.FindInChild<UILabel>(go, "num");
                gri_item = NGUITools.FindInChild<UIGrid>(go, "grid");
            }
            public void UpdateInfo(PCustomDataType.PRollRank data)
            {
                if (data != null)
                {
                    lab_name.text = data.name;
                    lab_num.text = data.num.ToString();
                }
                else {
                    lab_name.text = "虚位以待";
                    lab_num.text = "-";
                }
            }
        }
        /// <summary>
        /// Quiz snapshot taken from CampfireMode.QuizInfo in UpdateQuizInfo. The button handlers,
        /// UpdateQuestionsView and the per-second timer in Update all read it.
        /// </summary>
        CampfireQuizMsg_142_4 data;
        UISlider sli_time;
        UILabel lab_desc;
        GameObject tips;
        GameObject title;
        GameObject info;
        GameObject btns;

        UILabel lab_dinnerTime;
        UILabel lab_progress;
        UILabel lab_number;
        UILabel lab_dice;
        UILabel lab_exp;
        UILabel lab_expAdd;
        UILabel lab_time;
        Button btn_entertain;
        Button btn_questions;

        /// <summary>
        /// Forces the first UpdateQuestionsView after opening to rebuild the question even when
        /// IsChangQuiz is false. HandleAfterOpenView resets it.
        /// </summary>
        bool InitQuestionsView = false;
        GameObject questionsView;
        UILabel lab_title;
        UILabel lab_questions;
        UILabel lab_questionTime;
        UILabel lab_questionNum;
        UIGrid questionRewardGrid;
        GameObject questionRewardMode;
        List<questionItem> QuestionList = new List<questionItem>();
        SysCampfire _SysCampfire;

        GameObject entertainView;
        UILabel lab_EntertainAdd;
        UILabel lab_cost;
        UISprite CostIcon;
        UIGrid entertainRewardGrid;
        GameObject entertainRewardMode;
        Button btn_entertainok;
        UILabel lab_entertainTimes;

        GameObject rankingView;
        public UILabel lab_RankingPos;
        public UILabel lab_RankingNum;

        GameObject diceView;
        UILabel lab_diceNum;
        UILabel lab_diceTime;
        Button btn_diceOk;
        List<rankingItem> RankingList = new List<rankingItem>();
        List<UISprite> diceList = new List<UISprite>();
        List<GameObject> diceEffectList = new List<GameObject>();

        /// <summary>
        /// SysMiscClient ids whose reward lists fill ranking rows 0 to 2, indexed by row, so there
        /// is one id for each of the three RankingList entries.
        /// </summary>
        private uint[] mcId = new uint[]
	    {
	        1078 , 1079 , 1080
	    };
        /// <summary>
        /// The last moment the once-per-second block in Update ran.
        /// </summary>
        float time = Time.time;
        float sliTime = Time.time;
        /// <summary>
        /// Slider countdown. The value -1 means the next UpdateSlider recomputes it from
        /// taskInfo.interval. Positive values are decreased in Update. Both -2 and the initial
        /// value make UpdateSlider restart it at 5.5.
        /// </summary>
        float nextTime = -2f;
        /// <summary>
        /// Seconds left until the activity expires, recomputed from server time and decreased once
        /// per tick. When it reaches 0, the end handling in Update runs once and sets it back to
        /// -1.
        /// </summary>
        int exitTime = -1;
        /// <summary>
        /// Countdown for the answer-reveal phase after a question's time runs out. It is set to 5
        /// or 4, counts down to 0, then returns to -1.
        /// </summary>
        int showQuizTime = -1;
        /// <summary>
        /// Starting at -1 delays the first hint rotation in Update until Time.time reaches 29.
        /// Until then the text chosen in HandleAfterOpenView stays.
        /// </summary>
        float descTime = -1f;


        /// <summary>
        /// Finds every child widget by path and wires click handlers. The lists are cleared before
        /// filling so a repeated Init does not duplicate entries. UpdateEntertainView runs here so
        /// _SysCampfire is loaded before UpdateAddInfo reads its limit.
        /// </summary>
        protected override void Init()
        {
            tips = FindChild("tips");
            title = FindChild("title");
            info = FindChild("info");
            btns = FindChild("btns");

            sli_time = FindInChild<UISlider>("tips/slider");
            lab_desc = FindInChild<UILabel>("tips/slider/value");
            lab_dinnerTime = FindInChild<UILabel>("title/time");
            lab_progress = FindInChild<UILabel>("info/lab_progress");
            lab_number = FindInChild<UILabel>("info/lab_number");
            lab_dice = FindInChild<UILabel>("info/lab_dice");
            lab_exp = FindInChild<UILabel>("info/lab_exp");
            lab_expAdd = FindInChild<UILabel>("info/lab_expAdd");
            lab_time = FindInChild<UILabel>("info/lab_time");
            btn_entertain = FindInChild<Button>("btns/btn_entertain");
            btn_entertain.onClick = (GameObject o) =>
            {
                entertainView.SetActive(true);
            };
            btn_questions = FindInChild<Button>("btns/btn_questions");
            // Quiz number 0 means the quiz has not started. If the quiz is over and its time has
            // elapsed, the button requests the ranking with requset9 and shows the ranking popup
            // instead of the questions.
            btn_questions.onClick = (GameObject o) =>
            {
                if (data.quizNum == 0)
                {
                    MessageManager.Show("答题暂未开启");
                    return;
                }
                if (Singleton<CampfireMode>.Instance.IsQuizOver && data.time - ServerTime.Instance.Timestamp <= 0)
                {
                    Singleton<CampfireControl>.Instance.requset9();
                    rankingView.SetActive(true);
                    return;
                }
                questionsView.SetActive(true);
            };

            questionsView = FindChild("questionsView");
            FindInChild<UIWidgetContainer>("questionsView/mask").onClick = (GameObject o) =>
            {
                questionsView.SetActive(false);
            };

            lab_title = FindInChild<UILabel>("questionsView/info/lab_title");
            lab_questions = FindInChild<UILabel>("questionsView/info/lab_questions");
            lab_questionTime = FindInChild<UILabel>("questionsView/info/lab_time");
            lab_questionNum = FindInChild<UILabel>("questionsView/info/lab_num");

            lab_title = FindInChild<UILabel>("questionsView/info/lab_title");
            questionRewardGrid = FindInChild<UIGrid>("questionsView/info/reward/Grid");
            questionRewardMode = FindChild("questionsView/info/reward/Grid/0");
            QuestionList.Clear();
            // Option children are named 1 to 4, which makes each questionItem's pos the 1-based
            // answer number.
            for (int i = 1; i <= 4; i++)
            {
                GameObject obj = FindChild("questionsView/info/function/" + i);
                questionItem item = new questionItem(obj);
                QuestionList.Add(item);
            }


            entertainView = FindChild("entertainView");
            FindInChild<UIWidgetContainer>("entertainView/mask").onClick = (GameObject o) =>
            {
                entertainView.SetActive(false);
            };

            lab_EntertainAdd = FindInChild<UILabel>("entertainView/info/lab_add");
            entertainRewardGrid = FindInChild<UIGrid>("entertainView/info/reward/Grid");
            entertainRewardMode = FindChild("entertainView/info/reward/Grid/0");
            lab_cost = FindInChild<UILabel>("entertainView/info/lab_cost");
            CostIcon = FindInChild<UISprite>("entertainView/info/lab_cost/icon");
            btn_entertainok = FindInChild<Button>("entertainView/info/btnOK");
            // The treat request is only sent here. Its result comes back through dataUpdated codes
            // such as 3, which redraw the bonus and the count.
            btn_entertainok.onClick = (GameObject o) =>
            {
                Singleton<CampfireControl>.Instance.requset2(0);
            };
            lab_entertainTimes = FindInChild<UILabel>("entertainView/info/lab_times");
            UpdateEntertainView();

            rankingView = FindChild("rankingView");
            FindInChild<UIWidgetContainer>("rankingView/mask").onClick = (GameObject o) =>
            {
                rankingView.SetActive(false);
            };
            lab_RankingPos = FindInChild<UILabel>("rankingView/info/lab_pos");
            lab_RankingNum = FindInChild<UILabel>("rankingView/info/lab_num");
            FindInChild<Button>("rankingView/info/btnOK").onClick = (GameObject o) =>
            {
                rankingView.SetActive(false);
            };
            RankingList.Clear();
            // Rows are named 0 to 2 to line up with the mcId indices.
            for (int i = 0; i < 3; i++)
            {
                GameObject obj = FindChild("rankingView/info/Grid/" + i);
                rankingItem item = new rankingItem(obj);
                RankingList.Add(item);
            }

            diceView = FindChild("diceView");
            lab_diceNum = FindInChild<UILabel>("diceView/info/lab_num");
            lab_diceTime = FindInChild<UILabel>("diceView/info/lab_time");
            btn_diceOk = FindInChild<Button>("diceView/info/btnOK");
            // Before any roll results exist, the button asks the server to roll with requset8.
            // After results exist, UpdateDiceView relabels it and it closes the popup.
            btn_diceOk.onClick = (GameObject o) =>
            {
                if (Singleton<CampfireMode>.Instance.rollNum.Count <= 0)
                {
                    Singleton<CampfireControl>.Instance.requset8();
                }
                else {
                    diceView.SetActive(false);
                }
            };
            diceList.Clear();
            diceEffectList.Clear();
            // Three dice slots. Slot i holds the icon sprite and effect object that UpdateRoll
            // uses for the i-th roll value.
            for (int i = 0; i < 3; i++)
            {
                UISprite sprite = FindInChild<UISprite>("diceView/info/Grid/" + i + "/icon");
                diceList.Add(sprite);
                GameObject eff = FindChild("diceView/info/Grid/" + i + "/effect");
                diceEffectList.Add(eff);
            }
        }

        /// <summary>
        /// Sends requset4 and requset6, then redraws at once from the values CampfireMode already
        /// holds, while the replies refresh later through dataUpdated. The quiz panel reopens when
        /// the quiz is flagged over but its time has not elapsed.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            InitQuestionsView = false;
            Singleton<CampfireControl>.Instance.requset4();
            Singleton<CampfireControl>.Instance.requset6();
            UpdateInfo();
            string[] did = BaseDataMgr.instance.GetDataById<SysMiscClient>(1007).character[0];
            // The int overload of Random.Range excludes the upper bound, so any entry of row 0 can
            // be picked.
            lab_desc.text = did[Random.Range(0, did.Length)];
            if (Singleton<CampfireMode>.Instance.IsQuizOver && data.time - ServerTime.Instance.Timestamp > 0)
            {
                questionsView.SetActive(true);
            }
        }
        /// <summary>
        /// The hint bar, title and treat button are shown only while the activity is running.
        /// </summary>
        void UpdateCampFireState(bool state)
        {
            tips.SetActive(state);
            title.SetActive(state);
            btn_entertain.SetActive(state);
        }
        /// <summary>
        /// Info and buttons stay visible while the activity runs, or afterwards while DiceState is
        /// not 0.
        /// </summary>
        void UpdateInfoViewState(bool state)
        {
            info.SetActive(state);
            btns.SetActive(state);
        }
        protected override void HandleBeforeCloseView()
        {
            // Makes the next UpdateSlider after reopening take its value from taskInfo.interval.
            nextTime = -1;
        }
        /// <summary>
        /// Full redraw. exitTime is computed first because both visibility toggles depend on it.
        /// </summary>
        void UpdateInfo()
        {
            exitTime = (int)Singleton<CampfireMode>.Instance.taskInfo.expire - ServerTime.Instance.Timestamp;
            UpdateCampFireState(exitTime > 0);
            UpdateInfoViewState(exitTime > 0 || Singleton<CampfireMode>.Instance.DiceState != 0);
            lab_dinnerTime.text = TimeUtil.GetTimeHhmmss(exitTime);
            UpdateQuizInfo();
            UpdateJoinInfo();
            UpdateSlider();
            UpdateAddInfo();
        }
        /// <summary>
        /// Example: nextTime is -1 and interval minus now is 3, giving a slider value of (5.5 - 3)
        /// / 5.0 = 0.5. Any other state restarts at 5.5, giving 0, and Update then moves the slider
        /// forward.
        /// </summary>
        void UpdateSlider()
        {

            if (nextTime == -1)
            {
                nextTime = (int)Singleton<CampfireMode>.Instance.taskInfo.interval - ServerTime.Instance.Timestamp;
            }
            else {
                nextTime = 5.5f;
            }
            sli_time.value = (5.5f - nextTime) / 5.0f;
        }
        /// <summary>
        /// The time label is chosen in priority order: seconds left when not negative, then "not
        /// started" when quizNum is 0, then "ended" when the quiz is over. If none of these apply,
        /// the label is left as it was.
        /// </summary>
        void UpdateQuizInfo()
        {
            data = Singleton<CampfireMode>.Instance.QuizInfo;
            if (data.time - ServerTime.Instance.Timestamp >= 0)
            {
                lab_time.text = string.Format("({0}s)", data.time - ServerTime.Instance.Timestamp);
            }
            else if (data.quizNum == 0)
            {
                lab_time.text = "未开启";
            }
            else if (Singleton<CampfireMode>.Instance.IsQuizOver && data.time - ServerTime.Instance.Timestamp < 0)
            {
                lab_time.text = "已结束";
            }
            lab_progress.text = data.quizNum + " / " + data.quizSum;
            UpdateDiceInfo();
        }
        void UpdateJoinInfo()
        {
            int num = Singleton<CampfireMode>.Instance.roleNum;
            int need = Singleton<CampfireMode>.Instance.roleNeed;
            // The prefix is NGUI colour markup, with one colour once the count reaches the
            // requirement and the other before it.
            string color = num >= need ? "[00cc2d]" : "[DB0606]";
            lab_number.text = string.Format(color + "{0} / {1}", Singleton<CampfireMode>.Instance.roleNum, Singleton<CampfireMode>.Instance.roleNeed);
        }
        /// <summary>
        /// Sums the rolled dice, for example 3, 5 and 6 give 14. The total is shown only when
        /// rightNum is at least 5 and the sum is above 0; otherwise a prompt is shown instead.
        /// </summary>
        void UpdateDiceInfo()
        {
            int num = 0;
            List<byte> diceNum = Singleton<CampfireMode>.Instance.rollNum;
            for (int i = 0; i < diceNum.Count; i++)
            {
                num += diceNum[i];
            }
            if (Singleton<CampfireMode>.Instance.QuizInfo.rightNum >= 5)
            {
                if (num > 0)
                {
                    lab_dice.text = "[00cc2d]" + num;
                }
                else {
                    lab_dice.text = "[DB0606]答题完成后抛骰子";
                }
            }
            else {
                lab_dice.text = "[DB0606]至少答对5题";
            }
        }
        void UpdateAddInfo()
        {
            // Only the reward with key 900000 fills lab_exp, and if none is present the label
            // keeps its previous text.
            for (int i = 0; i < Singleton<CampfireMode>.Instance.rewardList.Count; i++)
            {
                if (Singleton<CampfireMode>.Instance.rewardList[i].key == 900000)
                {
                    lab_exp.text = Singleton<CampfireMode>.Instance.rewardList[i].val.ToString();
                }
            }
            lab_expAdd.text = Singleton<CampfireMode>.Instance.addRate + "%";
            lab_EntertainAdd.text = Singleton<CampfireMode>.Instance.addRate + "%";
            // Uses _SysCampfire, so UpdateEntertainView must have run first, as it does in Init.
            lab_entertainTimes.text = Singleton<CampfireMode>.Instance.count + " / " + _SysCampfire.limit;
        }
        /// <summary>
        /// Rebuilds the question text, options and rewards when the question changed or on the
        /// first call after opening. setInfo also reopens the options for clicks. Highlights, vote
        /// counts and labels are refreshed on every call.
        /// </summary>
        void UpdateQuestionsView()
        {
            if (Singleton<CampfireMode>.Instance.IsChangQuiz || !InitQuestionsView)
            {
                InitQuestionsView = true;
                // The question comes from quizNo, while the reward table below is looked up by
                // quizNum, the round number.
                SysQuizVo quizData = BaseDataMgr.instance.GetDataById<SysQuizVo>(data.quizNo);

                if (quizData != null)
                {
                    lab_questions.text = quizData.question;
                    QuestionList[0].setInfo(quizData.answer_1, data.quizNo);
                    QuestionList[1].setInfo(quizData.answer_2, data.quizNo);
                    QuestionList[2].setInfo(quizData.answer_3, data.quizNo);
                    QuestionList[3].setInfo(quizData.answer_4, data.quizNo);
                    questionsView.SetActive(true);
                    SysQuizReward data2 = BaseDataMgr.instance.GetDataById<SysQuizReward>(data.quizNum);
                    // One grid slot per reward pair, where right[i][0] is the goods id and
                    // right[i][1] is its count.
                    List<GameObject> rewardList = VoUtils.GetGameObjList(questionRewardGrid, data2.right.Length);
                    for (int i = 0; i < rewardList.Count; i++)
                    {
                        ItemContainer problemitemContainer = rewardList[i].AddMissingComponent<ItemContainer>().initContainer();
                        problemitemContainer.setGoods(data2.right[i][0], 0, true);
                        problemitemContainer.setItemCount(data2.right[i][1], true, false, false, 1);
                        problemitemContainer.updateGoodsSprite();
                    }
                    questionRewardGrid.Reposition();
                }
            }
            for (int i = 0; i < QuestionList.Count; i++)
            {
                // answer is 1-based, so option i is highlighted when answer equals i + 1. An
                // answer of 0 highlights nothing.
                QuestionList[i].select.SetActive(Singleton<CampfireMode>.Instance.answer - 1 == i);
                // answerList keys are 1-based option numbers, and an option with no entry shows 0
                // votes.
                PCustomDataType.PKeyValue res = data.answerList.Find(o => o.key == (i + 1));
                QuestionList[i].UpdateSelectNum(res != null ? res.val : 0);
            }


            lab_title.text = string.Format("第{0}题", data.quizNum);
            lab_questionTime.text = string.Format("({0}s)", data.time - ServerTime.Instance.Timestamp);
            lab_questionNum.text = string.Format("[99612d]当前答对题数：[4e9c5f]{0}/{1}[-] (答对5题以上可参加幸运投骰子)", data.rightNum, data.answerNum);
        }
        /// <summary>
        /// Reveals the answer: each option marks itself against bingo. When the player's pick
        /// matches, rightNum on data is increased here and the count is redrawn without waiting for
        /// the server. Update calls this when the question timer reaches 0 or -1.
        /// </summary>
        public void UpdateQuestionsAnswer()
        {
            SysQuizVo quizData = BaseDataMgr.instance.GetDataById<SysQuizVo>(data.quizNo);
            QuestionList[0].UpdateAnswer(quizData.bingo);
            QuestionList[1].UpdateAnswer(quizData.bingo);
            QuestionList[2].UpdateAnswer(quizData.bingo);
            QuestionList[3].UpdateAnswer(quizData.bingo);
            if (quizData.bingo == Singleton<CampfireMode>.Instance.answer)
            {
                data.rightNum++;
                lab_questionNum.text = string.Format("[99612d]当前答对题数：[4e9c5f]{0}/{1}[-] (答对5题以上可参加幸运投骰子)", data.rightNum, data.answerNum);
            }
        }
        /// <summary>
        /// Fills the treat reward grid from SysMiscClient 1033 and loads SysCampfire id 0 for
        /// price, currency and the daily limit.
        /// </summary>
        void UpdateEntertainView()
        {
            SysMiscClient itemdata = BaseDataMgr.instance.GetDataById<SysMiscClient>(1033);
            List<GameObject> goodslist = VoUtils.GetGameObjList(entertainRewardGrid, itemdata.num.Length);

            for (int i = 0; i < goodslist.Count; i++)
            {
                ItemContainer goodscontainer = goodslist[i].AddMissingComponent<ItemContainer>().initContainer();
                goodscontainer.setGoods(itemdata.num[i][0], 0, true);
                goodscontainer.setItemCount(itemdata.num[i][1], true, false, false, 1);
                goodscontainer.updateGoodsSprite();
            }
            entertainRewardGrid.Reposition();
            _SysCampfire = BaseDataMgr.instance.GetDataById<SysCampfire>(0);
            long icon = VoUtils.GetMoneyIcon(_SysCampfire.currency);
            // Two currency ids map to fixed sprite names. Any other id is used directly as the
            // sprite name.
            if (icon == 900001)
            {
                CostIcon.spriteName = "icon_ls_1";
            }
            else if (icon == 900002)
            {
                CostIcon.spriteName = "icon_bz_1";
            }
            else {
                CostIcon.spriteName = icon.ToString();
            }
            lab_cost.text = _SysCampfire.price.ToString();
        }


        /// <summary>
        /// With no rolls, shows a not-rolled text and the seconds until EndTime. Otherwise it
        /// starts one coroutine per die with the running total. For rolls 2, 4 and 6, the dice get
        /// 2, 6 and 12, so the last die carries the full sum.
        /// </summary>
        void UpdateDiceView()
        {
            List<byte> diceNum = Singleton<CampfireMode>.Instance.rollNum;
            if (diceNum.Count <= 0)
            {
                lab_diceNum.text = "未投掷";
                lab_diceTime.text = string.Format("({0}s)", Singleton<CampfireMode>.Instance.EndTime - ServerTime.Instance.Timestamp);
            }
            else {
                int RollNum = 0;
                for (int i = 0; i < diceNum.Count; i++)
                {
                    RollNum += diceNum[i];
                    CoroutineManager.StartCoroutine(UpdateRoll(diceNum[i], i, RollNum));
                }
                btn_diceOk.label.text = "关闭";
            }
        }
        /// <summary>
        /// Plays the effect in place of the icon for 3 seconds, then shows sprite "icon_" plus the
        /// roll value and writes the running total passed in.
        /// </summary>
        IEnumerator UpdateRoll(byte roll, int pos, int RollNum)
        {
            diceEffectList[pos].SetActive(true);
            diceList[pos].SetActive(false);
            yield return new WaitForSeconds(3f);
            diceList[pos].spriteName = "icon_" + roll;
            diceEffectList[pos].SetActive(false);
            diceList[pos].SetActive(true);
            lab_diceNum.text = string.Format("点数{0}", RollNum);
        }
        /// <summary>
        /// Fills up to three rows from CampfireMode.list, using a placeholder name and 0 points
        /// when fewer entries exist. Each row's rewards come from mcId. The player's own rank and
        /// score are found by matching MeVo's id, with "--" shown when the player is absent.
        /// </summary>
        void UpdateRanking()
        {
            rankingView.SetActive(true);
            for (int i = 0; i < RankingList.Count; i++)
            {
                if (i < Singleton<CampfireMode>.Instance.list.Count)
                {
                    RankingList[i].lab_name.text = Singleton<CampfireMode>.Instance.list[i].name;
                    RankingList[i].lab_num.text = Singleton<CampfireMode>.Instance.list[i].num + "点";
                }
                else {
                    RankingList[i].lab_name.text = "虚位以待";
                    RankingList[i].lab_num.text = "0点";
                }
                SysMiscClient itemdata = BaseDataMgr.instance.GetDataById<SysMiscClient>(mcId[i]);
                List<GameObject> goodslist = VoUtils.GetGameObjList(RankingList[i].gri_item, itemdata.num.Length);

                for (int j = 0; j < goodslist.Count; j++)
                {
                    ItemContainer goodscontainer = goodslist[j].AddMissingComponent<ItemContainer>().initContainer();
                    goodscontainer.setGoods(itemdata.num[j][0], 0, true);
                    goodscontainer.setItemCount(itemdata.num[j][1], true, false, false, 1);
                    goodscontainer.updateGoodsSprite();
                }
                RankingList[i].gri_item.Reposition();
            }
            PCustomDataType.PRollRank res = Singleton<CampfireMode>.Instance.list.Find(o => o.id == MeVo.instance.Id);
            lab_RankingPos.text = res != null ? res.rank.ToString() : "--";
            lab_RankingNum.text = res != null ? res.num + "点" : "--";
            entertainRewardGrid.Reposition();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler.
            Singleton<CampfireMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CampfireMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }
        /// <summary>
        /// Routes CampfireMode notification codes to the matching refresh. Codes not listed here,
        /// and code 2, do nothing.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code)
        {
            switch (code)
            {
                case 1://更新活动基础信息
                    exitTime = (int)Singleton<CampfireMode>.Instance.taskInfo.expire - ServerTime.Instance.Timestamp;
                    UpdateCampFireState(exitTime > 0);
                    UpdateInfoViewState(exitTime > 0 || Singleton<CampfireMode>.Instance.DiceState != 0);
                    lab_dinnerTime.text = TimeUtil.GetTimeHhmmss(exitTime);
                    UpdateSlider();
                    break;
                case 2://更新提示
                    break;
                case 3://更新加成效果

                    UpdateAddInfo();
                    break;
                case 4://更新知识问答场次数据

                    UpdateQuizInfo();
                    UpdateQuestionsView();
                    break;
                case 5://更新知识问答场次选择数据

                    // Expects answer to be 1 to 4, because answer 0 would give an index of -1 and
                    // throw.
                    questionItem question = QuestionList[Singleton<CampfireMode>.Instance.answer - 1];
                    question.select.SetActive(true);
                    break;
                case 6://更新报名人数信息

                    UpdateJoinInfo();
                    break;
                case 7://知识问答结束、骰子开始通知
                    questionsView.SetActive(false);
                    // The quiz panel always closes, but the dice popup opens only when canRoll is
                    // 1.
                    if (Singleton<CampfireMode>.Instance.canRoll == 1)
                    {
                        UpdateDiceView();
                        diceView.SetActive(true);
                    }
                    break;
                case 8://更新骰子信息

                    UpdateDiceView();
                    UpdateDiceInfo();
                    break;
                case 9://更新排名数据

                    UpdateRanking();
                    break;
                case 10://种族战结束
                    // Turning -1 into 0 lets the next once-per-second tick in Update run the end
                    // handling.
                    if (exitTime == -1)
                    {
                        exitTime = 0;
                    }
                    UpdateInfoViewState(exitTime > 0 || Singleton<CampfireMode>.Instance.DiceState != 0);
                    break;
            }
        }
        /// <summary>
        /// Two cadences: the block below runs at most once per second of Time.time, and the hint
        /// and slider code after it runs every frame.
        /// </summary>
        public override void Update()
        {
            if (Time.time - time >= 1)
            {
                time = Time.time;
                // Ending the activity returns to MainLeftView only when no dice phase is active.
                // Setting -1 makes this happen once.
                if (exitTime == 0)
                {//活动结束、隐藏该界面
                    if (Singleton<CampfireMode>.Instance.DiceState == 0)
                    {
                        Singleton<MainLeftView>.Instance.OpenView();
                    }
                    nextTime = -2;
                    exitTime = -1;
                }
                else if (exitTime > 0)
                {
                    lab_dinnerTime.text = TimeUtil.GetTimeHhmmss(exitTime) + "";
                    exitTime--;
                }
                // Seconds left on the current question, measured against server time.
                int t = data.time - ServerTime.Instance.Timestamp;
                if (t >= 0)
                {
                    lab_time.text = string.Format("({0}s)", t);
                    lab_questionTime.text = string.Format("({0}s)", t);
                    // The reveal normally happens at 0 and sets showQuizTime to 5. If a tick
                    // skipped 0, the reveal happens at -1 with 4 instead. The check against 5
                    // stops a second reveal when 0 was already handled. Example: t=0 reveals with
                    // 5; then t=-1 shows 5, later ticks show 4 down to 1, then "ended" if the quiz
                    // is over, and the value becomes -1.
                    if (t == 0)//答题到时间
                    {
                        UpdateQuestionsAnswer();//展示答案
                        showQuizTime = 5;
                    }
                }
                else
                {
                    if (t == -1)
                    {
                        if (showQuizTime != 5)
                        {
                            UpdateQuestionsAnswer();//展示答案
                            showQuizTime = 4;
                        }
                    }
                    if (showQuizTime > 0)
                    {
                        lab_time.text = string.Format("({0}s)", showQuizTime);
                        lab_questionTime.text = string.Format("({0}s)", showQuizTime);
                        showQuizTime--;//展示答案
                    }
                    else if (showQuizTime == 0)
                    {
                        if (Singleton<CampfireMode>.Instance.IsQuizOver)
                        {
                            lab_time.text = "已结束";
                            lab_questionTime.text = "已结束";
                        }
                        showQuizTime = -1;
                    }
                }
                // The dice countdown runs only while canRoll is 1. At 5 seconds left with no
                // rolls, it requests a roll automatically, and at 0 it closes the popup.
                if (Singleton<CampfireMode>.Instance.canRoll == 1)
                {
                    int diceTime = (int)(Singleton<CampfireMode>.Instance.EndTime - ServerTime.Instance.Timestamp);
                    if (diceTime >= 0)
                    {
                        lab_diceTime.text = string.Format("({0}s)", diceTime);
                        if (diceTime == 0)
                        {
                            diceView.SetActive(false);
                        }
                        else if (diceTime == 5 && Singleton<CampfireMode>.Instance.rollNum.Count <= 0)
                        {
                            Singleton<CampfireControl>.Instance.requset8();
                        }
                    }
                }
            }
            // Every 30 seconds shows the first column of a random row of SysMiscClient 1007. The
            // local data hides the quiz field only inside this block.
            if (Time.time - descTime >= 30f)
            {
                descTime = Time.time;
                string[][] data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1007).character;
                lab_desc.text = data[Random.Range(0, data.Length)][0];
            }

            // Moves the slider at twice real time. Starting from 5.5, it empties in about 2.75
            // seconds, with the value computed over 5.5 here.
            if (nextTime == 0)
            {
                nextTime = -1;
            }
            else if (nextTime > 0)
            {
                nextTime -= Time.deltaTime * 2;
                sli_time.value = (5.5f - nextTime) / 5.5f;
            }
        }

    }
}
