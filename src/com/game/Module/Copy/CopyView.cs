/*
 * Drives the dungeon screen: a top-layer city panel whose three child nodes are bound to the
 * singleton CopyPointView, FastFightView and StarRewardView. The Open* methods store the target
 * dungeon id and mode, then open the panel. Once it is open, the panel either hands the id to
 * CopyPointMode as the selected point or opens the point list. Closing resets those fields.
 * RewardConfigVo turns a reward total into a price using a SysPriceVo record.
 */
using System;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Copy;
using com.u3d.bases.display.controler;
using com.game.data;
using com.game.manager;
using com.game.sound;
using com.game;
using com.game.consts;
using Com.Game;
namespace Com.Game.Module.Copy
{
    public class RewardConfigVo
    {
        /// <summary>
        /// 奖励图标
        /// </summary>
        public uint priceID;
        /// <summary>
        /// 奖励名字
        /// </summary>
        public string rewardName = string.Empty;
        /// <summary>
        /// 奖励物品id
        /// </summary>
        public uint goodsID;

        public RewardConfigVo(string rewardName, uint priceID, uint goodsID)
        {
            this.rewardName = rewardName;
            this.priceID = priceID;
            this.goodsID = goodsID;
        }



        /// <summary>
        /// 获取比率的双倍
        /// </summary>
        /// <returns></returns>
        public uint GetDoublePrice(ulong rewardGetAll)
        {
            // The rate comes from diam[0] of the SysPriceVo looked up by priceID.
            SysPriceVo testVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(priceID);
            if (priceID == 4703)
            {
                // For price 4703 the total is divided by 10 and then multiplied by the rate. For
                // example, a total of 250 with a rate of 4 gives 25 * 4 = 100.
                return (uint)Math.Round(((float)rewardGetAll / 10 * testVo.diam[0]));
            }
            else
            {
                // For other prices the total is divided by the rate. Math.Round rounds halves to
                // even, so 250 / 4 = 62.5 becomes 62.
                return (uint)Math.Round(((float)rewardGetAll / testVo.diam[0]));
            }
        }

    }


    public class CopyView : BaseView<CopyView>
    {
        /// <summary>
        /// 是否直接打开详情界面
        /// </summary>
        private bool openDetailsView;
        /// <summary>
        /// 副本id
        /// </summary>
        private uint copyId;
        private CopyType copyType;

        public bool _isShowMoney = true;

        private bool _showArrow = true;


        public CopyView():base()
        {

        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Copy/CopyView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return _isShowMoney;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 280;
            }
        }

        /// <summary>
        /// Each sub-view singleton is given its child node and hidden, so none of them shows until
        /// it is opened on its own.
        /// </summary>
        protected override void Init()
        {
            Singleton<CopyPointView>.Instance.gameObject = FindChild("CopyPointView");
            Singleton<FastFightView>.Instance.gameObject = FindChild("FastFightView");
            Singleton<StarRewardView>.Instance.gameObject = FindChild("StarRewardView");

            Singleton<CopyPointView>.Instance.gameObject.SetActive(false);
            Singleton<FastFightView>.Instance.gameObject.SetActive(false);
            Singleton<StarRewardView>.Instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs after the base teardown and calls Clear on the three sub-view singletons, because
        /// the panel is destroyed whenever it closes.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            Singleton<FastFightView>.Instance.Clear();
            Singleton<CopyPointView>.Instance.Clear();
            Singleton<StarRewardView>.Instance.Clear();
        }

        public override void OpenView()
        {
            // While the panel is already open, an Open* call still overwrites copyId and the mode
            // flags, but base.OpenView is not called again.
            if (IsOpened)
                return;

            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // In detail mode the dungeon id is set as the selected point instead of the point list
            // being opened.
            if (openDetailsView)
                Singleton<CopyPointMode>.Instance.selectedCopyPoint = copyId;
            else
                Singleton<CopyPointView>.Instance.OpenView();
        }

        /// <summary>
        /// Resets the money display, the fast-fight lock and detail mode, so the next open defaults
        /// to the point list.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            _isShowMoney = true;

            Singleton<FastFightView>.Instance.CloseView();
            Singleton<CopyPointView>.Instance.CloseView();

            FastFightView.lockItemId = 0;
            openDetailsView = false;
        }

        public void OpenCopyPointView(uint _copyId, bool showArrow = true)
        {
            this.openDetailsView = false;
            this.copyId = _copyId;
            this._showArrow = showArrow;
            OpenView();
        }

        /// <summary>
        /// copyId is set to 0 so that an id stored by an earlier call does not carry over.
        /// </summary>
        public void OpenCopyPointView(CopyType _copyType = CopyType.Common)
        {
            this.openDetailsView = false;
            this.copyType = _copyType;
            this.copyId = 0;
            this._showArrow = true;
            OpenView();
        }

        /// <summary>
        /// _showArrow and copyType are left as an earlier call set them.
        /// </summary>
        public void OpenCopyDetailsView(uint _copyId)
        {
            this.openDetailsView = true;
            this.copyId = _copyId;
            OpenView();
        }
    }
}
