/*
 * Lists family red packets in a scrollable NGUI grid and reuses row objects between refreshes. On
 * open, the view asks RedPacketControl for the packet pool. When RedPacketMode then raises code 1,
 * the scroll view resets and UpdateRedPacketPool matches the RedPacket row wrappers to the list
 * under key 1 of poolList, cloning the template row as needed and hiding spare rows. Each row's
 * button acts according to the packet's state: deliver, snatch or open a details view. The record
 * and deliver buttons open their own views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.sound;
using Assets.Scripts.com.game.module.RedPacket;
using com.game.consts;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族红包
    /// </summary>
    public class GuildRedPacketView : BaseView<GuildRedPacketView>
    {
        /// <summary>
        /// World is 1, so by implicit increment Family is 2 and Marry is 3.
        /// </summary>
        public enum RedPacketType
        {
            World = 1,
            Family,
            Marry,
        }
        UIGrid grid;
        Button btn_record;//记录
        Button btn_mine;//我的
        Button btn_deliver;//发红包
        /// <summary>
        /// Row wrappers where entry i wraps the grid child named i, with entry 0 wrapping packet_0.
        /// The list only ever grows; rows past the current packet count are hidden, not removed.
        /// </summary>
        List<RedPacket> RedPacketPool;
        GameObject packet_0;
        GameObject packets;
        GameObject none;
        UIScrollView scrollView;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return base.isDestroy;
            }
        }

        /// <summary>
        /// 初始化窗窗口
        /// </summary>
        protected override void Init()
        {
            packets = FindChild("ScrollView/grid");
            scrollView = FindInChild<UIScrollView>("ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(packets, null);
            packet_0 = FindChild("ScrollView/grid/0");
            btn_record = FindInChild<Button>("btn_record");
            btn_record.onClick = OnRecord;
            btn_deliver = FindInChild<Button>("btn_deliver");
            btn_deliver.onClick = OnDeliver;
            RedPacketPool = new List<RedPacket>();
            none = FindChild("none");
        }

        /// <summary>
        /// Must be called with i equal to RedPacketPool.Count so that a list index matches its
        /// child's name. Index 0 uses the template row itself. Any other index reuses a child
        /// already named i if the grid has one, and otherwise clones packet_0 under the grid and
        /// renames the clone.
        /// </summary>
        private void InitRedPacketPoolByIndex(int i)
        {
            GameObject go;
            if (i == 0)
            {
                go = packet_0;
            }
            else
            {
                go = NGUITools.FindChild(packets, i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(packets, packet_0);
                    go.name = i.ToString();
                }
            }
            RedPacketPool.Add(new RedPacket().InitRedPacket(go));
        }

        void OnRecord(GameObject go)
        {
            RecordView.Instance.OpenView();
        }

        void OnDeliver(GameObject go)
        {
            // The second argument, 2, has the same value as RedPacketType.Family and as the type
            // that OnBtn passes to DeliverRedPacket.
            DeliverView.Instance.OpenView(0, 2);
        }

        protected override void HandleAfterOpenView()
        {
            // Only the request is sent here. The list is drawn later, when the model raises code
            // 1.
            RedPacketControl.Instance.RequestForRedPacketPoolMsg();
            base.HandleAfterOpenView();
        }

        public override void RegisterUpdateHandler()
        {
            RedPacketMode.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            RedPacketMode.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    // The scroll position is reset before the rows are rebuilt, so a refreshed
                    // list starts from the top.
                    scrollView.ResetPosition();
                    UpdateRedPacketPool();
                    break;
            }
        }

        void UpdateRedPacketPool()
        {
            // The list stored under key 1 of poolList is the one shown here and the one OnBtn
            // searches. When it is empty, the "none" placeholder replaces the grid.
            int length = RedPacketMode.Instance.poolList[1].Count;
            if (length == 0)
            {
                none.SetActive(true);
                packets.SetActive(false);
            }
            else
            {
                none.SetActive(false);
                packets.SetActive(true);
                // The pool grows one wrapper at a time up to the packet count. For example, 5
                // packets with 3 wrappers adds entries 3 and 4.
                while (length > RedPacketPool.Count)
                {
                    InitRedPacketPoolByIndex(RedPacketPool.Count);
                }
                // This loop reuses length as its counter to hide the surplus. For example, 2
                // packets with 5 wrappers hides entries 2, 3 and 4. Because the loop has advanced
                // length, it is read again below.
                for (; length < RedPacketPool.Count; length++)
                {
                    RedPacketPool[length].SetActive(false);
                }
                length = RedPacketMode.Instance.poolList[1].Count;
                for (int i = 0; i < length; i++)
                {
                    // SetRedPacket re-activates its row, so rows hidden by an earlier, shorter
                    // list appear again.
                    RedPacketPool[i].SetRedPacket(RedPacketMode.Instance.poolList[1][i]);
                }
                // Reposition runs after all activation changes so the grid lays out only the
                // visible rows.
                grid.Reposition();
            }
        }

        /// <summary>
        /// 红包类 军团
        /// </summary>
        class RedPacket
        {
            public UILabel name;
            public UILabel desc;
            public UILabel amount;
            public UISprite bg;
            public UISprite icon;
            public UISprite btnSprite;
            public byte num = 1;
            Button btn;
            /// <summary>
            /// An id of 0 means the row has not been filled yet, and OnBtn ignores clicks on it.
            /// </summary>
            uint id;
            /// <summary>
            /// Before the first fill, state 3 makes the button behave as the view action.
            /// </summary>
            byte state = 3;
            GameObject go;

            public RedPacket InitRedPacket(GameObject go)
            {
                this.go = go;
                name = NGUITools.FindInChild<UILabel>(go, "name");
                desc = NGUITools.FindInChild<UILabel>(go, "desc");
                amount = NGUITools.FindInChild<UILabel>(go, "amount");
                bg = NGUITools.FindInChild<UISprite>(go, "bg");
                icon = NGUITools.FindInChild<UISprite>(go, "icon");
                btnSprite = NGUITools.FindInChild<UISprite>(go, "btn");
                btn = NGUITools.FindInChild<Button>(go, "btn");
                btn.onClick = OnBtn;
                return this;
            }

            public void SetActive(bool isActive)
            {
                go.SetActive(isActive);
            }

            void OnBtn(GameObject go)
            {
                // State 1 delivers the packet, but only while its id is still in the shown list.
                // State 2 snatches it unless the remaining count is 0 or less. State 3 opens
                // CheckView. Any other state does nothing.
                if (id == 0) return;
                switch (state)
                {
                    case 1://元宝发送
                        PCustomDataType.PRedPacketSimple packet = RedPacketMode.Instance.poolList[1].Find(o => o.id == id);
                        if (packet != null)
                        {//家族红包
                            RedPacketControl.Instance.DeliverRedPacket(2, id, 0, 0, 0, string.Empty);
                        }
                        break;
                    case 2:
                        if (RedPacketMode.Instance.remainTimes <= 0)
                        {
                            MessageManager.Show("今日次数已用完");
                            return;
                        }
                        RedPacketControl.Instance.SnatchRedPacket(id);
                        break;
                    case 3:
                        CheckView.Instance.OpenView(id, 3);
                        break;
                }
            }

            public void SetRedPacket(PCustomDataType.PRedPacketSimple packet)
            {
                name.text = packet.senderName;
                desc.text = packet.content;
                amount.text = packet.money.ToString();
                id = packet.id;
                state = packet.state;
                // A moneyType of 1 selects icon type 1. Any other value, including 0, selects type
                // 2.
                int index = packet.moneyType == 1 ? 1 : 2;
                icon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)index);
                // A state outside 1 to 3 leaves whatever sprites the row showed before.
                SetSprite(packet.state);
                go.SetActive(true);
            }

            void SetSprite(byte state)
            {
                switch (state)
                {
                    case 1:
                        bg.spriteName = "img_hongbao_1";
                        btnSprite.spriteName = "btn_fa";
                        break;
                    case 2:
                        bg.spriteName = "img_hongbao_1";
                        btnSprite.spriteName = "btn_qiang";
                        break;
                    case 3:
                        bg.spriteName = "img_hongbao_2";
                        btnSprite.spriteName = "btn_chakan";
                        break;
                }
            }
        }
    }
}
