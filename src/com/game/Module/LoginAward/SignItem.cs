/*
 * Renders one day cell of the sign-in grid. Init caches the cell's child widgets once, guarded by
 * IsInitial. UpdateData fills the cell from a SysSignVo and asks LoginAwardMode whether the day is
 * signed and how it compares with the current sign day; from that it sets the sign button, click
 * targets, VIP tag, signed marks and glow. OnSign records the cell on LoginAwardView and asks the
 * mode to grant its day, and LoginAwardView calls setTagState to toggle the current-day glow.
 */
using UnityEngine;
using com.game.module.test;
using Proto;
using com.game.data;
using com.game.manager;
using com.game.utils;
using com.game.module.fight.arpg;




using com.game.consts;

namespace com.game.module.LoginAward
{
    public class SignItem : ItemRender
    {       
        ItemContainer item;
        UILabel dayLabel;
        GameObject outGlow;
        GameObject getTag;
        Button btnSign;
        SysSignVo data;
        UIToggle select;//点击事件
        UISprite selectBg;//反选时背景框
        UISprite selectFore;//选择时背景框
        UISprite tag;//奖品对应VIP等级
        GameObject go_flag;
        public GameObject go { get; private set; }//表现层实例化的游戏对象

        /// <summary>
        /// Returns at once if the cell is already initialised, so repeated calls do not look up its
        /// children again.
        /// </summary>
        public override void Init()
        {
            if (IsInitial)
            {
                return;
            }
            go = gameObject;
            item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(go,"item")).initContainer();
            dayLabel = NGUITools.FindInChild<UILabel>(go, "day");
            outGlow = NGUITools.FindChild(go, "outGlow");
            tag = NGUITools.FindInChild<UISprite>(go, "tag");
            getTag = NGUITools.FindChild(go, "getTag");
            btnSign = NGUITools.FindInChild<Button>(go, "btn_sign");
            select = NGUITools.FindInChild<UIToggle>(go, "select");
            selectBg = select.FindInChild<UISprite>("background");
            selectFore = select.FindInChild<UISprite>("hightlight");

            go_flag = NGUITools.FindChild(go, "flag");
        }
        public void SetActive(bool visible)
        {
            go.SetActive(visible);
        }

        /// <summary>
        /// The goods string is read as goods id then count, separated by a comma; both values are
        /// parsed without a format check.
        /// </summary>
        public override void UpdateData(object obj)
        {
            SysSignVo vo = obj as SysSignVo;
            data = vo;
            string strItem = StringUtils.GetValueString(vo.goods);
            string[] strItems = StringUtils.GetValueListFromString(strItem, ',');
            uint goodsId = uint.Parse(strItems[0]);
            int val = int.Parse(strItems[1]);
            item.setGoods(goodsId, 0,true);
            item.setItemCount((uint)val,true,false,false);
            item.updateGoodsSprite();

            bool tipsVisible = false;
            int day = vo.day;
            bool isSign = Singleton<LoginAwardMode>.Instance.IsSigned(day);

            // An unsigned day at or before SignDay shows the sign button. With SignDay 10, an
            // unsigned day 7 gets the make-up label and its cell body is not clickable. Day 10
            // gets the sign label, wires the item, the cell and the button to OnSign, and glows.
            // Any later day, or one already signed, hides the button.
            if (!Singleton<LoginAwardMode>.Instance.IsSigned(day) && Singleton<LoginAwardMode>.Instance.SignDay >= day)
            {
                btnSign.SetActive(true);
                btnSign.onClick = new UIWidgetContainer.VoidDelegate(OnSign);
                go_flag.SetActive_EX(false);
                if (day != Singleton<LoginAwardMode>.Instance.SignDay)
                { 
                    btnSign.label.text = "补签";
                    gameObject.GetComponent<Button>().onClick = null;
                }
                else
                { 
                    item.onClick = new UIWidgetContainer.VoidDelegate(OnSign);
                    gameObject.GetComponent<Button>().onClick = new UIWidgetContainer.VoidDelegate(OnSign);
                    btnSign.label.text = "签到";
                    tipsVisible = true;
                }
            }
            else
            {
                go_flag.SetActive_EX(false);
                gameObject.GetComponent<Button>().onClick = null;
                btnSign.SetActive(false);
            }
            // The tag is hidden when vip is 0; otherwise its sprite name uses vip - 1.
            tag.SetActive(vo.vip != 0);
            tag.spriteName = string.Format("mall_3{0}", vo.vip - 1);

            getTag.SetActive(isSign);
            if (isSign) 
            {
                selectFore.gameObject.SetActive_EX(true);
            }
            else
            {
                selectFore.gameObject.SetActive_EX(false);
            }
           
            // Signed days show a grayed icon and gray day-label color; the label text itself is
            // cleared.
            item.spriteIcon.IsGray = isSign;
            dayLabel.text = string.Empty;
            dayLabel.color = isSign ? ColorConst.GrayColor : ColorConst.Common_Color;
            outGlow.SetActive(tipsVisible);
        }
        /// <summary>
        /// 签到
        /// </summary>
        private void OnSign(GameObject go)
        {
            // The view records this cell before the request goes out, so it knows which cell
            // asked.
            Singleton<LoginAwardView>.Instance.currentSignItem = this;
            Singleton<LoginAwardMode>.Instance.ApplyGetSignAward((ushort)this.data.day);
        }

        public uint ItemCount
        {
            get
            {
                return item.itemCount();
            }
        }

        public uint GoodsId
        {
            get
            {
                return item.GoodsId;
            }
        }
        /// <summary>
        /// 当前格子金光
        /// </summary>
        public void setTagState(bool state,bool IsOpened)
        {
            outGlow.SetActive(state);
            if (state)
            {
                select.value = true;
            }
        }      
    }
}
