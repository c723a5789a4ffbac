/*
 * Holds the player's VIP level and exp, the claimed-level lists and the buy badges already seen.
 * It derives each level's reward state from the mall goods on page 3, sale type 10. Changes to
 * these lists recompute IsShowHHHD, which together with the ChapterMode counts drives ShowTips.
 * Changes also raise DataUpdate with UPDATE_VIP_INFO or UPDATE_BUYVIPCLICKRECORD for listening
 * views.
 */
using System;
using System.Collections.Generic;
using com.game;
using Proto;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.module.map;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using com.game.module.Chat;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.VIP
{
    public class VIPModel : BaseMode<VIPModel>
    {
        public override bool ShowTips
        {
            get
            {
				return IsShowHHHD
					|| Singleton<ChapterMode>.Instance.canGetNum > 0
					|| Singleton<ChapterMode>.Instance.canGet;
            }
        }

        public bool IsOpenVipView = false;
        public uint vipLevel { get; set; }
        public const int VIP_LVEVLCAP = 12;

        public List<byte> awardState = new List<byte>();
        private List<byte> _canGet = new List<byte>();
        /// <summary>
        /// Returns levels 1 to vipLevel minus those in awardState: level 3 with awardState [2]
        /// gives [1, 3]. The same list object is cleared and refilled on each read, so a reference
        /// kept by a caller changes at the next read.
        /// </summary>
        public List<byte> canGet
        {
            get
            {
                _canGet.Clear();
                for (int i = 1; i <= vipLevel; i++)
                {
                    _canGet.Add((byte)i);
                }
                foreach (var item in awardState)
                {
                    _canGet.Remove(item);
                }
                return _canGet;
            }
        }
		public List<byte> rewardState = new List<byte>();
		private List<byte> _canGetReward = new List<byte>();
        //可领取的列表
		public List<byte> canGetVipReward
		{
			// Same derivation as canGet, but against rewardState.
			get
			{
				_canGetReward.Clear();
				for (int i = 1; i <= vipLevel; i++)
				{
					_canGetReward.Add((byte)i);
				}
				foreach (var item in rewardState)
				{
					_canGetReward.Remove(item);
				}
				return _canGetReward;
			}
		}

        public uint exp { get; set; }

        public const int UPDATE_VIP_INFO = 1;
        public const int UPDATE_BUYVIPCLICKRECORD = 999;

        public bool IsShowHHHD = false;
        /// <summary>
        /// Levels whose buy badge the player has already seen; emptied by Clear.
        /// </summary>
        private List<int> buyVipHHHDClickStateList = new List<int>();

        public void AddBuyVipHHHDClickRecord(int vip)
        {
            // A level is recorded once, and only while it is buyable. Otherwise nothing changes
            // and no update is raised.
            if (!buyVipHHHDClickStateList.Contains(vip))
            {
                var state = Singleton<VIPModel>.Instance.GetVipRewardState(vip);
                if (state == VIPRewardState.canBuy)
                {
                    buyVipHHHDClickStateList.Add(vip);

                    //当有HHHD时，点击vip界面并且VIP种类不同时，在ChapterView中不显示HHHD
                    SetShowHHHDState();

                    // VIPInfoView tells this update apart by its recordingClick flag, not by the
                    // code.
                    DataUpdate(UPDATE_BUYVIPCLICKRECORD);
                }
            }
        }

        public bool IsRecordBuyVipClick(int vip)
        {
            return buyVipHHHDClickStateList.Contains(vip);
        }

        /// <summary>
        /// Only the first level in config order that is claimable or buyable decides the flag.
        /// Claimable sets it true; buyable sets it true unless ChapterMode.isOpenView. Seen clicks
        /// play no part here.
        /// </summary>
        public void SetShowHHHDState()
        {
            var vipsConfig = BaseDataMgr.instance.GetDataListByType<SysVipInfoVo>();
            if (vipsConfig == null || vipsConfig.Count == 0)
            {
                IsShowHHHD = false;
                return;
            }
            for (int i = 0; i < vipsConfig.Count; i++)
            {
                switch (Singleton<VIPModel>.Instance.GetVipRewardState(vipsConfig[i].id))
                {
                    case VIPRewardState.canGet:
                        IsShowHHHD = true;
                        return;

                    case VIPRewardState.canBuy:

                        IsShowHHHD = !ChapterMode.isOpenView;
                        return;

                }
            }
            IsShowHHHD = false;
        }

        private void ResetBuyVipClickRecord()
        {
            buyVipHHHDClickStateList.Clear();

            DataUpdate(UPDATE_BUYVIPCLICKRECORD);
        }

        public override void Clear()
        {
            base.Clear();
            ResetBuyVipClickRecord();
        }

        public void UpdateVipAwardl(List<byte> list)
        {
            // Keeps the passed list itself, so later changes to that list show here.
            awardState = list;
            SetShowHHHDState();
        }

        public void UpdateVipReward(List<byte> list)
        {
            // Like UpdateVipAwardl, this keeps the given list. The info reply passes its lvl list
            // here.
            rewardState = list;
            SetShowHHHDState();
        }

        public void AddVipReward(byte vip)
        {
            // Duplicates are ignored, so the badge flag is only recomputed for a new level.
            if(!rewardState.Contains(vip))
            {
                rewardState.Add(vip);
                SetShowHHHDState();
            }
        }

        public void UpdateVipInfo()
        {
            // The player's map object may be absent, in which case only the model is refreshed.
            if (AppMap.Instance.me != null)
            {
                AppMap.Instance.me.SetVip(MeVo.instance.vip);
            }
            SetShowHHHDState();
            DataUpdate(UPDATE_VIP_INFO);
        }

        /// <summary>
        /// Levels above vipLevel are cannotGet. Otherwise, a mall package on page 3, sale type 10
        /// with vipLimit equal to the level and either count above 0 or sum 0 makes the level
        /// canBuy. If no package qualifies, the level is cannotBuy. At VIP 5, level 7 is cannotGet
        /// whatever the mall holds.
        /// </summary>
        public VIPRewardState GetVipRewardState(int vip)
        {
            if (vip > vipLevel)
            {
                return VIPRewardState.cannotGet;
            }
            var list = Singleton<MallMode>.Instance.GetMallGoodsByPageAndSaleType(3, 10);
            foreach (var item in list)
            {
                if (vip == item.vipLimit)
                {
                    if (item.count > 0 || item.sum == 0)
                        return VIPRewardState.canBuy;
                }
            }
            return VIPRewardState.cannotBuy;
        }
    }
}
