/*
 * Shows the Zork door boss lobby panel: a countdown to the next opening, one item per group 6
 * SysBossFight entry, and a follow toggle. Opening the panel sends Send_156_1. The reply reaches
 * ZorkDoorBossMode, whose UPDATE_INFO event makes UpdateView build the items. Update refreshes the
 * countdown and every item once per second, and BossRemindMode events keep the follow flag in
 * sync.
 */
using Com.Game.Module.Guild;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.u3d.bases.debug;
using com.game.module.test;
using com.game.utils;
using com.game.data;
using com.game.module.SystemData;
using com.game.Public.Confirm;
using com.game.Public.Rules;


using com.game.vo;
using com.game.manager;
using Com.Game.Module.BOSS;
namespace Com.Game.Module.BOSS
{
    public class ZorkDoorBossView : BaseView<ZorkDoorBossView>
    {
        private List<Item> itemList = new List<Item>();
        private UIGrid grid;
        private UILabel time;

        /// <summary>
        /// Time of the last once-per-second refresh in Update.
        /// </summary>
        private float downtime = Time.time;

        Button tog;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }
        public override bool IsLazyUI { get { return true; } }
        public override bool isDestroy
        {
            get { return false; }
        }
        public override int panelID
        {
            get
            {
                return 498;
            }
        }

        protected override void Init()
        {
            base.Init();
            grid = FindInChild<UIGrid>("grid");
            this.FindInChild<Button>("btn_wen").onClick = delegate(GameObject o)
            {
                RulesView.instance.ShowWindow(panelID);
            };
            tog = this.FindInChild<Button>("follow");
            tog.onClick = OnFocus;
            time = this.FindInChild<UILabel>("lab_time");
            time.text = string.Empty;
            // The grid stays hidden until the first info update arrives.
            grid.SetActive(false);
        }
        /// <summary>
        /// The flag child shows the current follow state. When it is off, the monster ids of all
        /// group 6 bosses are sent; when it is on, an empty list is sent. The flag itself changes
        /// later through BossRemindMode's event, not here.
        /// </summary>
        void OnFocus(GameObject go)
        {
            bool isFoucs = tog.FindChild("flag").activeSelf;
            List<SysBossFight> bossIds = BaseDataMgr.instance.GetItems<SysBossFight>(x => { return x.group == 6; });
            if (bossIds != null)
            {
                if (!isFoucs)
                {
                    List<uint> idList = new List<uint>();
                    foreach (SysBossFight boss in bossIds)
                    {
                        idList.Add(boss.monster);    
                    }
                    Singleton<BossRemindControl>.Instance.Request_136_2(6, 1, idList);
                }
                else
                {
                    Singleton<BossRemindControl>.Instance.Request_136_2(6, 1, new List<uint>());
                }
            }
        }
        private void UpdateView()
        {
            grid.SetActive(true);
            List<SysBossFight> bossList = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(o => { return o.group == 6; });
            // The loop reads bossList by row index, so it depends on GetGameObjList returning
            // bossList.Count rows.
            List<UnityEngine.GameObject> children = VoUtils.GetGameObjList(grid, bossList.Count);
            itemList.Clear();
            for (int i = 0; i < children.Count; i++)
            {
                var item = children[i].AddMissingComponent<Item>();
                item.UpdateData(bossList[i],i);
                itemList.Add(item);
            }

            UpdateTime();
            tog.FindChild("flag").SetActive_EX(Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.ZorkDoor, 0));
        }
        public override void Update()
        {
            // Runs only when more than one second has passed since the last refresh.
            if (Time.time - downtime > 1)
            {
                downtime = Time.time;
                UpdateTime();

                for (int i = 0; i < itemList.Count; i++)
                {
                    itemList[i].UdpateDownTime();
                }
            }
        }
        /// <summary>
        /// Counts the seconds until nextOpenTime by server time; for example, 1000 against a
        /// timestamp of 940 leaves 60. A negative value shows the opened text instead of a
        /// countdown.
        /// </summary>
        private void UpdateTime()
        {
            int downTime = (int)Singleton<ZorkDoorBossMode>.Instance.nextOpenTime - ServerTime.Instance.Timestamp;
            if (downTime < 0)
            {
                downTime = 0;
                this.time.text = "已开启";
            }
            else
            {
                this.time.text = TimeUtil.GetTimeHhmmss(downTime);
            }
        }
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            Singleton<ZorkDoorBossControl>.Instance.Send_156_1();
            tog.FindChild("flag").SetActive_EX(Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.ZorkDoor, 0));
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<ZorkDoorBossMode>.Instance.dataUpdated += DataUpdated;
            Singleton<BossRemindMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<ZorkDoorBossMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<BossRemindMode>.Instance.dataUpdated -= DataUpdated;
        }
        /// <summary>
        /// From ZorkDoorBossMode, only UPDATE_INFO rebuilds the items; from BossRemindMode, code 0
        /// refreshes the follow flag.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<ZorkDoorBossMode>.Instance)
            {
                switch (code)
                {
                    case ZorkDoorBossMode.UPDATE_INFO:
                        this.UpdateView();
                        break;
                }
            }
            else if (sender == Singleton<BossRemindMode>.Instance)
            {
                if(code==0)
                tog.FindChild("flag").SetActive_EX(Singleton<BossRemindMode>.Instance.GetFouceState(BossRemindMode.BossType.ZorkDoor, 0));

            }
            
        }
    }
}
