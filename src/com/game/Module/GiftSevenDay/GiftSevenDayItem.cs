/*
 * Drives one row of the seven-day task list. The constructor caches the row's child widgets by
 * path. SetData fills the description, two reward slots and the progress label, and picks the
 * button state from whether the task id is in the achieve record's doneList or doList. Clone
 * copies the row's GameObject under a parent and wraps the copy in a new item.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayItem
    {
        UILabel labName;
        UILabel labProgress;
        UISprite item1;
        UISprite item2;
        UILabel item1Name;
        UILabel item2Name;
        Button btn_get;
        GameObject isGet;

        UISprite btn_get_bg;
        private GameObject gameObj;
        public GiftSevenDayItem(GameObject obj)
        {
            gameObj = obj;
            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labProgress = NGUITools.FindInChild<UILabel>(obj, "progress");
            item1 = NGUITools.FindInChild<UISprite>(obj, "item1");
            item2 = NGUITools.FindInChild<UISprite>(obj, "item2");
            item1Name = NGUITools.FindInChild<UILabel>(obj, "item1/name");
            item2Name = NGUITools.FindInChild<UILabel>(obj, "item2/name");
            btn_get = NGUITools.FindInChild<Button>(obj, "btn_get");
            isGet = NGUITools.FindChild(obj, "isget");
            btn_get_bg = NGUITools.FindInChild<UISprite>(obj, "btn_get/background");
        }

        public void SetActive(bool isActive)
        {
            gameObj.SetActive(isActive);
        }

        public void SetData(SysSevenDayVo data, PCustomDataType.PAchieve achieve, bool isShow = false)
        {
            labName.text = data.dec;
            // data.reward must hold at least two entries, each laid out as [goods id, count]. The
            // item record is looked up only to colour the reward's name.
            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(data.reward[0][0]);
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(item1.gameObject).initContainer();
            ic.setGoods(data.reward[0][0], 0, true);
            ic.setItemCount(data.reward[0][1], true, false, false);
            ic.updateGoodsSprite();

            item1Name.text = ColorUtils.GetEquipColor(item.color, item.name);

            item = BaseDataMgr.instance.GetDataById<SysItemVo>(data.reward[1][0]);
            ItemContainer ic2 = NGUITools.AddMissingComponent<ItemContainer>(item2.gameObject).initContainer();
            ic2.setGoods(data.reward[1][0], 0, true);
            ic2.setItemCount(data.reward[1][1], true, false, false);
            ic2.updateGoodsSprite();

            item2Name.text = ColorUtils.GetEquipColor(item.color, item.name);

            // done means the reward was already taken: the button is hidden and the isget marker
            // is shown. isdo means the task is finished but not yet claimed.
            bool done = achieve.doneList.Contains(data.id);
            bool isdo = achieve.doList.Contains(data.id);

            btn_get.SetActive(!done);

            // isShow is true when the view shows a day that is not yet open. In that case a
            // claimable task still gets the green button, which opens the guide target data.tran
            // instead of claiming.
            if (isdo && !isShow)
            {
                btn_get.label.text = LanguageManager.GetWord("GiftSevenDayView_200");
                btn_get.label.effectColor = ColorConst.YellowOutline;
                btn_get_bg.spriteName = "anniu1";
                // The handler is replaced on every SetData, so a reused row claims only its
                // current task id.
                btn_get.onClick = (GameObject o) =>
                {
                    Singleton<GiftSevenDayControl>.Instance.GetReward((ushort)data.id);
                };
            }
            else
            {
                btn_get.label.text = LanguageManager.GetWord("GiftSevenDayView_300");
                btn_get.label.effectColor = ColorConst.GreenOutline;
                btn_get_bg.spriteName = "anniu4";
                btn_get.onClick = (GameObject o) =>
                {
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID((int)data.tran);
                };
            }
            isGet.SetActive(done);

            // Tasks of type/subtype 1/3 and 6/2 take their progress from list membership alone.
            // The others compare achieve.n against data.condition.
            if ((data.type == 1 && data.subtype == 3) || (data.type == 6 && data.subtype == 2))
            {
                labProgress.text = done || isdo ? "1/1" : "0/1";
                labProgress.color = done || isdo ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
            }
            else if (achieve.n < data.condition)
            {
                // These format strings have no placeholders, so the label reads only 0/1 or 1/1.
                // For example, n=3 with condition=5 gives a red 0/1, and n=5 gives a green 1/1.
                labProgress.text = string.Format("0/1", achieve.n, data.condition);
                labProgress.color = ColorConst.RED_COLOR;
            }
            else
            {
                labProgress.text = string.Format("1/1", data.condition, data.condition);
                labProgress.color = ColorConst.GREEN_COLOR;
            }
        }

        /// <summary>
        /// The view calls this on its first row to get more rows when a type has more tasks than
        /// the prefab provides.
        /// </summary>
        public GiftSevenDayItem Clone(GameObject parent)
        {
            return new GiftSevenDayItem(NGUITools.AddChild(parent, gameObj));
        }
    }
}
