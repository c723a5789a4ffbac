/*
 * Drives one row of the guild activity list from a SysGuildListVo record. Init must run first: it
 * caches the row's child widgets by path and wires the open button. SetInfo can then be called on
 * each refresh to fill the labels and to pick the button text, the hhhd marker and the cost
 * display according to the record's id, which is 1, 2 or 3. ButtonOnClick branches on the same id,
 * so the record stored by SetInfo decides what a later click does. A click before any SetInfo
 * would read a null memberInfo.
 */
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Com.Game.Module.Waiting;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildActivityItem
    {
        public GameObject guildMemberGameObejct;
        public SysGuildListVo memberInfo;

        private GameObject item;

        private UILabel labName;
        private Button btnOpen;
        private Button btnOther;
        private UILabel labDesc;
        private UILabel labExt;
        private UILabel labCost;
        private UISprite costIcon;
        private GameObject hhhd;

        static ClickCallback czy = null;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
            initView();
        }

        private void initView()
        {
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "name");
            labDesc = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "desc");
            labExt = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "ext");
            labCost = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "cost");
            costIcon = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "cost/icon");
            btnOpen = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_open");
            item = NGUITools.FindChild(guildMemberGameObejct, "item");
            // hhhd is looked up under the open button rather than the row, and it stays hidden
            // until SetInfo decides whether to show it.
            hhhd = NGUITools.FindChild(btnOpen.gameObject, "hhhd");
            hhhd.SetActive(false);
            btnOpen.onClick = ButtonOnClick;
        }

        public void SetInfo(SysGuildListVo info)
        {
            memberInfo = info;
            labName.text = info.name;
            labDesc.text = info.desc;
            // The cost label, the extra label and the marker are all reset first, so a reused row
            // never keeps another id's state; only id 2 turns the cost label back on.
            NGUITools.SetActive(labCost, false);
            NGUITools.SetActive(labExt, false);
            hhhd.SetActive(false);
            if (info.id == 1)
            {
                if (Singleton<GuildMode>.Instance.canSign)
                {
                    hhhd.SetActive(true);
                    btnOpen.label.text = "签到";
                }
                else
                {
                    hhhd.SetActive(false);
                    btnOpen.label.text = "已签到";
                }

                // Ids 1 and 3 centre the button label, while id 2 shifts it 40 units left to leave
                // room for the cost.
                btnOpen.label.transform.localPosition = Vector3.zero;
            }
            else if (info.id == 3)
            {
                btnOpen.label.text = "前往";
                btnOpen.label.transform.localPosition = Vector3.zero;
                TaskVo vo = Singleton<TaskModel>.Instance.GetTaskVoByType(30);
                if (vo != null)
                {
                    // The first count is total minus accept plus one, so total 10 and accept 7
                    // give "(4/10)". If no task is found, the name is left unchanged.
                    labName.text += string.Format("({0}/{1})", vo.taskCountInfo.total - vo.taskCountInfo.accept + 1, vo.taskCountInfo.total);
                }
            }
            else if (info.id == 2)
            {
                hhhd.SetActive(Singleton<GuildMode>.Instance.CanPray);
                btnOpen.label.text = "捐献";
                NGUITools.SetActive(labCost, true);
                btnOpen.label.transform.localPosition = new Vector3(-40, 0, 0);
                var prayInfo = Singleton<GuildMode>.Instance.GetPrayInfoByType(3);
                // When no pray info comes back, both counts stay 0 and the name shows "(0/0)".
                // With maxPrayTimes 5 and prayTimes 2, it shows "(3/5)".
                int canUse = 0;
                int total = 0;
                if (prayInfo != null)
                {
                    total = prayInfo.maxPrayTimes;
                    canUse = total - prayInfo.prayTimes;
                }
                labName.text += string.Format("({0}/{1})", canUse, total);
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4605);
                // The third diam entry of price record 4605 is shown as the cost, with the icon of
                // its money type. ButtonOnClick reads the same record and entry, so the label and
                // the confirm prompt show the same price.
                labCost.text = priceVo.diam[2].ToString();
                costIcon.SetItemIcon(VoUtils.GetMoneyIcon((uint)priceVo.money));
                SysPriceVo priceVo2 = BaseDataMgr.instance.GetDataById<SysPriceVo>(4606);
            }

            // This runs for every id. The GameObject is renamed to the record id so the row can be
            // found by that id.
            SetItemIcon();
            guildMemberGameObejct.name = memberInfo.id.ToString();
            guildMemberGameObejct.SetActive(true);
        }

        private void SetItemIcon()
        {
            // Any ItemContainer on the item node is removed before its sprites are set directly.
            if (item.GetComponent<ItemContainer>() != null)
            {
                NGUITools.RemoveComponent<ItemContainer>(item);
            }
            UISprite sp_icon = NGUITools.FindInChild<UISprite>(item, "icon");
            sp_icon.SetCommon(memberInfo.icon);
            // The frame border and the background both use quality 3 whatever the record is.
            NGUITools.FindInChild<UISprite>(item, "pzk").spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBorder(3);
            NGUITools.FindInChild<UISprite>(item, "effect_background").spriteName = com.game.Public.UICommon.UIUtils.getItemFrameBg(3);
        }

        private void ButtonOnClick(GameObject go)
        {
            // Id 2 asks for confirmation, showing the price and currency name from the same record
            // the row displays. It sends Pray(3) only when the player confirms, and
            // "COSTVALUABLEGOLD" is passed as the alert's key.
            if (memberInfo.id == 2)
            {
                SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4605);
                string msg = string.Format("是否消耗{0}{1}进行捐献？", priceVo.diam[2], VoUtils.GetMoneyName((uint)priceVo.money));
                ConfirmMgr.Instance.ShowCommonAlert2(msg, "COSTVALUABLEGOLD", () =>
                {
                    Singleton<GuildMode>.Instance.Pray(3);
                });
            }
            else if (memberInfo.id == 3)
            {
                // Id 3 closes the guild view before changing scene.
                Singleton<GuildView>.Instance.CloseView();
                Singleton<MapMode>.Instance.changeScene(42000);
            }
            else if (memberInfo.id == 1)
            {
                // Id 1 only sends the request. This item does not change its own label here, so
                // the label changes on a later SetInfo.
                Singleton<GuildControl>.Instance.Request_31_78();
            }
        }

    }
}
