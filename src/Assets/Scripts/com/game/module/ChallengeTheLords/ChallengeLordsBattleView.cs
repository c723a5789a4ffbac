/*
 * Drives the in-battle side panel for the challenge boss: a running score built from reported
 * damage, the reward tier that score falls in, and the inspire button's bonus and cost. TryOpen
 * takes over the battle UI only on a challenge-boss map. HandleAfterOpenView then draws the zero
 * tier, reads the inspire state and asks ChallengeTheLordsControl for rank info. UpdateScore(long)
 * adds damage and redraws the reward list only when the tier changes. The model's dataUpdated
 * event refreshes the inspire display while the handler is registered, and closing the view also
 * closes DamageinfoView and InspireView.
 */
using UnityEngine;
using com.game.data;
using System.Collections.Generic;
using com.game.manager;
using com.game;
using com.game.module.test;
using com.game.module.battle;
using com.game.module.main;
using Proto;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    class ChallengeLordsBattleView : BaseView<ChallengeLordsBattleView>, BattleViewNode, IView
    {
        private GameObject container;
        private GameObject mainContainer;
        private Button btnLeft;

        //伤害
        private UILabel m_score;
        /// <summary>
        /// Running score kept as a float so the fractional damage/100 amounts add up across calls;
        /// the label shows it truncated.
        /// </summary>
        private float m_curScore;

        //鼓舞
        private UILabel m_inpireCount;
        private Button m_inpireBtn;
        private UILabel m_damageAdd;
        private UILabel m_inspireCost;

        /// <summary>
        /// Latest inspire count pushed through InspireCurNum; it is stored even while the view is
        /// closed.
        /// </summary>
        private uint curCount;

        private UILabel lab_awardK;
        private UIScrollView sv_;
        private UIGrid grid_;
        private GameObject temp_goods;

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Whether the collapsible container is expanded; FunctionMenuSwitch flips this field by
        /// reference.
        /// </summary>
        private bool isOpen = true;

        public uint InspireCurNum
        {
            set
            {
                curCount = value;
                // Before the view has opened only the count is stored and the labels are left
                // alone.
                if (!IsOpened) return;
                // Each inspire adds 10%, so a count of 3 shows "30%".
                m_damageAdd.text = ((int)(curCount * 10)).ToString() + "%";
                // The disable overlay appears only at exactly five inspires.
                NGUITools.FindChild(m_inpireBtn.gameObject, "disable").SetActive(curCount == 5);
                // The cost shows 50 for the first inspire and 100 once at least one has been done.
                m_inspireCost.text = (curCount >= 1 ? 100 : 50).ToString();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // ShowAward(0, 0) always forces a rebuild, so the list starts with the tier that
            // covers a score of zero.
            ShowAward(0, 0);
            ShowInspireInfo();
            Singleton<ChallengeTheLordsControl>.Instance.GetRankInfo(2);
        }
        protected override void HandleBeforeCloseView()
        {
            // The inspire and damage popups are closed first so they do not outlive this panel.
            Singleton<DamageinfoView>.Instance.CloseView();
            Singleton<InspireView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        protected override void Init()
        {
            base.Init();

            mainContainer = FindChild("container");
            btnLeft = FindInChild<Button>("container/btnLeft");
            container = FindChild("container/container");
            // isOpen is passed by reference so the field itself flips on each click.
            btnLeft.onClick = o => FunctionMenuSwitch(container, ref isOpen, btnLeft);
            m_score = FindInChild<UILabel>("container/container/score");
            m_inpireBtn = FindInChild<Button>("container/container/inspire_btn");
            m_damageAdd = FindInChild<UILabel>("container/container/inspire_btn/inspire_count");
            m_inspireCost = FindInChild<UILabel>("container/container/inspire_btn/label (1)");
            m_inpireBtn.onClick = OnInspireBtnClick;

            lab_awardK = this.FindInChild<UILabel>("container/container/lab_awardK");
            sv_ = this.FindInChild<UIScrollView>("container/container/list/sv_");
            grid_ = NGUITools.FindInChild<UIGrid>(sv_.gameObject, "grid_");
            temp_goods = this.FindChild("container/container/temp_goods");
        }

        public override void FunctionMenuSwitch(GameObject container, ref bool isOpen, Button btnLeft)
        {
            // Each call flips the state and turns the arrow button half a turn, so two clicks
            // restore the original look.
            isOpen = !isOpen;
            Vector3 pos = container.transform.localPosition;
            btnLeft.transform.Rotate(new Vector3(0, 0, 180f));
            if (isOpen == true)
            {
                pos.x = 0f;
                // Targets are scaled by 1.5. Expanded moves the button to (87, 136.05) and
                // collapsed moves it to (-127.5, 136.05), while the container slides to x 0 or x
                // -450, each over 0.2 seconds.
                TweenPosition.Begin(btnLeft.gameObject, 0.2f, new Vector3(58f, 90.7f, 0f) * 1.5f);
            }
            else
            {
                pos.x = -450;
                TweenPosition.Begin(btnLeft.gameObject, 0.2f, new Vector3(-85f, 90.7f, 0f) * 1.5f);
            }
            TweenPosition.Begin(container, 0.2f, pos);
        }

        List<SysChallengeLordRewardFightVo> awardList;
        protected override void AfterInit()
        {
            base.AfterInit();
            awardList = BaseDataMgr.instance.GetDataListByType<SysChallengeLordRewardFightVo>();
            // Falls back to an empty list when the table returns null, so ShowAward can call Find
            // without a null check.
            if (awardList == null) awardList = new List<SysChallengeLordRewardFightVo>();
        }

        private void OnInspireBtnClick(GameObject go)
        {
            Singleton<InspireView>.Instance.OpenView();
        }


        private void ShowInspireInfo()
        {
            m_damageAdd.text = ((int)(Singleton<ChallengeTheLordsModel>.Instance.inspireNum * 10)).ToString() + "%";
            // Unlike the InspireCurNum setter, this reads both the count and its maximum from the
            // model.
            NGUITools.FindChild(m_inpireBtn.gameObject, "disable").SetActive(Singleton<ChallengeTheLordsModel>.Instance.inspireNum == Singleton<ChallengeTheLordsModel>.Instance.inspireMaxNum);
        }

        /// <summary>
        /// Rebuilds the reward list for the tier whose damage[0]..damage[1] range contains score,
        /// comparing it by reference with the tier for old. With tiers 0-50 and 51-100, going from
        /// 40 to 60 switches tiers and rebuilds, while going from 40 to 45 leaves the list as it
        /// is.
        /// </summary>
        private void ShowAward(long old, long score)
        {
            // Both values at zero is the reset case: it redraws even though old and new find the
            // same tier.
            bool flag = old == 0 && score == 0;
            SysChallengeLordRewardFightVo oldAward = awardList.Find(x => x.damage[0] <= old && x.damage[1] >= old);
            SysChallengeLordRewardFightVo _val = awardList.Find(x => x.damage[0] <= score && x.damage[1] >= score);
            if (!ReferenceEquals(oldAward, _val) || flag)
            {
                ExtendUtils._Reset_(sv_);
                int j = 0;
                // A score outside every tier gives no dictionary, and the hiding loop below then
                // hides every slot.
                var dictionary = _val != null ? BaseDataMgr.instance.GetDropItemDic(_val.reward) : null;

                if (dictionary != null)
                {
                    foreach (var items in dictionary)
                    {
                        Transform tf_item;
                        // Existing grid children are reused in order; a copy of temp_goods is
                        // added only when they run out.
                        if (j < grid_.transform.childCount)
                        {
                            tf_item = grid_.transform.GetChild(j);
                            ExtendUtils.SetActive_EX(tf_item.gameObject, true);
                        }
                        else
                        {
                            GameObject temp = GameObject.Instantiate(temp_goods);
                            tf_item = temp.transform;
                            UtilsHelper.AddChild(grid_.transform, tf_item, true);
                        }
                        j++;
                        ItemContainer _itemcontainer = NGUITools.AddMissingComponent<ItemContainer>(tf_item.gameObject);
                        _itemcontainer.initContainer();
                        _itemcontainer.setGoods(items.Key, 0, true);
                        _itemcontainer.SetBind(0);
                        _itemcontainer.updateGoodsSprite();
                        _itemcontainer.setTipsActive(true);
                        // The icon is drawn one depth above the effect background so it is not
                        // covered.
                        _itemcontainer.spriteIcon.depth = _itemcontainer.spriteEffectBackground.depth + 1;
                        // Counts of 1 or less leave the number label blank.
                        _itemcontainer.labelNumber.text = items.Value > 1 ? items.Value.ToString() : string.Empty;
                        _itemcontainer.transform.localScale = Vector3.one * 0.7f;
                    }
                }
                // Hides leftover slots, working from the last child back to index j.
                int len = grid_.transform.childCount;
                while (j < len)
                {
                    ExtendUtils.SetActive_EX(grid_.transform.GetChild(--len).gameObject, false);
                }
                grid_.Reposition();
            }
        }

        /// <summary>
        /// Called by ChallengeLordsBattleControl for each personal score message; none of the
        /// message fields are read here.
        /// </summary>
        public void UpdateScore(ChallengeLordPersonalScoreMsg_127_10 msg)
        {
            // Resets the counter label, the accumulated score and the reward tier shown to zero.
            this.m_score.text = (0).ToString();
            this.m_curScore = 0f;
            ShowAward(0, 0);
        }

        public void UpdateScore(long damage)
        {
            float maxHurt = Singleton<ChallengeTheLordsModel>.Instance.cacheData != null ? Singleton<ChallengeTheLordsModel>.Instance.cacheData.bossHp * 0.01f : 1;
            // Damage is scaled down by 100. A hit of 12345 adds 123.45, so a score of 0 becomes
            // 123.45, the label shows "123" and ShowAward compares the tiers for 0 and 123.
            float hurt = damage / 100f;
            var _lastScore = m_curScore;
            this.m_curScore += hurt;
            this.m_score.text = ((long)m_curScore).ToString();
            ShowAward((long)_lastScore, (long)m_curScore);
        }
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ChallengeTheLordsModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ChallengeTheLordsModel>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Only this update code refreshes the inspire display; other codes go no further than
            // the base handler.
            if (code == 255)
            {
                ShowInspireInfo();
            }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        public bool TryOpen(BattleView battle)
        {
            // On a challenge-boss map this view replaces the battle top view, shows the exit
            // button, closes the left menu and hides the GuWu button label and timer. On any other
            // map it returns false and changes nothing.
            if (MapParser.Instance.isChallengeBoss)
            {
                battle.CloseTopView(false);
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                OpenView();
                gameObject.SetActive(true);
                Singleton<MainLeftView>.Instance.CloseView();
                NGUITools.SetActive(Singleton<GuWuBattleView>.Instance.btn_guwu.label, false);
                NGUITools.SetActive(Singleton<GuWuBattleView>.Instance.lab_time, false);
                return true;
            }

            return false;
        }

        public void SetActive(bool active)
        {
            // Ignored until the view has opened. Showing slides mainContainer from x -375 to 0 and
            // hiding slides it back, both over 0.5 seconds with ease-in, keeping the current y and
            // z.
            if (!IsOpened) return;
            if (active)
            {
                var basePos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-375f, basePos.y, basePos.z), new Vector3(0f, basePos.y, basePos.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                var basePos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0f, basePos.y, basePos.z), new Vector3(-375f, basePos.y, basePos.z), 0.5f, true, UITweener.Method.EaseIn);

            }
        }
    }
}
