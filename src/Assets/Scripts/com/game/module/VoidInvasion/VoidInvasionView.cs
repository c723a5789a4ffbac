/*
 * Shows the challenge panel for the current invasion entry: required power, the team's power, the
 * entry's rewards and the remaining count, which arrives later after SendInitRequest. The
 * challenge button checks power and count. A solo player then enters the copy directly. In a team,
 * the leader enters too, but if the team's target map differs it first changes that map and enters
 * only when TeamMode reports code 4. VoidInvasionMode.curMonsterInvasion must be set before the
 * view opens.
 */
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.Team;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game;
using com.game.module.map;
using com.game.Public.Rules;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.VoidInvasion
{
    public class VoidInvasionView : BaseView<VoidInvasionView>
    {
        private UILabel lab_countLeft;
        private UILabel lab_recFightPoint;
        private UILabel lab_teamFightPoint;
        private Button btn_teamUp;
        private Button btn_challange;


        /// <summary>
        /// Three reward slots, taken from the children reward/0 to reward/2 in Init.
        /// </summary>
        private ItemContainer[] rewardsContainer = new ItemContainer[3];
        private uint selectedNpcId;

        /// <summary>
        /// Set while a team target-map change requested by OnChallange is pending; the next
        /// TeamMode code 4 clears it and enters the copy.
        /// </summary>
        private bool isChangingTeamTargetMap;



        public VoidInvasionView() { }

        public override string url { get { return "UI/VoidInvasion/VoidInvasionView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        protected override void HandleAfterOpenView()
        {
            // The count label is filled later, when the server reply reaches VoidInvasionMode and
            // raises UPDATE_COUNTLEFT.
            Singleton<VoidInvasionControl>.Instance.SendInitRequest();

            uint requiredFight = Singleton<VoidInvasionMode>.Instance.curMonsterInvasion.power;
            lab_recFightPoint.text = requiredFight.ToString();
            int fightPoint = GetTotalFightPoint();
            // Equal power counts as meeting the requirement, matching OnChallange, which rejects
            // only lower power; e.g. 4800 against 4800 gets the second colour tag.
            if (requiredFight > fightPoint)
            {
                lab_teamFightPoint.text = string.Format("[DB0606]{0}[-]", fightPoint.ToString());
            }
            else
            {
                lab_teamFightPoint.text = string.Format("[00cc2d]{0}[-]", fightPoint.ToString());
            }
            UpdateRewards();
        }

        /// <summary>
        /// Uses the player's own power when not in a team, otherwise the team total.
        /// </summary>
        private int GetTotalFightPoint()
        {
            if (Singleton<TeamMode>.Instance.IsTeamNull())
                return (int)MeVo.instance.FightPoint;

            return Singleton<TeamMode>.Instance.GetTeamFightPoint();
        }

        protected override void Init()
        {
            lab_countLeft = FindInChild<UILabel>("countLeft");
            lab_recFightPoint = FindInChild<UILabel>("recFightPoint");
            lab_teamFightPoint = FindInChild<UILabel>("teamFightPoint");

            for (int i = 0; i < 3; i++)
            {
                rewardsContainer[i] = NGUITools.AddMissingComponent<ItemContainer>(FindChild("reward/" + i)).initContainer();
            }

            btn_teamUp = FindInChild<Button>("btn_teamUp");
            btn_teamUp.onClick = OnTeamUp;
            btn_challange = FindInChild<Button>("btn_challange");
            btn_challange.onClick = OnChallange;

            FindInChild<Button>("mask").onClick = (go)=>CloseView();

            FindInChild<Button>("btn_help").onClick = (go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
        }

        private void OnTeamUp(GameObject go)
        {
            Singleton<TeamSelectView>.Instance.OpenView(true);
        }

        private void OnChallange(GameObject go)
        {
            // Checks run in this order, and each failure stops with a message: power, remaining
            // count, then for a team the leader, the shared map and the team's target map.
            if (GetTotalFightPoint() < Singleton<VoidInvasionMode>.Instance.GetTargetMapRecFightPoint())
            {
                MessageManager.Show("队伍战力未达要求，无法挑战");
                return;
            }

            if (Singleton<VoidInvasionMode>.Instance.countLeft <= 0)
            {
                MessageManager.Show("剩余次数不足");
                return;
            }

            if (!Singleton<TeamMode>.Instance.IsTeamNull())
            {
                if (!Singleton<TeamMode>.Instance.IsLeader())
                {
                    MessageManager.Show("不是队长，无法挑战");
                }
                else
                {
                    if (!Singleton<TeamMode>.Instance.IsTeamMemberInTheSameMap())
                    {
                        MessageManager.Show("队员不在同一地图上");
                    }
                    else
                    {
                        // When the team's target map differs, the copy is entered from
                        // dataUpdateWithParam after the change is reported, and the view stays
                        // open; otherwise it enters now and closes.
                        if (Singleton<VoidInvasionMode>.Instance.curMonsterInvasion.copy != Singleton<TeamMode>.Instance.MyTeamInfo.mapId)
                        {
                            isChangingTeamTargetMap = true;
                            Singleton<TeamControl>.Instance.ChangeMap(Singleton<VoidInvasionMode>.Instance.curMonsterInvasion.copy, Singleton<TeamMode>.Instance.MyTeamInfo.minLvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
                        }
                        else
                        {
                            Singleton<TeamControl>.Instance.IntoMap(Singleton<VoidInvasionMode>.Instance.curMonsterInvasion.copy, selectedNpcId);
                            CloseView();
                        }
                    }
                }
            }
            else
                Singleton<MapMode>.Instance.changeScene(Singleton<VoidInvasionMode>.Instance.curMonsterInvasion.copy, true, 0, 0, selectedNpcId);
        }

        /// <summary>
        /// Shows up to three of the entry's reward ids with a count of 1 each; slots past the list
        /// are hidden, and ids past the third are not shown.
        /// </summary>
        private void UpdateRewards()
        {
            uint[] rewards = Singleton<VoidInvasionMode>.Instance.GetRewards();

            for (int i = 0; i < 3; i++)
            {
                if (i < rewards.Length)
                {
                    rewardsContainer[i].SetActive(true);
                    rewardsContainer[i].SetItem(rewards[i], 1, true);
                }
                else
                {
                    rewardsContainer[i].SetActive(false);
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<VoidInvasionMode>.Instance.dataUpdated += dataUpdated;
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += dataUpdateWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<VoidInvasionMode>.Instance.dataUpdated -= dataUpdated;
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= dataUpdateWithParam;
        }

        /// <summary>
        /// UPDATE_COUNTLEFT refreshes the count label; code 4 refreshes the team power label
        /// without the colour tag used on open.
        /// </summary>
        private void dataUpdated(object sender, int code)
        {
            switch (code)
            {
                case VoidInvasionMode.UPDATE_COUNTLEFT:
                    lab_countLeft.text = Singleton<VoidInvasionMode>.Instance.countLeft.ToString();
                    break;
                case 4:
                    lab_teamFightPoint.text = GetTotalFightPoint().ToString();
                    break;
            }
        }

        private void dataUpdateWithParam(object sender, int code, object prama)
        {
            switch (code)
            {
                case 4:
                    // The flag is cleared before IntoMap, so a later code 4 only refreshes the
                    // power label.
                    if (isChangingTeamTargetMap)
                    {
                        isChangingTeamTargetMap = false;
                        Singleton<TeamControl>.Instance.IntoMap(Singleton<VoidInvasionMode>.Instance.curMonsterInvasion.copy, selectedNpcId);
                    }
                    else
                    {
                        lab_teamFightPoint.text = GetTotalFightPoint().ToString();
                    }
                    break;
            }
        }
    }
}
