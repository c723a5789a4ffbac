/*
 * Shows the release tip for one pet and asks the server to release it when the button is pressed.
 * The pet comes from the base class's vo. Each time the info updates, the view fills an item grid
 * from a template row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Pet;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Pet;

namespace Com.Game.Module.Pet
{
    public class PetReleaseView : PetBaseTipsView
    {
        private SysPetBase currentVo;
        private Button btn_release;
        private GameObject itemGo;
        private UIGrid gri_items;

        protected override void Init()
        {
            btn_release = FindInChild<Button>("btn_go");
            // The pet is not released if it is the only one the player owns, or if it holds a
            // formation position. Each check shows its own message and stops there.
            btn_release.onClick = o =>
            {
                if (Singleton<PetMode>.Instance.AllPets.Count == 1)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PetReleaseView_200"));
                    return;
                }
                if (PetLogic.GetEmbattlePos(vo.Id)!=0)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("PetReleaseView_100"));
                    return;
                }
                // The request uses pPet.id. The tip closes at once, without waiting for the
                // server's reply.
                Singleton<PetControl>.Instance.requset10(vo.pPet.id);
                Hide();
            };
            // The template row is found before base.Init runs.
            itemGo = FindChild("items/grid/0");
            gri_items = this.FindInChild<UIGrid>("items/grid");
            base.Init();
        }

        /// <summary>
        /// Reads the pet's base data and then rebuilds the item grid.
        /// </summary>
        protected override void UpdateInfo()
        {
            currentVo = BaseDataMgr.instance.GetDataById<SysPetBase>(vo.pPet.petId);
            UpdateItems();
        }

        void UpdateItems()
        {
            List<PCustomDataType.PKeyValue> items = new List<PCustomDataType.PKeyValue>();
            SetItem(items);
        }

        private void SetItem(List<PCustomDataType.PKeyValue> list)
        {
            // GetGameObjList makes as many rows as the list has entries, based on the template.
            // Each row shows key as the goods id and val as the count.
            List<GameObject> items = VoUtils.GetGameObjList(gri_items, itemGo, list.Count, true);
            for (int i = 0; i < items.Count; i++)
            {
                ItemContainer container = NGUITools.FindChild(items[i], "icon").AddMissingComponent<ItemContainer>().initContainer();
                container.setGoods(list[i].key, 0, true);
                container.setItemCount(list[i].val, true);
                container.updateGoodsSprite();
            }
        }

        PCustomDataType.PKeyValue GetPkByArr(uint[] arr)
        {
            return new PCustomDataType.PKeyValue()
            {
                key = arr[0],
                val = arr[1]
            };
        }
    }
}
