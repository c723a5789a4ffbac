using System.Collections.Generic;
using com.game.consts;
using com.game.module.test;

namespace com.game.vo
{
    /// <summary>
    /// 主角数据: the local player. Besides what every player has it keeps the account, the
    /// currencies, experience and vigour, the team-follow state and the equipment sets.
    /// </summary>
    public class MeVo : PlayerVo
    {
        public static MeVo instance = new MeVo();

        /// <summary>
        /// DataUpdated codes. The name change is raised with code 12.
        /// </summary>
        public static readonly int DataHpMpUpdate = DATA_HP_UPDATE;
        public static readonly int DataMyPetHpUpdate = 2;

        /// <summary>
        /// Raised on every DataUpdate, with this MeVo as sender and the update code.
        /// </summary>
        public event DataUpateHandler DataUpdated;

        public string accountName;
        public uint regTime;
        public uint qqZoneId;

        public ulong exp;
        public ulong expFull;
        public uint vigour;
        public uint vigourFull;

        public uint diamond;
        public uint bindingDiamond;
        public uint gold;
        /// <summary>
        /// Gold kept aside (spent when gold alone is not enough).
        /// </summary>
        public uint valuableGold;
        public uint magicCrystal;
        public uint arenaCoin;
        public uint medal;
        public uint justice;
        public uint livenessCoin;
        public uint ctdCoin;
        public uint expedition;
        public uint consumeDiam;
        public byte nobility;

        /// <summary>
        /// Wave of monsters the current map is at (0 when none).
        /// </summary>
        public byte monWave;

        /// <summary>
        /// True while following the team leader.
        /// </summary>
        public bool TeamFollowState;
        /// <summary>
        /// The partner being followed, or null.
        /// </summary>
        public PlayerVo FollowLove;

        public List<byte> EquipSetList = new List<byte>();
        public byte EquipSet;

        public bool isShowSq;
        public bool MyHeadIconPass;
        public byte icon_state;
        public bool showWelcome;

        public bool IsSingleDog
        {
            get { return loveId == 0; }
        }

        public bool IsMarry
        {
            get { return loveState == LoveState.Marry; }
        }

        /// <summary>
        /// Every DataUpdate of the role is passed on to DataUpdated.
        /// </summary>
        public MeVo()
        {
            DataUpdatedHandler += RaiseDataUpdated;
        }

        private void RaiseDataUpdated(int code)
        {
            DataUpateHandler handler = DataUpdated;
            if (handler != null)
            {
                handler(this, code);
            }
        }

        /// <summary>
        /// Amount held of a currency. Diam_Bind_First counts bound diamonds and then diamonds,
        /// which are spent in that order.
        /// </summary>
        public uint GetMoneyByType(StoreShopConst.MoneyType type)
        {
            switch (type)
            {
                case StoreShopConst.MoneyType.Diamond: return diamond;
                case StoreShopConst.MoneyType.Gold: return gold;
                case StoreShopConst.MoneyType.ARENA: return arenaCoin;
                case StoreShopConst.MoneyType.EXPEDITION: return expedition;
                case StoreShopConst.MoneyType.SPIRIT: return justice;
                case StoreShopConst.MoneyType.Liveness: return livenessCoin;
                case StoreShopConst.MoneyType.CTD: return ctdCoin;
                case StoreShopConst.MoneyType.Diam_Bind: return bindingDiamond;
                case StoreShopConst.MoneyType.Diam_Bind_First: return bindingDiamond + diamond;
            }
            return 0;
        }

        /// <summary>
        /// True while the player follows the team leader, so moving alone is refused.
        /// </summary>
        public bool CheckTeamFollowState(bool showTips = false)
        {
            return TeamFollowState;
        }

        /// <summary>
        /// Leaves the team follow (a skill used by hand ends it), which the team control ends on
        /// the server.
        /// </summary>
        public void StopTeamFollowState()
        {
            if (!TeamFollowState) return;
            TeamFollowState = false;
            Singleton<com.game.module.Team.TeamControl>.Instance.ExitFollow();
        }

        /// <summary>
        /// Replaces the pets fighting on the map; null empties the list.
        /// </summary>
        public void SetPetList(List<PetVo> list)
        {
            SoloMapPetList.Clear();
            if (list != null)
            {
                SoloMapPetList.AddRange(list);
            }
        }

        /// <summary>
        /// True when a legend-quality (5 and above) pet is among the fighting pets.
        /// </summary>
        public bool HasLegendPet()
        {
            return SoloMapPetList.Exists(p => p.SysPet != null && p.SysPet.quality >= 5);
        }
    }
}
