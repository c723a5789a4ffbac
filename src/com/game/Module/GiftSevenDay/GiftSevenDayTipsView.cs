/*
 * Popup that lists every reward of one daily-reward entry for the player's job. OpenView stores
 * the entry and title and places the popup beside the clicked slot, then opens the base view.
 * HandleAfterOpenView rebuilds the grid on each open. It reuses children named by index under
 * get/items and clones child "0" for any extra ones.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayTipsView : BaseView<GiftSevenDayTipsView>
    {
        public Button btn_close;
        public UIGrid grid;
        private SysSevenDayRewardVo vo;
        private string title;

        List<GameObject> games = new List<GameObject>();

        public override bool isDestroy { get { return true; } }

        public override string url
        {
            get { return "UI/GiftSevenDay/GiftSevenDayTipsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool IsAdaptive
        {
            get { return true; }
        }

        public void OpenView(SysSevenDayRewardVo vo, GameObject container, string title)
        {
            if (container != null)
            {
                // The popup is anchored half a unit to the left of the clicked slot. With no
                // container, the click position is left unchanged.
                this.SetClickWorldPos(container.transform.position.x - 0.5f, container.transform.position.y);
            }
            this.vo = vo;
            this.title = title;
            OpenView();
        }

        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("mask").onClick = (e) => { CloseView(); };
            btn_close = FindInChild<Button>("btn_close");
            grid = FindInChild<UIGrid>("get/items");
            btn_close.onClick = OnCloseClick;
        }

        protected override void HandleAfterOpenView()
        {

            FindInChild<UILabel>("huoyue").text = title;

            // Slots from an earlier open are hidden first, so a shorter reward list leaves no
            // stale entries. Slots that are reused are switched back on below.
            foreach (GameObject item in games)
            {
                item.SetActive(false);
            }
            games.Clear();
            // Child "0" serves as the template. It gets its ItemContainer before any cloning, so
            // clones made from it carry one. For example, three rewards with only "0" in the
            // prefab produce clones named "1" and "2", which later opens find by name.
            GameObject temp = NGUITools.FindChild(gameObject, "get/items/0");
            NGUITools.AddMissingComponent<ItemContainer>(temp);
            // The row is chosen by job minus one, and each reward is laid out as [goods id,
            // count].
            uint[][] rewards = vo.reward[com.game.vo.MeVo.instance.job - 1];

            for (int i = 0; i < rewards.Length; i++)
            {
                uint[] reward = rewards[i];
                GameObject game;
                ItemContainer icf;
                GameObject gameFind = NGUITools.FindChild(gameObject, "get/items/" + i);
                if (gameFind)
                {
                    game = gameFind;
                    icf = gameFind.GetComponent<ItemContainer>();
                }
                else
                {
                    game = NGUITools.AddChild(temp.transform.parent.gameObject, temp);
                    icf = NGUITools.AddMissingComponent<ItemContainer>(game);
                }
                game.name = i.ToString();
                icf.initContainer();
                icf.setGoods(reward[0], 0, true);
                // The count is written straight to the slot's "num" label.
                NGUITools.FindInChild<UILabel>(game, "num").text = reward[1].ToString();
                icf.updateGoodsSprite();
                game.SetActive(true);
                games.Add(game);
            }
            // The grid is repositioned once, after every slot is active.
            grid.Reposition();
        }

        private void OnCloseClick(GameObject obj)
        {
            CloseView();
        }
    }
}
