/*
 * Shows a reward popup for a given level. OpenView parses the level from its parameter, and
 * OpenReward finds the SysSpecialGift row whose lvl matches; the view opens only if such a row
 * exists. After opening, the grid gets one GoodsItemRender per award entry and the label shows the
 * row's content. The button passes the awards to CommonNewItemsAlertView and closes the popup.
 */
using Assets.Scripts.com.game.utils;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.effect;
using com.game.utils;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.module.test;

namespace Com.Game.Module.Role
{
	public class RoleLevelGiftView : BaseView<RoleLevelGiftView>
	{
        private SysSpecialGift vo;
        private UIGrid grid;
        private UILabel content;
        private Button btn;

        public override string url
        {
            get { return "UI/Role/RoleLevelGiftView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        public override int panelID
        {
            get
            {
                return 557;
            }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        protected override void Init()
        {
            grid = FindInChild<UIGrid>("scrollView/grid");
            content = FindInChild<UILabel>("content");
            btn = FindInChild<Button>("btn");
            btn.onClick = (GameObject o) =>
            {
                GetReward();
            };
        }

        private void GetReward()
        {
            // The goods are added before addComplete is called, and then the popup closes.
            Singleton<CommonNewItemsAlertView>.Instance.addAllGoods(vo.award);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            CloseView();
        }

        protected override void HandleAfterOpenView()
		{
            UpdateView();
		}

        private void UpdateView()
        {
            // Each award element is a uint array, which InitCallBack passes unchanged to its
            // render.
            GameUtils.CreateItemrenders<GoodsItemRender, uint[]>(grid, GameUtils.ToList(vo.award), InitCallBack, null, int.MaxValue , 0);
            content.text = vo.content;
        }
        private void InitCallBack(GoodsItemRender item, uint[] data, int index)
        {
            item.UpdateData(data);
        }

        public void OpenReward(int level)
        {
            List<SysSpecialGift> list = BaseDataMgr.instance.GetDataListByType<SysSpecialGift>();
            // vo is replaced on every call; when no row matches it becomes null and the view is
            // not opened.
            vo = list.Find(o => o.lvl == level);
            if (vo != null)
            {
                OpenView();
            }
        }

        public override void OpenView(object param)
        {
            // A numeric parameter such as "30" opens the reward for level 30; a null or
            // non-numeric parameter closes the view instead.
            if (param != null)
            {
                int level = 0;
                if (int.TryParse(param.ToString(), out level))
                {
                    OpenReward(level);
                    return;
                }
            }
            CloseView();
        }
	}
}
