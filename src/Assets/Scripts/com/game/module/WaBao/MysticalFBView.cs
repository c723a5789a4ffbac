/*
 * Shows a panel for an NPC's instance with four parts: the current and maximum number of entrants,
 * up to twelve reward slots filled from a monster's drop table, a join button that changes scene,
 * and a countdown. The countdown appears only when the NPC is DiggerModle.Instance.myNpcId; after
 * ten seconds it closes the panel and calls AutoNext. OpenView(BaseDisplay) copies the NPC id and
 * counts from the display's NpcVo before the base open runs, so HandleAfterOpenView can draw them.
 * While the panel is registered, MapMode updates with code 1213 for the same NPC refresh the
 * entrant label, and Update drives the countdown.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Manager;
using UnityEngine;
using com.game.module.map;
using PCustomDataType;
using Object = UnityEngine.Object;
using com.game.sound;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.vo;
using com.game.consts;

 

namespace Assets.Scripts.com.game.module.WaBao
{
    /// <summary>
    /// The twelve reward slots are built once in Init; each later open only refills them.
    /// </summary>
    class MysticalFBView:BaseView<MysticalFBView>
    {
        #region 生命周期
        private UILabel currentLbl;
        private UILabel downTime;
        private UIGrid grid;
        private UIScrollView scrollView;
        private GameObject item;
        Button btn_join;
        private uint NpcId;
        private uint mapId;
        private uint bossId;
        List<ItemContainer> goodsList = new List<ItemContainer>();
        private uint pepole_max;
        /// <summary>
        /// Set only by OpenView and drawn on open; later updates from MapMode go straight to the
        /// label without changing this field.
        /// </summary>
        public uint pepole_curEnterNum;
        /// <summary>
        /// Time.time of the last countdown tick; Update compares against it so the countdown ticks
        /// at most once per second.
        /// </summary>
        float time = Time.time;
        /// <summary>
        /// Seconds left on the countdown, reset to 10 on every open and shown through the
        /// MysticalFBView_400 format.
        /// </summary>
        int  down = 10;
        public override string url
        {
            get { return "UI/Wabao/MysticalFBView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go)
            {
                CloseView();
            };
            FindInChild<UILabel>("title_2").text = string.Format("[925d3c]{0}[-]",LanguageManager.GetWord("MysticalFBView_100"));
            FindInChild<UILabel>("desc").text = string.Format("[ba926e]{0}[-]", LanguageManager.GetWord("MysticalFBView_200"));
            downTime = FindInChild<UILabel>("downTime");
            currentLbl = FindInChild<UILabel>("pepoleNum");
            btn_join = FindInChild<Button>("btn_join");
            btn_join.onClick = onClickJoin;
            grid = FindInChild<UIGrid>("content/grid");
            scrollView = FindInChild<UIScrollView>("content");
            item = FindChild("content/grid/item1");
            // The template keeps an ItemContainer but is hidden, so only its clones are seen in
            // the grid.
            item.name = "0000";
            ItemContainer temp = item.AddMissingComponent<ItemContainer>();
            temp.initContainer();
            item.SetActive(false);
            // Exactly 12 clones are made, so at most 12 drop entries can ever be shown; each is
            // named from the list count before it is added, giving 0000 to 0011.
            for (int i = 0; i < 12; i++)
            {
                GameObject go = NGUITools.AddChild(grid.gameObject, item);
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                go.name = string.Format("{0:D4}", goodsList.Count);
                temp = go.AddMissingComponent<ItemContainer>();
                temp = go.GetComponent<ItemContainer>();
                goodsList.Add(temp);
                go.SetActive(true);
            }
            // Reposition lays out the new children, and ResetPosition scrolls the view back to its
            // start.
            grid.Reposition();
            scrollView.ResetPosition();
        }
        protected override void HandleAfterOpenView()
        {
            // The countdown restarts on each open, so reopening for the own NPC gives a fresh ten
            // seconds.
            down = 10;
            time = Time.time;
            updateEnterNum(pepole_curEnterNum);
            updateItemIcon();
            // Update uses the same test, so the countdown is both shown and run only for the
            // player's own NPC.
            if (NpcId == DiggerModle.Instance.myNpcId)
            {
                NGUITools.SetActive(downTime, true);
                downTime.text = "[9d7354]" + string.Format( LanguageManager.GetWord("MysticalFBView_400"),down);
            }
            else
            {
                NGUITools.SetActive(downTime, false);
            }
        }
       public void OpenView(BaseDisplay display)
        {
            // display must be a ServerNpcDisplay whose vo is an NpcVo; with any other type the as
            // casts give null and the member reads below throw.
            ServerNpcDisplay p = display as ServerNpcDisplay;
            NpcId = (p.GetVo() as NpcVo).NpcId;
            ulong objId = display.GetVo().Id;
            pepole_curEnterNum = (p.GetVo() as NpcVo).currEnterNum;
            pepole_max = (p.GetVo() as NpcVo).enterNumMax;
            // The fields are filled before base.OpenView so that HandleAfterOpenView reads this
            // NPC's values.
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so DataHandlerParm only runs between the two calls.
            MapMode.Instance.dataUpdatedWithParam += DataHandlerParm;
        }
        public override void CancelUpdateHandler()
        {
            MapMode.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }
        private void DataHandlerParm(object sender, int code, object param)
        {
            // param is read as a uint array with the NPC id at index 0 and the new entrant count
            // at index 1; events for other NPCs are ignored.
            uint[] temp = param as uint[];
            if (code == 1213 && NpcId == temp[0])
            {
                updateEnterNum(temp[1]);
            }
        }
       //更新进入人数
      private void  updateEnterNum(uint curEnterNum)
        {
            // MysticalFBView_300 is filled with the current count and then the maximum, for
            // example 3 and then 10.
            string str = string.Format(LanguageManager.GetWord("MysticalFBView_300"), curEnterNum, pepole_max);
            currentLbl.text = string.Format("[9d7354]{0}[-]",str);
        }

       public override void Update()
       {
           // time is moved forward only on a tick, so a single frame gap of 2.5 seconds still
           // counts as one tick.
           if (Time.time - time >= 1)
           {
               if(NpcId == DiggerModle.Instance.myNpcId)
               {
                  time = Time.time;
                  down--;
                  downTime.text ="[9d7354]" + string.Format(LanguageManager.GetWord("MysticalFBView_400"), down);
                  // Example: after an open with down at 10, the tenth tick brings it to 0, which
                  // closes the panel and then asks DiggerModle to go on.
                  if (down == 0)
                  {
                      CloseView();
                      DiggerModle.Instance.AutoNext();
                  }
               }         
           }
       }
        /// <summary>
        /// 设置分享物品
        /// </summary>
        private void updateItemIcon()
        {

            SysMonsterVo bossdata = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossId);

            // goods_normal is split into entries. With three or more, one entry is picked by
            // MeVo.instance.job - 1, so job 1 uses entry 0; with fewer, entry 0 is used for every
            // job.
            string[] goods_normal_array = StringUtils.GetValueListFromString3(bossdata.goods_normal);

            int[][] arrNew;
            if (goods_normal_array.Length >= 3)
            {
                arrNew = StringUtils.GetArrayStringToInt2(goods_normal_array[MeVo.instance.job-1]);
            }
            else
            {
                arrNew = StringUtils.GetArrayStringToInt2(goods_normal_array[0]);
            }
           

            // Each parsed row becomes an item id and count pair.
            List<PKeyValue> dropMapNew=  getList(arrNew);

            // Higher colors come first; see sortList for the tie rule.
            dropMapNew.Sort(sortList);
            for (int i = 0; i < goodsList.Count; i++)
            {
                ItemContainer item = goodsList[i];
                // Slots past the number of drop entries are hidden; for example, 5 entries fill
                // slots 0 to 4 and hide slots 5 to 11.
                if (dropMapNew.Count > i)
                {
                    uint key = dropMapNew[i].key;
                    // Equipment and ordinary items keep their name and color in different data
                    // tables, so the id decides which table is read.
                    bool isEquip = GoodsConst.IsEquip(key);
                    ItemManager.Instance.InitItem(item, key,isEquip ? ItemType.EQUIP:ItemType.ITEM);
                    item.GoodsId = key;
                    if (isEquip)
                    {
                        SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(key);
                        NGUITools.FindInChild<UILabel>(item.gameObject, "name").text =
                            ColorUtils.GetEquipColor(equipVo.color, equipVo.name);
                    }
                    else
                    {
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(key);
                        NGUITools.FindInChild<UILabel>(item.gameObject, "name").text =
                            ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
                    }
                    item.setTipsActive(true); //开启预览框的显示
                    item.setGoods(item.GoodsId); //先初始化物品属性
                    item.updateGoodsSprite();  //更新图标
                    item.setItemCount(dropMapNew[i].val);  //更新物品数量
                }
                else
                {
                    goodsList[i].SetActive(false);
                }
            }
  
        }

        private void onClickJoin(GameObject go)
        {
            // Enters the instance by changing to mapId and passing the NPC id along.
            MapMode.Instance.changeScene(mapId, false, 0, 0, NpcId);
        }

        /// <summary>
        /// Each row needs at least two values: index 0 is the id and index 1 the count, and any
        /// further values are ignored.
        /// </summary>
        private List<PKeyValue> getList(int[][] itemArray)
        {
            List<PKeyValue> items = new List<PKeyValue>();

            for (int i = 0; i < itemArray.Length; i++)
            {
                PKeyValue pgoods = new PKeyValue();
                pgoods.key = (uint)itemArray[i][0];
                pgoods.val = (uint)itemArray[i][1];
                items.Add(pgoods);
            }
            return items;
        }
        /// <summary>
        /// Comparator for List.Sort in which higher color sorts first and, at equal color,
        /// equipment comes before items. For example, an item of color 4 comes before equipment of
        /// color 3, and equipment of color 3 comes before an item of color 3. Ties return 0, and
        /// List.Sort is not stable, so tied entries may change order.
        /// </summary>
        private int sortList(PKeyValue a, PKeyValue b)
        {
            int colorA = 0;
            bool isEquipA = false;
            if (GoodsConst.IsEquip(a.key))
            {
                isEquipA = true;
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(a.key);
                colorA = vo.color;
            }
            else
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(a.key);
                colorA = vo.color;
            }

            int colorB = 0;
            bool isEquipB = false;

            if (GoodsConst.IsEquip(b.key))
            {
                isEquipB = true;
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(b.key);
                colorB = vo.color;
            }
            else
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(b.key);
                colorB = vo.color;
            }

            if (colorA > colorB)
                return -1;
            if (colorA < colorB)
                return 1;

            if (isEquipA && !isEquipB)
                return -1;
            if (isEquipB && !isEquipA)
                return 1;
            return 0;
        }
        #endregion
    }
}
