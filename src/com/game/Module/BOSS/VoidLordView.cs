/*
 * Shows the Void Lord boss panel, driven by one SysBossFight row of group 3 that Init picks and
 * that supplies the boss, the time list, the reward preview and the map to enter. Init wires the
 * buttons and builds the reward slots, and must run before UpdateInfo, which reuses them. Opening
 * the view asks VoidLordMode for data, opens the ranking list and fills the panel at once from
 * VoidLordMode's info. The attempt label is refreshed again when the mode raises UPDATE_START.
 * Closing closes the ranking list, and Destroy clears it.
 */
namespace Com.Game.Module.BOSS
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.Rules;
    using com.game.utils;
    using com.game.vo;
    using com.u3d.bases.display.character;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class VoidLordView : BaseView<VoidLordView>
    {
        private UILabel leftNum;
        private UILabel lab_name;
        private Button btnStart;
        private Button btn_rank;
        private SysBossFight info;
        private GameObject m_ModePoint;
        private List<ItemContainer> m_RewIClist;
        private GameObject m_RewItemObj;
        private UIGrid m_CopyGrid;
        private UIGrid m_RewardGrid;
        private GameObject m_RewardItemObj;
        private UILabel lab_time;
        private GameObject topList;
        private MonsterDisplay m_Model;

        public override int panelID
        {
            get
            {
                return 0x195;
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<VoidLordMode>.Instance.GetInfo();
            Singleton<VoidTopListView>.Instance.OpenView();
            this.UpdateInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<VoidTopListView>.Instance.CloseView();
        }

        protected override void Init()
        {
            this.FindInChild<Button>("rule").onPress = (go, state) => RulesView.instance.ShowWindow(this.panelID, null);
            this.m_ModePoint = base.FindChild("modexpoint");
            // Find keeps the first group-3 row, so only one such row is ever used by this panel.
            this.info = BaseDataMgr.instance.GetDataListByType<SysBossFight>().Find(r => r.group == 3);
            this.FindInChild<Button>("btn_close").onClick = o => this.CloseView();
            this.lab_name = this.FindInChild<UILabel>("bossName");
            this.leftNum = this.FindInChild<UILabel>("leftTime");
            this.btnStart = this.FindInChild<Button>("btn_start");
            // With no attempts left the player must confirm first, and the scene change runs only
            // from the confirm callback; otherwise the map in info is entered at once.
            this.btnStart.onClick = o => {
                if (Singleton<VoidLordMode>.Instance.info.remainTimes == 0)
                {
                    ConfirmMgr.Instance.ShowCommonAlert("次数不足将不会获得奖励，是否进入？", null, delegate {
                        Singleton<MapMode>.Instance.changeScene(this.info.map, true, 0f, 0f, 0, null, false, false, true);
                    }, string.Empty, null, string.Empty, 0, null);
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(this.info.map, true, 0f, 0f, 0, null, false, false, true);
                }
            };
            this.topList = base.FindChild("topList");
            // Both handlers only toggle topList, which is also the object VoidTopListView is bound
            // to below.
            NGUITools.FindInChild<UIWidgetContainer>(this.topList, "mask").onClick = o => this.topList.SetActive(false);
            this.btn_rank = this.FindInChild<Button>("btn_rank");
            this.btn_rank.onClick = o => this.topList.SetActive(true);
            this.m_RewIClist = new List<ItemContainer>();
            this.m_RewardGrid = this.FindInChild<UIGrid>("scrollview/grid");
            this.lab_time = this.FindInChild<UILabel>("time");
            // Slots come from grid children named "0" to "7". After the loop m_RewardItemObj is
            // left on child "7", and UpdateInfo clones it when a drop list has more than eight
            // entries.
            for (int i = 0; i < 8; i++)
            {
                this.m_RewardItemObj = NGUITools.FindChild(this.m_RewardGrid.gameObject, i.ToString());
                this.m_RewIClist.Add(NGUITools.AddMissingComponent<ItemContainer>(this.m_RewardItemObj).initContainer());
            }
            // The list view is bound to this panel's topList only the first time, and starts
            // hidden until the rank button is pressed.
            if (Singleton<VoidTopListView>.Instance.gameObject == null)
            {
                Singleton<VoidTopListView>.Instance.gameObject = base.FindChild("topList");
                Singleton<VoidTopListView>.Instance.gameObject.SetActive(false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler; removing a new delegate instance works
            // because delegates for the same method and target compare equal.
            Singleton<VoidLordMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateBossHandler);
        }

        private void UpdateBossHandler(object sender, int code)
        {
            // Only UPDATE_START is handled, and only the attempt label changes; name, times and
            // rewards are set by UpdateInfo alone.
            if (code == Singleton<VoidLordMode>.Instance.UPDATE_START)
            {
                this.leftNum.text = "剩余次数" + Singleton<VoidLordMode>.Instance.info.remainTimes + "/" + Singleton<VoidLordMode>.Instance.info.maxTimes;
            }
        }

        private void DisposeMode()
        {
            if (this.m_Model != null)
            {
                this.m_Model.Dispose();
            }
            this.m_Model = null;
        }

        private void LoadMode()
        {
            this.DisposeMode();
            MonsterVo vo = new MonsterVo();
            vo.Type = 400;
            vo.monsterId = this.info.monster;
            vo.Name = "monster";
            vo.CurHp = 0x186a0L;
            int num = vo.SysMonsterVO.model_radio;
            this.m_Model = DisplayCreater.CreateMonster(vo, false, null);
            this.m_Model.AddToUINode(this.m_ModePoint.transform, Vector3.zero, (80 * num) * 0.01f, 180, -1, null, 0x159, 0, null);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<VoidLordMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateBossHandler);
        }

        public override void Destroy()
        {
            Singleton<VoidTopListView>.Instance.Clear();
        }

        private void UpdateInfo()
        {
            // This record is looked up by info.monster and supplies the name and the time list
            // shown below.
            SysBossFight vo = BaseDataMgr.instance.GetDataById<SysBossFight>(this.info.monster);
            this.leftNum.text = "剩余次数" + Singleton<VoidLordMode>.Instance.info.remainTimes + "/" + Singleton<VoidLordMode>.Instance.info.maxTimes;
            this.lab_name.text = vo.name;
            // time is a bracketed comma list of HHMM numbers: "[1200,1830]" loses its brackets to
            // "1200,1830" and splits into two entries. uint.Parse throws on any entry that isn't a
            // number, including an empty one.
            string[] strArray2 = vo.time.Replace('[', ' ').Trim().Replace(']', ' ').Trim().Split(new char[] { ',' });
            uint[] numArray = new uint[strArray2.Length];
            this.lab_time.text = string.Empty;
            for (int j = 0; j < strArray2.Length; j++)
            {
                numArray[j] = uint.Parse(strArray2[j]);
            }
            // Each value becomes hour and minute by /100 and %100, one per line: 1830 gives
            // "18:30", 900 gives "9:00", 905 gives "9:05".
            for (int i = 0; i < numArray.Length; i++)
            {
                this.lab_time.text = this.lab_time.text + (numArray[i] / 100) + ":" + ((((numArray[i] % 100) == 0) ? "00" : ((numArray[i] % 100)).ToString("00")) + "\n");
            }
            // All slots are hidden first so that slots beyond the current drop list stay hidden.
            using (List<ItemContainer>.Enumerator enumerator = this.m_RewIClist.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ItemContainer current = enumerator.Current;
                    current.gameObject.SetActive(false);
                }
            }
            // Only the first show_reward id is previewed, and only the first value of each drop
            // entry is used, as the goods id.
            uint[][] dropVo = BaseDataMgr.instance.GetDropVo(this.info.show_reward[0]).drop_list;
            for (int k = 0; k < dropVo.Length; k++)
            {
                ItemContainer component;
                // Existing slots are reused by index; extra ones are cloned from the template and
                // kept in m_RewIClist for later calls.
                if (k < this.m_RewIClist.Count)
                {
                    component = this.m_RewIClist[k];
                }
                else
                {
                    GameObject gameObj = NGUITools.AddChild(this.m_RewardGrid.gameObject, this.m_RewardItemObj);
                    component = NGUITools.AddMissingComponent<ItemContainer>(gameObj).initContainer();
                    this.m_RewIClist.Add(component);
                }
                component.gameObject.SetActive(true);
                component.setGoods(dropVo[k][0], 0, true);
                component.updateGoodsSprite();
            }
        }
    }
}
