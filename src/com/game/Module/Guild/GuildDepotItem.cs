/*
 * A MonoBehaviour for one guild depot slot. Awake adds an ItemContainer on the same GameObject or
 * reuses one, hooks up the item click and the delete tag, scales the slot to 0.85 and hides the
 * mark. SetInfo shows either the goods of a PGuildItem or an empty slot, sets the mark when the
 * item has an auction price, and refreshes the delete tag. Item clicks go out through
 * OnClickHandler. Deletes go through a confirm dialog to GuildMode.DelGuildDepotItem.
 */
using System;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildDepotItem : MonoBehaviour
    {
        public Action<GuildDepotItem> OnClickHandler;

        public PGuildItem pItem;
        public ItemContainer item;
        private GameObject markObj;
        private GameObject delTag;

        public int pos;

        void Awake()
        {
            item = gameObject.AddMissingComponent<ItemContainer>().initContainer();
            item.onClick = OnItemClick;
            markObj = NGUITools.FindChild(this.gameObject, "uptips");
            delTag = NGUITools.FindChild(this.gameObject, "deltag");
            delTag.GetComponent<Button>().onClick = OnDelClick;
            transform.localScale = new Vector3(0.85f, 0.85f, 0f);
            markObj.SetActive(false);
        }

        public void SetInfo(PGuildItem vo)
        {
            pItem = vo;

            if (pItem != null)
            {
                // A filled slot shows count 1 and reacts to press and release.
                item.buttonType = Button.ButtonType.DOWN_AND_UP;
                item.setTipsActive(false);
                item.setItemCount(1, true, false, false, 1);
                item.setGoods(pItem.goodsId, 0, true);
                item.SetBind(pItem.bind);
                item.updateGoodsSprite();
            }
            else
            {
                // An empty slot has no button behaviour, goods id 0 and the ItemManager's empty
                // icon.
                item.buttonType = Button.ButtonType.NULL;
                item.setTipsActive(false);
                item.setGoods(0, 0, true);
                item.setItemCount(0, true, false, false, 1);
                Singleton<ItemManager>.Instance.InitItem(item, Singleton<ItemManager>.Instance.EMPTY_ICON, ItemType.BaseGoods);
            }

            // The mark appears only for an item whose auctionPrice is non-zero. SetMark turns it
            // on regardless of this.
            markObj.SetActive(pItem != null && pItem.auctionPrice != 0);

            ShowDelTag();
        }

        public void SetMark()
        {
            markObj.SetActive(true);
        }

        public void ShowDelTag()
        {
            if (delTag != null)
            {
                // The tag shows only when the depot view is in batch mode, the slot holds an item
                // and that item's auctionNum is 0.
                delTag.SetActive(Singleton<GuildDepotView>.Instance.IsBatchMode && pItem != null && pItem.auctionNum == 0);
            }
        }

        private void OnDelClick(GameObject go)
        {
            if (pItem != null)
            {
                string name;
                string color;
                // The goods id supplies both the name and its colour, which are combined into the
                // confirm text.
                GoodsConst.GetNameColor(pItem.goodsId, out name, out color);

                string msg = string.Format(LanguageManager.GetWord("GuildDepotItem_100"), ColorUtils.GetColorText(color, name));
                ConfirmMgr.Instance.ShowCommonAlert2(msg, "DelGuildDepotItem", () =>
                {
                    Singleton<WaitingView>.Instance.OpenView();
                    // pItem is read when the player confirms, so the id sent is that of the item
                    // held at confirm time.
                    Singleton<GuildMode>.Instance.DelGuildDepotItem(pItem.id);
                });
            }
        }

        private void OnItemClick(GameObject go)
        {
            // Empty slots never raise the handler.
            if (OnClickHandler != null && pItem != null)
            {
                OnClickHandler(this);
            }
        }
    }
}
