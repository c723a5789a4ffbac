/*
 * Links UI widgets to tip views and chooses which tip to open for a goods item. The regist and
 * regiest methods, and openTipsByMonsterId, assign press or click delegates to a container and
 * replace whatever it held. openTipsByGoodsId instead removes this manager's own click handlers
 * before adding one, so registering the same container again does not stack them. ShowGoodsTips
 * opens a view directly, checking in order: equipment by type, a few special goods, then a goods
 * detail view. The click handlers read the ItemContainer from the clicked GameObject and pass its
 * world position as the tip's click position.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.effect;
using com.game.module.test;
using com.game.module.Tips;
using com.game.utils;
using com.u3d.bases.debug;
using Com.Game.Module.Lottery;
using Com.Game.Module.OffHook;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.Tips;
using Com.Game.Module.Role;
using PCustomDataType;
using Assets.Scripts.com.game.module.Alchemy;
using UnityEngine;

namespace Com.Game.Module.Tips
{
    public class TipsManager : Singleton<TipsManager>
    {
        public void CloseAllTips()
        {
        }

        /// <summary>
        /// Opens on press-down at the container's world position. Release closes the monster tip
        /// only under A_ReleaseCloseRule, and under other rules the tip stays open after release.
        /// </summary>
        public void openTipsByMonsterId(uint monsterId, MonsterContainer monsterContainer, PopupRule popupRule, ViewLayer layerType = ViewLayer.TopUILabyer)
        {
            if (monsterContainer == null)
            {
                Log.error(monsterContainer, "can not be null");
                return;
            }
            monsterContainer.onPress = delegate(GameObject go, bool state) {
                if (state)
                {
                    Singleton<MonsterTipsView>.Instance.openViewByMonsterVo(monsterId, popupRule, monsterContainer.transform.position.x, monsterContainer.transform.position.y, layerType);
                }
                else if (popupRule == PopupRule.A_ReleaseCloseRule)
                {
                    Singleton<MonsterTipsView>.Instance.CloseView();
                }
            };
        }

        public void OnYuLingTipsBtnClick(GameObject obj)
        {
            var con = obj.GetComponent<ItemContainer>();
            // Ignores containers without an ItemContainer or without a YuLingVo. The last argument
            // tells the tip whether YuLingView is already open.
            if (con == null || con.YuLingVo == null)
                return;

            Singleton<YuLingItemTip>.Instance.InitOpenView(con.GoodsId, con.Id, Singleton<YuLingView>.Instance.IsOpened);
        }

        public void OnGuardTipsBtnClick(GameObject go)
        {
            ItemContainer con = go.GetComponent<ItemContainer>();
            if (con == null)
            {
                return;
            }

            // Always uses A_ReleaseCloseRule and the guard level taken from the container.
            Singleton<GuardTipsView>.Instance.openViewByGoodsId(con.GoodsId, PopupRule.A_ReleaseCloseRule, con.GetGuarderLvl(), go.transform.position.x, go.transform.position.y);
        }

        public void OnEquiptTipsBtnClick(GameObject e)
        {
            ItemContainer ic = e.GetComponent<ItemContainer>();
            // Only GoodsInfo is checked for null here, but the branch below reads EquipVo.type.
            if (ic == null || ic.GoodsInfo == null)
            {
                return;
            }
            // Wing and blood equipment use OtherEquipTipsView, after the compare view and any open
            // OtherEquipTipsView are closed. All other equipment closes EquiptTipsView and reopens
            // it at the clicked position with the container's equipPos.
            if (ic.EquipVo.type == (int)GoodsConst.EquipType.WingEquip || ic.EquipVo.type == (int)GoodsConst.EquipType.BloodEquip)
            {
                Singleton<EquiptTipsCompareView>.Instance.CloseView();
                Singleton<OtherEquipTipsView>.Instance.CloseView();
                Singleton<OtherEquipTipsView>.Instance.OpenView(ic.GoodsInfo, ic.equiptTipsState);
            }
            else
            {
                Singleton<EquiptTipsView>.Instance.CloseView();
                Singleton<EquiptTipsView>.Instance.OpenViewByVo(ic.GoodsInfo, ic.equiptTipsState, PopupRule.A_ReleaseCloseRule, e.transform.position.x, e.transform.position.y, 0, false, ic.equipPos);
            }
        }

        public void ShowGoodsTips(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, object data = null, int istyle = 0, bool isSource = false, bool showAccess = true)
        {
            // Returns without showing anything if the goods ID has no config entry: an equip vo
            // for equipment, or a SysItemVo for anything else.
            if (GoodsConst.IsEquip(goodsId))
            {
                var equipVo = BaseDataMgr.instance.getEquipVo(goodsId);
                if (equipVo == null)
                {
                    return;
                }
            }
            else
            {
                var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                if (itemVo == null)
                {
                    return;
                }
            }

            if (GoodsConst.IsEquip(goodsId))
            {
                // The equipment and guard paths read itemContainer, so it must be non-null
                // whenever goodsId is equipment or a guard.
                if (itemContainer.EquipVo.type == (int)GoodsConst.EquipType.WingEquip || itemContainer.EquipVo.type == (int)GoodsConst.EquipType.BloodEquip)
                {
                    Singleton<EquiptTipsCompareView>.Instance.CloseView();
                    Singleton<OtherEquipTipsView>.Instance.CloseView();
                    Singleton<OtherEquipTipsView>.Instance.OpenView(itemContainer.GoodsInfo, itemContainer.equiptTipsState, isSource);
                    return;
                }
            }

            if (GoodsConst.IsEquip(goodsId))
            {
                // A PGoods passed as data is shown as that exact instance. Otherwise the tip is
                // built from the goods ID. Both paths use NoBtns and A_ReleaseCloseRule.
                if (data != null && data is PCustomDataType.PGoods)
                {
                    Singleton<EquiptTipsView>.Instance.OpenViewByVo(data as PGoods, EquiptTipsState.NoBtns, PopupRule.A_ReleaseCloseRule, itemContainer.gameObject.transform.position.x, itemContainer.gameObject.transform.position.y, 0, false, itemContainer.equipPos);
                }
                else
                {
                    Singleton<EquiptTipsView>.Instance.OpenViewById(goodsId, EquiptTipsState.NoBtns, PopupRule.A_ReleaseCloseRule, itemContainer.gameObject.transform.position.x, itemContainer.gameObject.transform.position.y, itemContainer.equipPos, isSource);
                }
                // Applied after opening, with the bind flag taken from the container.
                Singleton<EquiptTipsView>.Instance.SetBind(itemContainer.isBind);
            }
            else
            {
                // These special cases are checked in order and each returns early: ID 191200 opens
                // the random-select view, guards use the guard handler, and base goods of type 1
                // and subtype 14 open the select view.
                if (goodsId == 191200)
                {
                    Singleton<GoodsRandomSelectTipsView>.Instance.OpenView(goodsId);
                    return;
                }
                else if (GoodsConst.IsGuard(goodsId))
                {
                    OnGuardTipsBtnClick(itemContainer.gameObject);
                    return;
                 } 
                else if(GoodsConst.IsBaseGoods(goodsId))
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                    if (itemVo.type == 1 && itemVo.subtype == 14)
                    {
                        Singleton<GoodsSelectTipsView>.Instance.OpenView(goodsId);
                        return;
                    }
                }

                // If GoodsDetailView is already open, the second detail view is used so the new
                // tip opens alongside it. Both take the PGoods from GoodsMode.GetPGoodsByGoodsId1.
                if (Singleton<GoodsDetailView>.Instance.IsOpened)
                {
                    Singleton<GoodsDetail2View>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(goodsId), false, true, showAccess);
                }
                else
                {
                    Singleton<GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(goodsId), false, true, isSource, showAccess);
                }
            }
        }

        public void openTipsByGoodsId(uint goodsId, ItemContainer itemContainer, PopupRule popupRule, PGoods pgoods = null)
        {
            if (itemContainer == null)
            {
                Log.error(itemContainer, "can not be null");
                return;
            }

            // Removing this manager's three handlers first makes the call repeatable. Without it,
            // re-registering the container for another item would add a second handler.
            itemContainer.onClick -= this.OnEquiptTipsBtnClick;
            itemContainer.onClick -= this.OnGuardTipsBtnClick;
            itemContainer.onClick -= this.OnYuLingTipsBtnClick;

            // Equipment gets the equip handler only when equipTipsModeClick is set on the
            // container, and it clears onPress as guards do. Equipment without the flag falls
            // through to the checks below.
            if (GoodsConst.IsEquip(goodsId) && itemContainer.equipTipsModeClick)
            {
                itemContainer.onClick += this.OnEquiptTipsBtnClick;
                itemContainer.onPress = null;
            }
            else if (GoodsConst.IsGuard(goodsId))
            {
                itemContainer.onClick += this.OnGuardTipsBtnClick;
                itemContainer.onPress = null;
            }
            else if (Singleton<AlchemyView>.Instance.currentClickNavID == AlchemyView.NAVIGATION_TYPE.NAV_Gem)
            {
                return;
            }
            else if (GoodsConst.IsYuLing(goodsId))
            {
                itemContainer.onClick += this.OnYuLingTipsBtnClick;
            }
            else
            {
                // Plain assignment replaces every onClick subscriber, not only this manager's,
                // with a call to TryOpenTips.
                itemContainer.onClick = (da) =>
                {
                    itemContainer.TryOpenTips();
                };
            }
        }

        public void regisetTipsByTrump(object data, UIWidgetContainer container, PopupRule popupRule)
        {
            // When container is a Button, its own onPress is set. Otherwise the
            // UIWidgetContainer's onPress is used. The same split is made in both
            // regiestActivityTips overloads.
            Button btn = container as Button;

            // Null data clears the press handler, which turns the tip off for this container.
            if (data == null)
            {
                if (btn != null)
                {
                    btn.onPress = null;
                }
                else
                {
                    container.onPress = null;
                }
                return;
            }

            // Only press-down opens the tip, and release does nothing.
            UIWidgetContainer.BoolDelegate bl = delegate(GameObject go, bool state)
            {
                if (state == true)
                {
                    openTrumpTips(data, container, popupRule);
                }
            };

            if (btn != null)
            {
                btn.onPress = bl;
            }
            else
            {
                container.onPress = bl;
            }
        }

        public void registTextTips(UIWidgetContainer wc, string text, PopupRule rule)
        {
            // Replaces any existing onPress. Press-down opens the text tip at the pressed object's
            // world position, and release always closes it, whatever the rule.
            wc.onPress = delegate(GameObject go, bool state)
            {
                if (state == true)
                {
                    Vector3 pos = go.transform.position;
                    Singleton<TextTipsView>.Instance.openView(text, rule, pos.x, pos.y);
                }
                else
                {
                    Singleton<TextTipsView>.Instance.CloseView();
                }
            };
        }

        public void openTrumpTips(object data, UIWidgetContainer container, PopupRule popupRule)
        {
        }

        public void regiestActivityTips(SysDailyActivityVo data, UIWidgetContainer container)
        {
            Button btn = container as Button;

            if (data == null)
            {
                if (btn != null)
                {
                    btn.onClick = null;
                }
                else
                {
                    container.onClick = null;
                }
                return;
            }

            // Opens ActivityTipsView at the container's world position each time it is clicked.
            // The data is captured when registering, so registering again is how to change it.
            UIWidgetContainer.VoidDelegate bl = delegate(GameObject go)
            {
                Singleton<ActivityTipsView>.Instance.openViewByVO(data, container.transform.position.x, container.transform.position.y);
            };

            if (btn != null)
            {
                btn.onClick = bl;
            }
            else
            {
                container.onClick = bl;
            }
        }

        public void regiestActivityTips(SysCrontabActivity data, UIWidgetContainer container)
        {
            Button btn = container as Button;

            if (data == null)
            {
                if (btn != null)
                {
                    btn.onClick = null;
                }
                else
                {
                    container.onClick = null;
                }
                return;
            }

            // This overload differs from the SysDailyActivityVo one only in the data type passed
            // to openViewByVO.
            UIWidgetContainer.VoidDelegate bl = delegate(GameObject go)
            {
                Singleton<ActivityTipsView>.Instance.openViewByVO(data, container.transform.position.x, container.transform.position.y);
            };

            if (btn != null)
            {
                btn.onClick = bl;
            }
            else
            {
                container.onClick = bl;
            }
        }
    }
}
