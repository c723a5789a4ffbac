/*
 * Shows up to three candidate goods as toggles with their appraised attributes, then marks and
 * preselects the one with the highest fight point. OpenView stores the list before opening,
 * because HandleAfterOpenView fills the slots from it through UpdateEquipList. Confirming with
 * nothing chosen shows a message. Otherwise the view closes and RequestCompose builds key/value
 * pairs from the list.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using com.net;
using com.game.vo;
using com.game.consts;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using UnityEngine;
using PropertyConst = Assets.Scripts.com.game.consts.PropertyConst;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    public class ComposeSelect : BaseView<ComposeSelect>
    {
        UIToggle tog1;
        UIToggle tog2;
        UIToggle tog3;

        Button cancel;
        Button sure;
        Button close;

        /// <summary>
        /// Parallel lists: indexes 0 to 2 match Grid/1 to Grid/3, the same index in togs, and the
        /// same index in the goods list.
        /// </summary>
        List<UILabel> attrsValue;
        List<UILabel> attrsName;
        List<GameObject> bg;

        /// <summary>
        /// 1-based choice set by OnCompose, where 0 means nothing is chosen.
        /// </summary>
        int selectIndex;

        List<PGoods> list;

        List<UIToggle> togs;

        UIGrid grid;

        public override string url
        {
            get { return "UI/Alchemy/Compose/ComposeSelect.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public void OpenView(List<PGoods> list)
        {
            this.list = list;

            base.OpenView();
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("Grid");

            togs = new List<UIToggle>();

            tog1 = FindInChild<UIToggle>("Grid/1");
            tog2 = FindInChild<UIToggle>("Grid/2");
            tog3 = FindInChild<UIToggle>("Grid/3");

            togs.Add(tog1);
            togs.Add(tog2);
            togs.Add(tog3);

            attrsValue = new List<UILabel>();
            attrsName = new List<UILabel>();
            bg = new List<GameObject>();

            for (int i = 1; i <= 3; i++)
            {
                attrsValue.Add(FindInChild<UILabel>(string.Format("Grid/{0}/value", i)));
                attrsName.Add(FindInChild<UILabel>(string.Format("Grid/{0}/value/Name", i)));
                bg.Add(FindChild(string.Format("Grid/{0}/bg", i)));
            }

            cancel = FindInChild<Button>("btn_cancel");
            sure = FindInChild<Button>("btn_sure");
            close = FindInChild<Button>("btn_close");

            cancel.onClick = close.onClick = delegate(GameObject o) { CloseView(); };
            sure.onClick = OnCompose;
        }

        void OnCompose(GameObject go)
        {           
            // Takes the first toggle, checked in order 1, 2, 3, that is both shown and on, so a
            // hidden toggle left on is ignored. Example: with tog1 hidden and tog2 on, the result
            // is 2.
            selectIndex = (tog1.gameObject.activeSelf && tog1.value) ? 1 : (tog2.gameObject.activeSelf && tog2.value) ? 2 : (tog3.gameObject.activeSelf && tog3.value) ? 3 : 0;
            if (selectIndex == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("ComposeSelect_100"));
            }
            else
            {
                CloseView();
                RequestCompose();
            }
        }

        void RequestCompose()
        {
            List<PKeyValue> items = new List<PKeyValue>();
            foreach (PGoods i in list)
            {
                PKeyValue o = new PKeyValue();
                // The key is 2 when RoleMode returns an equipment for the goods ID and 6 when it
                // returns null. The val is the goods ID.
                o.key = (uint)(RoleMode.Instance.getEquipById(i.id) == null ? 6 : 2);
                o.val = i.id;
                items.Add(o);
            }
        }

        public void UpdateEquipList()
        {
            // fight and index track the best score so far. Because the comparison is strict, ties
            // keep the earlier slot, and if no slot scores above 0 the first slot gets the tuijian
            // mark.
            uint fight = 0;
            int index = 0;
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            for (int i = 0; i < togs.Count; i++)
            {
                if (list.Count > i)
                {
                    // Only the first equip entry of each goods is read.
                    List<PEquipAppraise> aptr = list[i].equip[0].appraiseAttr;

                    attrsValue[i].text = aptr == null ? string.Empty : GoodsConst.getEquipAttrValue(aptr);
                    attrsName[i].text = aptr == null ? string.Empty : GoodsConst.getEquipAttrName(aptr);

                    // Hides the bg children named from 5 down to one above the attribute count.
                    // With 3 attributes, children 5 and 4 are hidden; with null, all five are
                    // hidden.
                    for (int j = 5; j > (aptr == null ? 0 : aptr.Count); j--)
                    {
                        bg[i].transform.Find(j.ToString()).gameObject.SetActive(false);
                    }

                    NGUITools.FindChild(attrsValue[i].gameObject, "tuijian").SetActive(false);

                    if (aptr != null)
                    {
                        // Values are summed per attribute type. For example, two entries of one
                        // type with values 10 and 15 count as 25.
                        dic.Clear();
                        foreach (PEquipAppraise j in aptr)
                        {
                            if (dic.ContainsKey((PropertyConst)j.type))
                            {
                                dic[(PropertyConst)j.type] += (int)j.val;
                            }
                            else
                            {
                                dic[(PropertyConst)j.type] = (int)j.val;
                            }
                        }
                        // The score uses the attribute type of the equipment's job and the
                        // player's level.
                        uint f = GoodsConst.CalcFightPoint(dic, VoUtils.getAttType(VoUtils.GetEquiptVo(list[i]).job), MeVo.instance.Level);
                        if (fight < f)
                        {
                            fight = f;
                            index = i;
                        }
                    }

                }
                else
                {
                    togs[i].SetActive(false);
                }
            }
            grid.Reposition();
            NGUITools.FindChild(attrsValue[index].gameObject, "tuijian").SetActive(true);
            // The tuijian mark was cleared on every filled slot in the loop and is set only on the
            // winner. Turning the winner's toggle on makes it OnCompose's choice unless the player
            // changes it.
            togs[index].value = true;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateEquipList();
        }
    }
}
