/*
 * Drives one reward slot of a 3×3 bingo board. init binds the slot to a reward entry and places
 * it. Positions 1 to 3 are row rewards stacked vertically, and higher positions are column rewards
 * laid side by side. UpdateAwardItemInfo decides whether the slot is claimable, claimed or gray,
 * using the finished task positions and the mode's accomplish list. Clicking a claimable slot
 * sends a claim request carrying its position.
 */
using UnityEngine;
using com.game.data;
using Com.Game.Module.Role;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Message;

namespace Com.Game.Module.KingWar
{
    public class KingWarAwardItem
    {
        public GameObject go;
        ItemContainer ic;
        GameObject effect;
        GameObject ok;
        UISprite xian;
        /// <summary>
        /// Slot position, taken from the reward entry key; it picks both the layout and the three
        /// task positions that complete this line.
        /// </summary>
        uint pos;

        bool _canGet;
        bool _isGet;

        public KingWarAwardItem()
        {

        }
        /// <summary>
        /// Setting this shows or hides the claim effect; the click handler reads the backing field,
        /// so it also decides whether a click sends anything.
        /// </summary>
        public bool CanGet
        {
            get
            {
                return _canGet;
            }
            set
            {
                _canGet = value;
                effect.SetActive(_canGet);
                xian.spriteName = "bingo_xian_2";
            }
        }

        public bool IsGet
        {
            get
            {
                return _isGet;
            }
            set
            {
                _isGet = value;
                ok.SetActive(_isGet);
                xian.spriteName = "bingo_xian_1";
            }
        }

        /// <summary>
        /// Must run before UpdateAwardItemInfo, which relies on the container and child objects
        /// found here.
        /// </summary>
        public void init(GameObject g, PKvt itemData)
        {
            go = g;
            pos = itemData.key;
            ic = go.AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(itemData.val);
            ic.setItemCount(itemData.type, true);
            ic.onClick = (GameObject o) =>
            {
                // Claims only this slot by sending 0 and its position, unlike the view's
                // board-wide claim, which sends 1 and 0.
                if (_canGet)
                    KingWarControl.Instance.Send_155_14(0, (ushort)pos);
            };

            ic.updateGoodsSprite();
            effect = NGUITools.FindChild(go, "ui_effect");
            ok = NGUITools.FindChild(go, "go_flag");
            xian = NGUITools.FindInChild<UISprite>(go, "go_xian");
            xian.spriteName = "bingo_xian_1";
            UpdateTramsfrom();
        }

        void UpdateTramsfrom()
        {
            // Example: pos 2 sits at y = -85, and pos 5 sits at x = 120.
            if (pos <= 3)
            {
                go.transform.localPosition = new Vector3(0, -85 * (pos - 1), 0);
            }
            else {
                go.transform.localPosition = new Vector3(120 * (pos - 4), 0, 0);
            }

        }

        public void UpdateAwardItemInfo(List<uint> FinishId)
        {
            bool canget = false;
            // Row line: pos 2 needs tasks 4, 5 and 6 to all be in FinishId.
            if (pos <= 3)
            {
                canget = FinishId.Exists((o) => { return o == (pos - 1) * 3 + 1; })
                    && FinishId.Exists((o) => { return o == (pos - 1) * 3 + 2; })
                    && FinishId.Exists((o) => { return o == (pos - 1) * 3 + 3; });
            }
            else
            {
                // Column line: pos 5 needs tasks 2, 5 and 8, one from each row.
                canget = FinishId.Exists((o) => { return o == pos - 3; })
                    && FinishId.Exists((o) => { return o == pos; })
                    && FinishId.Exists((o) => { return o == pos + 3; });
            }

            // A slot already in the accomplish list is never claimable again, even when its three
            // tasks are done.
            CanGet = canget && !KingWarMode.Instance.accomplish.Exists((o) => { return o == pos; });
            IsGet = KingWarMode.Instance.accomplish.Exists((o) => { return o == pos; });
            // Gray only when neither state holds, so a claimed slot keeps full color with its flag
            // shown.
            ic.IsGray = !CanGet && !IsGet;
        }
    }
}
