/*
 * Fills a marriage box panel from config row 1 of SysLoveBoxVo and from MarryMode's box, love and
 * surface info, and sends MarryControl requests from its three buttons. UpdateInfo rebuilds the
 * whole panel each time: texts, button enabled states, a character model built from the first
 * surfaceInfo entry, and the reward grid from the linked drop table. It runs when the view opens
 * and again whenever MarryMode raises code 1, 14 or 15 from itself, so data changes signalled with
 * those codes refresh everything shown.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.consts;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.display;
using com.u3d.bases.debug;
using UnityEngine;
using com.game.utils;
using com.game;

namespace com.game.module.marry
{
    public class MarryBoxView : BaseView<MarryBoxView>
    {
        Button btn_getFirst;
        Button btn_getDay;
        Button btn_buy;

        UILabel lab_myTime;
        UILabel lab_loveTime;
        UILabel lab_name;
        UILabel lab_price;
        UISprite sp_price;
        SpinWithMouse spin;

        GameObject parent;
        UIGrid grid;
        UILabel lab_lvl;
        RoleDisplay Display;

        protected override void Init()
        {
            btn_buy = FindInChild<Button>("btn_buy");
            btn_getDay = FindInChild<Button>("btn_get");
            btn_getFirst = FindInChild<Button>("btn_getBuy");
            // Buying goes through an OK/Cancel confirmation; Request_152_37 is sent only from the
            // confirm callback.
            btn_buy.onClick = (GameObject o) =>
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("是否花费520彩贝，为你的情侣购买水晶盒", "OK_CANCEL", () =>
                {
                    Singleton<MarryControl>.Instance.Request_152_37();
                });
            };
            // The two get buttons share Request_152_39 and differ only by the argument: 2 for
            // btn_get, 1 for btn_getBuy.
            btn_getDay.onClick = (GameObject o) =>
            {
                Singleton<MarryControl>.Instance.Request_152_39(2);
            };
            btn_getFirst.onClick = (GameObject o) =>
            {
                Singleton<MarryControl>.Instance.Request_152_39(1);
            };
            lab_myTime = FindInChild<UILabel>("time");
            lab_loveTime = FindInChild<UILabel>("loveTime");
            lab_price = FindInChild<UILabel>("price/price");
            lab_name = FindInChild<UILabel>("name");
            sp_price = FindInChild<UISprite>("price/priceType");
            spin = FindInChild<SpinWithMouse>("mode/Bg");
            parent = FindChild("mode/modelContainer");
            grid = FindInChild<UIGrid>("scrollview/grid");
            lab_lvl = FindInChild<UILabel>("bg/lvl (1)");
        }
        private void UpdateInfo()
        {
            SysLoveBoxVo vo = BaseDataMgr.instance.GetDataById<SysLoveBoxVo>(1);
            // vo.diam is read as a pair: index 0 goes to GetMoneyName as a money type and index 1
            // is the amount shown.
            lab_lvl.text = string.Format("购买立得{0}{1}", vo.diam[1], VoUtils.GetMoneyName(vo.diam[0]));
            lab_price.text = vo.condition.ToString();
            ItemSpriteExt.SetItemIcon(sp_price, VoUtils.GetMoneyIcon(1));
            // A fatalism of zero shows the not-bought text; otherwise it is read as an end
            // timestamp and shown as whole days left by integer division, e.g. 200000 seconds
            // remaining gives 55 hours and then 2 days. Subtracting in long lets a time already
            // past give zero or a negative count.
            lab_myTime.text = Singleton<MarryMode>.Instance.boxInfo.fatalism == 0 ? "未购买" : ((long)Singleton<MarryMode>.Instance.boxInfo.fatalism - (long)ServerTime.Instance.Timestamp) / 3600 / 24 + "天";
            lab_loveTime.text = Singleton<MarryMode>.Instance.boxInfo.otherFatalism == 0 ? "未购买" : ((long)Singleton<MarryMode>.Instance.boxInfo.otherFatalism - (long)ServerTime.Instance.Timestamp) / 3600 / 24 + "天";
            lab_name.text = Singleton<MarryMode>.Instance.loveInfo.loveName;

            // The daily button is enabled only while isReward is zero and the player's own
            // fatalism is non-zero; the first-reward button only while isPurchase is zero.
            btn_getDay.isEnabled = Singleton<MarryMode>.Instance.boxInfo.isReward == 0 && Singleton<MarryMode>.Instance.boxInfo.fatalism != 0;
            btn_getFirst.isEnabled = Singleton<MarryMode>.Instance.boxInfo.isPurchase == 0;

            // Any earlier model is disposed before a new one is built, so repeated updates don't
            // stack models; with an empty surfaceInfo no model is shown.
            if (Display != null)
            {
                Display.Dispose();
                Display = null;
            }
            if (Singleton<MarryMode>.Instance.info.surfaceInfo.Count > 0)
            {
                // Only the appearance fields of the first surfaceInfo entry are copied into a
                // fresh PlayerVo for DisplayCreater.
                PlayerVo vo1 = new PlayerVo();
                vo1.WingId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].wing;
                vo1.sex = Singleton<MarryMode>.Instance.info.surfaceInfo[0].sex;
                vo1.job = Singleton<MarryMode>.Instance.info.surfaceInfo[0].job;
                vo1.fashionId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].fashion;
                vo1.HeadId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].head;
                vo1._changJobLevel = Singleton<MarryMode>.Instance.info.surfaceInfo[0].turnLvl;
                vo1.WeaponId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].weapon;
                vo1.HatId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].hat;
                vo1.HairId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].hair;
                vo1.GlassesId = Singleton<MarryMode>.Instance.info.surfaceInfo[0].glasses;
                Display = DisplayCreater.CreatePlayer(vo1);
                // The model is attached under modelContainer and given the SpinWithMouse found on
                // mode/Bg.
                Display.AddToUINode(parent.transform, Vector3.zero, 150, 90	, -1, spin, 0, -1);
            }

            SysLoveBoxVo vo2 = BaseDataMgr.instance.GetDataById<SysLoveBoxVo>(1);
            SysDrop drop = BaseDataMgr.instance.GetDataById<SysDrop>(vo2.goods);
            // GetGameObjList is asked for one slot per drop_list row; each slot passes the first
            // value of its row to setGoods.
            List<GameObject> lists = VoUtils.GetGameObjList(grid, drop.drop_list.Length);
            for (int i = 0; i < lists.Count; i++)
            {
                // AddMissingComponent reuses an ItemContainer already on a reused slot instead of
                // adding a second one.
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(lists[i]).initContainer();
                container.setGoods(drop.drop_list[i][0], 0);
                container.updateGoodsSprite();
            }
            // Reposition lays the grid out again after the slot count may have changed.
            grid.Reposition();
        }
        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += UpdateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= UpdateHandler;
        }
        private void UpdateHandler(object sender, int code)
        {
            // Events from other senders, and codes other than 1, 14 and 15, leave the panel
            // unchanged.
            if (sender == Singleton<MarryMode>.Instance)
            {
                if (code == 15 || code == 14 || code == 1)
                {
                    UpdateInfo();
                }
            }
        }

    }

}
