/*
 * Shows a two-tab list of red packets from RedPacketMode and lets the player send, grab or inspect
 * each one. OpenView(type) stores the tab in openType, and HandleAfterOpenView asks
 * RedPacketControl for the packet pools. A code 1 update from RedPacketMode then switches on the
 * toggle for that tab. A toggle turning on runs MenuChange, which reads the tab number from the
 * toggle's name and rebuilds the list. Rows are pooled RedPacket wrappers over grid children; the
 * pool grows by cloning the first row, and spare rows are hidden rather than destroyed. openType
 * indexes both the toggle array and RedPacketMode.poolList after subtracting one.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;
using com.game.consts;

namespace Assets.Scripts.com.game.module.RedPacket
{
    public class RedPacketView:BaseView<RedPacketView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override string url
        {
            get { return "UI/RedPacket/RedPacketView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return base.isDestroy; }
        }
        /// <summary>
        /// Current tab, counted from 1: 1 uses tog_menu[0] and poolList[0], and 2 uses tog_menu[1]
        /// and poolList[1]. The values match RedPacketType.
        /// </summary>
        private byte openType = 1;

        private UIGrid grid;
        private UIToggle[] tog_menu = new UIToggle[2];
        private Button btn_record;
        private Button btn_mine;
        private Button btn_deliver;
        /// <summary>
        /// Row wrappers in grid order, where entry i wraps the child named i and entry 0 wraps
        /// packet_0. The list only ever grows.
        /// </summary>
        private List<RedPacket> RedPacketPool;

        /// <summary>
        /// Template row already in the grid; it serves as row 0 and is cloned for every further
        /// row.
        /// </summary>
        private GameObject packet_0;
        private GameObject packets;
        private GameObject none;
        private UIScrollView scrollView;
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = o => CloseView();
            packets = FindChild("ScrollView/grid");
            scrollView = FindInChild<UIScrollView>("ScrollView");
            grid = NGUITools.FindInChild<UIGrid>(packets);
            packet_0 = FindChild("ScrollView/grid/0");
            btn_record = FindInChild<Button>("btn_record");
            btn_record.onClick = OnRecord;
            btn_mine = FindInChild<Button>("btn_mine");
            btn_mine.onClick = OnMine;
            btn_deliver = FindInChild<Button>("btn_deliver");
            btn_deliver.onClick = OnDeliver;

            RedPacketPool = new List<RedPacket>();
            tog_menu[0] = FindInChild<UIToggle>("menu/1");
            tog_menu[0].onStateChange = MenuChange;
            tog_menu[1] = FindInChild<UIToggle>("menu/2");
            tog_menu[1].onStateChange = MenuChange;
            none = FindChild("none");
        }

        /// <summary>
        /// Both tab toggles share this handler, and only a toggle turning on refreshes the list, so
        /// one tab switch rebuilds once.
        /// </summary>
        private void MenuChange(bool state)
        {
            if (state)
            {
                // The toggle objects are named 1 and 2, so the name parses straight into openType.
                openType = byte.Parse(UIToggle.current.name);
                scrollView.ResetPosition();
                UpdateRedPacketPool();
            }
        }


        /// <summary>
        /// Wraps the grid child for row i and appends it, so callers must pass i equal to
        /// RedPacketPool.Count to keep list index and child name in step. A child already named i
        /// is reused before a new clone of packet_0 is made.
        /// </summary>
        private void InitRedPacketPoolByIndex(int i)
        {
            GameObject goPacket;
            if (i == 0)
            {
                goPacket = packet_0;
            }
            else
            {
                goPacket = NGUITools.FindChild(packets, i.ToString());
                if (goPacket == null)
                {
                    goPacket = NGUITools.AddChild(packets, packet_0);
                    goPacket.name = i.ToString();
                }
            }
            RedPacketPool.Add(new RedPacket().InitRedPacket(goPacket));
        }

        private void OnRecord(GameObject go)
        {
            Singleton<RecordView>.Instance.OpenView();
        }

        private void OnMine(GameObject go)
        {
        }

        /// <summary>
        /// The family tab needs a guild: with openType 2 and guildId 0 it shows a message and opens
        /// nothing. Otherwise DeliverView opens with 0 and the current tab.
        /// </summary>
        private void OnDeliver(GameObject go)
        {
            //判断是否有家族
            if (Singleton<RedPacketView>.Instance.openType == 2 && MeVo.instance.guildId == 0)
            {
                MessageManager.Show("请先加入家族");
                return;
            }
            Singleton<DeliverView>.Instance.OpenView(0,Singleton<RedPacketView>.Instance.openType);
        }
        /// <summary>
        /// Sets the tab before opening, so that the later pool request and code 1 update select
        /// this tab.
        /// </summary>
        public void OpenView(RedPacketType type)
        {
            openType = (byte) type;
            OpenView();
        }
        /// <summary>
        /// Requests the pools on every open; the list is filled only when RedPacketMode reports
        /// back.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<RedPacketControl>.Instance.RequestForRedPacketPoolMsg();
            base.HandleAfterOpenView();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated += DataUpdate;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RedPacketMode>.Instance.dataUpdated -= DataUpdate;
        }

        /// <summary>
        /// Only code 1 is handled. It selects the toggle for openType (1 gives tog_menu[0]) and so
        /// leads to the list refresh.
        /// </summary>
        private void DataUpdate(object sender, int code)
        {
            switch (code)
            {
                case 1:
                    tog_menu[openType - 1].ForceSetValueTrue();
                    break;
            }
        }

        /// <summary>
        /// Sizes the visible rows to the current tab's pool. With an empty pool it shows the none
        /// placeholder, hides the grid and leaves the rows as they were. With 5 packets and 2
        /// pooled rows, rows 2 to 4 are created; with 2 packets and 5 rows, rows 2 to 4 are hidden.
        /// Each of the first count rows is then filled, which also activates it, and the grid is
        /// repositioned after the visibility changes.
        /// </summary>
        private void UpdateRedPacketPool()
        {
            int count = Singleton<RedPacketMode>.Instance.poolList[openType - 1].Count;
            if (count == 0)
            {
                none.SetActive(true);
                packets.SetActive(false);
                return;
            }
            none.SetActive(false);
            packets.SetActive(true);
            while (count > RedPacketPool.Count)
            {
                InitRedPacketPoolByIndex(RedPacketPool.Count);
            }
            for (int i = count; i < RedPacketPool.Count; i++)
            {
                RedPacketPool[i].SetActive(false);
            }
            count = Singleton<RedPacketMode>.Instance.poolList[openType-1].Count;
            for (int i = 0; i < count; i++)
            {
                RedPacketPool[i].SetRedPacket(Singleton<RedPacketMode>.Instance.poolList[openType - 1][i]);
            }
            grid.Reposition();
        }

        /// <summary>
        /// One list row: it caches the row's labels, sprites and button, and acts on a button click
        /// according to the packet state set in SetRedPacket.
        /// </summary>
        private class RedPacket
        {            
            public UILabel name;
            public UILabel desc;
            public UILabel amount;
            public UISprite bg;
            public UISprite icon;
            public UISprite btnSprite;
            private Button btn;

            /// <summary>
            /// Packet id from the last SetRedPacket call. It stays 0 until then, and clicks are
            /// ignored while it is 0.
            /// </summary>
            private uint id;

            private GameObject go;
            /// <summary>
            /// Packet state from the server: 1 shows a send button, 2 a grab button and 3 a view
            /// button.
            /// </summary>
            private byte state = 3;
            public byte num = 1;

            /// <summary>
            /// Must run before SetRedPacket or SetActive, since both use the cached children. It
            /// returns the row itself so it can be created and added to the pool in one expression.
            /// </summary>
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

            /// <summary>
            /// Reads the tab through the view singleton. State 1 runs the same guild check as the
            /// deliver button, then calls DeliverRedPacket with the tab and id, but only if the id
            /// is still in that tab's pool. State 2 grabs the packet if RedPacketMode.remainTimes
            /// is above zero and otherwise shows a limit message. State 3 opens CheckView with the
            /// id and 3, and other states do nothing.
            /// </summary>
            private void OnBtn(GameObject go)
            {
                if (id == 0) return;
                switch (state)
                {
                    case 1:
                        if (Singleton<RedPacketView>.Instance.openType == 2 && MeVo.instance.guildId == 0)
                        {
                            MessageManager.Show("请先加入家族");
                            return;
                        }
                        PCustomDataType.PRedPacketSimple p =
                            Singleton<RedPacketMode>.Instance.poolList[Singleton<RedPacketView>.Instance.openType - 1].
                                Find(o => o.id == id);
                        if (p != null)
                            Singleton<RedPacketControl>.Instance.DeliverRedPacket(
                                Singleton<RedPacketView>.Instance.openType, id, 0, 0, 0,string.Empty);
                        break;
                    case 2:
                        if (Singleton<RedPacketMode>.Instance.remainTimes <= 0)
                        {
                            MessageManager.Show("今日次数已用完");
                            return;
                        }
                        Singleton<RedPacketControl>.Instance.SnatchRedPacket(id);
                        break;
                    case 3:
                        Singleton<CheckView>.Instance.OpenView(id,3);
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Copies the packet into the row and makes the row visible. moneyType 1 keeps the type
            /// 1 currency icon, and any other value uses type 2.
            /// </summary>
            public void SetRedPacket(PCustomDataType.PRedPacketSimple packet)
            {
                name.text = packet.senderName;
                desc.text = packet.content;
                amount.text = packet.money.ToString();
                id = packet.id;
                state = packet.state;
                int moneyType = packet.moneyType == 1 ? 1 : 2;
                icon.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType) moneyType);

                SetSprite(packet.state);
                go.SetActive(true);
            }

            /// <summary>
            /// A state other than 1 to 3 leaves the row's sprites as they were.
            /// </summary>
            private void SetSprite(byte state)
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
                    case 3 :
                        bg.spriteName = "img_hongbao_2";
                        btnSprite.spriteName = "btn_chakan";
                        break;

                }
            }
        }

        /// <summary>
        /// The values match openType, so a type can be cast straight into it.
        /// </summary>
        public enum RedPacketType
        {
            World = 1,
            Family=2,
            Marry= 3,
        }
    }    
}
