/*
 * Shows a one-time reward popup after a challenge-boss fight. The rewards and score come from a
 * ChallengeLordFightResultMsg_127_7 and are drawn into prebuilt item slots under "reward" and into
 * a score label. Init wires up the slots, the fixed score icon and the mask. RegisterUpdateHandler
 * then pushes whatever message is held in info through SetData, so info has to be filled before
 * that call for real data to appear. Clicking the mask closes the view.
 */
using System;
using Proto;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.ChallengeTheLords
{
    class ChallengeBossOnceRewardView : BaseView<ChallengeBossOnceRewardView>
    {
        GameObject m_itemParent;
        GameObject m_scoreIcon;
        UILabel m_label;
        public UIPanel m_panel;
        /// <summary>
        /// Starts as an empty message, so RegisterUpdateHandler can call SetData even when no fight
        /// result has been assigned.
        /// </summary>
        public ChallengeLordFightResultMsg_127_7 info = new ChallengeLordFightResultMsg_127_7();

        public override string url
        {
            get
            {
                return "UI/ChallengeTheLords/ChallengeNewItemsAlertView.assetbundle";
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

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            base.Init();
            m_itemParent = FindChild("reward");
            m_label = FindInChild<UILabel>("score/Label");
            var maskBtn = FindInChild<UIWidgetContainer>("mask");
            maskBtn.onClick = (o) =>
            {
                CloseView();
            };

            m_scoreIcon = FindChild("score");
            // The score icon is a single item slot with a fixed goods id and no count; it is set
            // once here and not touched by SetData.
            ItemContainer itemContatiner = NGUITools.AddMissingComponent<ItemContainer>(m_scoreIcon).initContainer();
            itemContatiner.setGoods(100010, 0, true);
            itemContatiner.updateGoodsSprite();
            m_panel = gameObject.GetComponent<UIPanel>();
        }

        public override void RegisterUpdateHandler()
        {
            SetData(info);
        }

        public void SetData(ChallengeLordFightResultMsg_127_7 info)
        {
            // Fills only as many rewards as there are child slots: with 3 slots and 5 rewards,
            // rewards 3 and 4 are not shown.
            for (int i = 0; i < info.reward.Count; i++)
            {
                if (m_itemParent.transform.childCount > i)
                {
                    ItemContainer itemContatiner = NGUITools.AddMissingComponent<ItemContainer>(m_itemParent.transform.GetChild(i).gameObject);
                    itemContatiner.initContainer();
                    itemContatiner.setGoods(info.reward[i].id, 0, true);
                    itemContatiner.setItemCount(info.reward[i].count);
                    itemContatiner.updateGoodsSprite();
                    itemContatiner.gameObject.SetActive(true);
                }
            }
            // Hides surplus slots from the end. With 4 slots and 1 reward the loop runs 3 times
            // and hides children 3, 2 and 1, leaving child 0 visible; SetActive does not change
            // childCount, so the bound stays fixed.
            if (m_itemParent.transform.childCount > info.reward.Count)
            {
                for (int i = 0; i < m_itemParent.transform.childCount - info.reward.Count; i++)
                {
                    m_itemParent.transform.GetChild(m_itemParent.transform.childCount - i - 1).gameObject.SetActive(false);
                }
            }

            // The score label shows the raw score from the message.
            m_label.text = info.score.ToString();
        }
    }
}
