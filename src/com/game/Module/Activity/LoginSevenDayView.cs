/*
 * Lists every SysGiftVo with id 1000001 as a day row with three goods and a claim button. Rows are
 * rebuilt when the view opens and whenever ActivityMode reports update code 2. Gifts whose day is
 * not in ActivityMode.Status come first, with the claim button enabled up to ActivityMode.Day.
 * Days already in Status follow and are marked as claimed. Claims go through
 * ActivityMode.ApplyAward with the day number taken from the gift's type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.consts;

namespace Com.Game.Module.Activity
{
    public class LoginSevenDayView : BaseView<LoginSevenDayView>
    {
        List<com.game.data.SysGiftVo> giftList;
        public override string url
        {
            get { return "UI/Activity/LoginSevenDayView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }
        UIGrid grid_day;
        GameObject go_day;
        byte selectId = 1;
        protected override void Init()
        {
            grid_day = FindInChild<UIGrid>("top/grid");
            go_day = FindChild("top/grid/0");
            // Loaded once in Init, so the gift list stays fixed for the view's life.
            giftList = BaseDataMgr.instance.GetDataListByType<com.game.data.SysGiftVo>().FindAll(o => o.id == 1000001);
            // Shifts the panel 20 units to the right of its default position.
            transform.localPosition = Vector3.right * 20;
        }

        void GetOnClick(GameObject go)
        {
            // Status holds claimed days, so a day past ActivityMode.Day, or one already in Status,
            // sends no request.
            if (selectId > ActivityMode.Instance.Day || ActivityMode.Instance.Status.Contains(selectId))
            {
                return;
            }
            ActivityMode.Instance.ApplyAward(selectId);
        }

        public override void RegisterUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated += UpdateHandler;
        }
        public override void CancelUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated -= UpdateHandler;
        }

        private void UpdateHandler(object sender, int code)
        {
            if (code == 2)
            {
                UpdateInfo();
            }
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }
        void UpdateInfo(bool restSV = true)
        {
            // Asks for one row object per gift from grid_day with go_day as the template; the
            // loops below index up to giftList.Count rows.
            List<GameObject> goList = VoUtils.GetGameObjList(grid_day, go_day, giftList.Count);
            List<com.game.data.SysGiftVo> canGetList = new List<com.game.data.SysGiftVo>();
            List<com.game.data.SysGiftVo> hadGetList = new List<com.game.data.SysGiftVo>();
            for (int i = 0; i < giftList.Count; i++)
            {
                // Gifts whose day is in Status, i.e. already claimed, go into canGetList and are
                // drawn last as claimed. The rest go into hadGetList and are drawn first with
                // claim buttons.
                if (ActivityMode.Instance.Status.Contains((byte)giftList[i].type))
                {
                    canGetList.Add(giftList[i]);
                }
                else
                {
                    hadGetList.Add(giftList[i]);
                }
            }
            // goPos is the next free row and carries over into the second loop, so claimed rows
            // follow. E.g. 7 gifts, Status {1,2} and Day 4: rows 0 to 4 hold the five unclaimed
            // days in giftList order, with those of day 4 or less enabled. Rows 5 and 6 hold days
            // 1 and 2 as claimed.
            int goPos = 0;
            for (byte i = 0; i < hadGetList.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Three goods per day, taken from goods[0] (the first job entry only) and
                    // scaled to 0.85.
                    ItemContainer item = NGUITools.FindChild(goList[i], "grid/" + j).AddMissingComponent<ItemContainer>();
                    item.initContainer();
                    item.setGoods(hadGetList[i].goods[0][j][0], 0, true);
                    item.setItemCount(hadGetList[i].goods[0][j][1], true, false, false, 1);
                    item.updateGoodsSprite();
                    item.transform.localScale = Vector3.one * 0.85f;
                }
                goList[i].FindInChild<UILabel>("day").text = "第" + hadGetList[i].words[0][0] + "天登陆";
                // Copied into a local so each click closure keeps its own day.
                byte day = (byte)hadGetList[i].type;
                goList[i].FindInChild<Button>("btn").onClick = (o) =>
                    {
                        // Checked again at click time against the current Day and Status; a day
                        // not yet reached or already claimed shows a message instead of claiming.
                        if (day > ActivityMode.Instance.Day ||
                            ActivityMode.Instance.Status.Contains(day))
                        {
                            com.game.Public.Message.MessageManager.Show("第"+day+"天登陆领取", com.game.Public.Message.MessageManager.ShowType.NORMAL);
                            return;
                        }
                        ActivityMode.Instance.ApplyAward(day);
                    };
                // goPos equals i in this loop, so this targets the same row. The button and its
                // hhhd marker are active only once Day has reached this day.
                goList[goPos].FindInChild<Button>("btn").isEnabled = day <= ActivityMode.Instance.Day;
                NGUITools.SetActive(goList[i].FindInChild<UISprite>("btn/hhhd"), (day <= ActivityMode.Instance.Day));
                
                goList[goPos].FindInChild<UILabel>("btn/label").text = "领取";
                goPos++;
            }
            for (int i = 0; i < canGetList.Count; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    ItemContainer item = NGUITools.FindChild(goList[goPos], "grid/" + j).AddMissingComponent<ItemContainer>();
                    item.initContainer();
                    item.setGoods(canGetList[i].goods[0][j][0], 0, true);
                    item.setItemCount(canGetList[i].goods[0][j][1], true, false, false, 1);
                    item.updateGoodsSprite();
                    item.transform.localScale = Vector3.one * 0.85f;
                }
                goList[goPos].FindInChild<UILabel>("day").text = "第" + canGetList[i].words[0][0] + "天登陆";
                NGUITools.SetActive(goList[goPos].FindInChild<UISprite>("btn/hhhd"), false);
                // Claimed rows get the claimed label, no marker and a disabled button.
                goList[goPos].FindInChild<UILabel>("btn/label").text = "已领取";
                goList[goPos].FindInChild<Button>("btn").isEnabled = false;
                goPos++;
            }
        }
        void OnDayItemShow(GameObject go, int index, int fristIndex, bool repistion)
        {

        }
    }
}
