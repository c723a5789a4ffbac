using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The arena's main page (a page of ArenaView), and the place that says how a tier (段位) is written: its name from
    /// the tier's SysArenaRank row and the label colours it is shown with.
    /// </summary>
    public class ArenaMainView : BaseView<ArenaMainView>
    {
        /// <summary>
        /// A tier; its number is the id of its SysArenaRank row (1 is the lowest).
        /// </summary>
        public enum Dan
        {
        }

        /// <summary>
        /// How a tier's name is shown: with IsChange the label runs a gradient from colorTog (top)
        /// to colorButtom (bottom), otherwise it is colorTog; colorEffect is its outline.
        /// </summary>
        public class DanVo
        {
            public string name = string.Empty;
            public bool IsChange;
            public Color colorTog = Color.white;
            public Color colorButtom = Color.white;
            public Color colorEffect = Color.black;
        }

        private UILabel rank;
        private UILabel dan;
        private UILabel score;
        private UILabel times;

        /// <summary>
        /// A page of ArenaView (which assigns its object): my rank, tier, score and the challenges
        /// left, with the buttons that open the ranking and the rewards.
        /// </summary>
        protected override void Init()
        {
            rank = FindInChild<UILabel>("rank");
            dan = FindInChild<UILabel>("dan");
            score = FindInChild<UILabel>("score");
            times = FindInChild<UILabel>("times");
            FindInChild<Button>("btn_rank").onClick = (go) => Singleton<ArenaDanRankView>.Instance.OpenView(0);
            FindInChild<Button>("btn_reward").onClick = (go) => Singleton<ArenaRewardView>.Instance.OpenView(0);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowInfo();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated += OnArenaUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ArenaMode>.Instance.dataUpdated -= OnArenaUpdated;
        }

        private void OnArenaUpdated(object sender, int code)
        {
            if (code == Singleton<ArenaMode>.Instance.UPDATE_ArenaInfo)
            {
                ShowInfo();
            }
        }

        /// <summary>
        /// A rank or score of 0 (not ranked yet) shows as "--".
        /// </summary>
        private void ShowInfo()
        {
            ArenaVo vo = Singleton<ArenaMode>.Instance.myArenaVo;
            rank.text = vo.rank == 0 ? "--" : vo.rank.ToString();
            dan.text = GetDanInfo((Dan)vo.dan).name;
            score.text = vo.score == 0 ? "--" : vo.score.ToString();
            times.text = vo.challengeRemainTimes.ToString();
        }

        /// <summary>
        /// The tier's name is that of its SysArenaRank row (empty for a tier the table lacks).
        /// </summary>
        public DanVo GetDanInfo(Dan dan)
        {
            DanVo vo = new DanVo();
            SysArenaRank rank = BaseDataMgr.instance.GetDataById<SysArenaRank>((uint)dan);
            if (rank != null)
            {
                vo.name = rank.name;
            }
            return vo;
        }
    }
}
