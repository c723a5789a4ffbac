using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本结算控制. The copy reward (8_5) goes to AwardMode and the hero plays its victory action;
    /// the award screen opens once both the reward has arrived and that win action has played
    /// (its end calls winActionPlayOver). While a result is pending the
    /// copy can no longer be left (CanInterrupt). AwardEnd closes the screen and leaves the copy.
    /// </summary>
    public class AwardControl : BaseControl<AwardControl>
    {
        private bool awardArrived;
        private bool winPlayed;

        /// <summary>
        /// false from the copy reward until AwardEnd.
        /// </summary>
        public bool CanInterrupt = true;

        protected override void NetListener()
        {
            AppNet.main.addCMD(2053, Fun_8_5);  //8-5 副本奖励
        }

        private void Fun_8_5(INetData data)
        {
            DungeonRewardMsg_8_5 msg = new DungeonRewardMsg_8_5();
            msg.read(data.GetMemoryStream());
            Singleton<AwardMode>.Instance.UpdateAwardData(msg);
            AwardVo award = Singleton<AwardMode>.Instance.award;
            Singleton<CopyPointMode>.Instance.UpdateStar(award.copyId, award.grade);
            CanInterrupt = false;
            awardArrived = true;
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.PlayAction("victory", true);
            }
            TryShowAward();
        }

        /// <summary>
        /// 胜利动作播放完
        /// </summary>
        public void winActionPlayOver()
        {
            winPlayed = true;
            TryShowAward();
        }

        private void TryShowAward()
        {
            if (awardArrived && winPlayed)
            {
                awardArrived = false;
                winPlayed = false;
                Singleton<CopyAwardView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// 结算结束: the reward was claimed, the screen closes and the player leaves the copy.
        /// </summary>
        public void AwardEnd()
        {
            awardArrived = false;
            winPlayed = false;
            CanInterrupt = true;
            Singleton<CopyAwardView>.Instance.CloseView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
    }
}
