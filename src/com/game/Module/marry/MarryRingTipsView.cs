/*
 * Fills the marriage ring tips panel from MarryMode's ring state. With no ring (ring id 0) it
 * shows the empty panel and previews the level 1 ring; otherwise it shows the vows panel with the
 * current ring level and both oaths. The ring name and icon come from the ringDic row for that
 * level. RingAttr then writes property names into lab_pro and their values into lab_value one line
 * at a time, so the two labels stay aligned row for row. The marry button closes the panel and
 * opens UI guide 462.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.marry
{
    public class MarryRingTipsView : BaseView<MarryRingTipsView>
    {
        UILabel lab_name;
        UILabel lab_lvl;
        UISprite go_item;
        UILabel lab_pro;
        UILabel lab_value;
        UILabel lab_my;
        UILabel lab_love;
        Button btn_marry;

        public override string url
        {
            get
            {
                return "UI/Marry/MarryRingTipsView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        GameObject none;
        GameObject promise;
        protected override void Init()
        {
            this.lab_lvl = this.FindInChild<UILabel>("lab_lv");
            this.lab_name = this.FindInChild<UILabel>("lab_name");
            this.go_item = this.FindInChild<UISprite>("item/background");
            this.lab_pro = this.FindInChild<UILabel>("panel/table/baseAttr/lab");
            this.lab_value = this.FindInChild<UILabel>("panel/table/baseAttr/value");
            this.lab_my = this.FindInChild<UILabel>("promise/lab_my");
            this.lab_love = this.FindInChild<UILabel>("promise/lab_love");
            this.btn_marry = this.FindInChild<Button>("btn_marry");
            none = FindChild("none");
            promise= FindChild("promise");
            this.btn_marry.onClick = delegate (GameObject o)
            {
                CloseView();
                UIGuideConst.openByUIGuideID(462, null);
            };
        }

        protected override void HandleAfterOpenView()
        {
            ushort lvl=0;
            if (Singleton<MarryMode>.Instance.ringInfo.id == 0)
            {
                none.SetActive(true);
                promise.SetActive(false);
                btn_marry.SetActive(false);
                lvl = 1;
            }
            else
            {
                promise.SetActive(true);
                none.SetActive(false);
                btn_marry.SetActive(false);

                lvl = Singleton<MarryMode>.Instance.ringInfo.level;
            }

            lab_lvl.text = "LV." + lvl;

            // Assumes ringDic holds a row whose lvl equals the chosen level; that same row
            // supplies both the name and the icon.
            var temp = Singleton<MarryMode>.Instance.ringDic.Find((o) => o.lvl == lvl);
            lab_name.text = temp.name;

            lab_love.text = Singleton<MarryMode>.Instance.ringInfo.oathB;
            lab_my.text = Singleton<MarryMode>.Instance.ringInfo.oathA;

            go_item.SetItemIcon(temp.icon);
            RingAttr();
        }


        void RingAttr()
        {
            // AllAttr is flattened into key/value pairs in dictionary enumeration order; the loop
            // below relies on that order, since a special property's two values are read from
            // adjacent entries.
            Dictionary<PropertyConst, int> dic=Singleton<MarryMode>.Instance.AllAttr();
            List<PKeyValue> list = new List<PKeyValue>();
             int count =0;
            foreach (var item in dic)
            {
                PKeyValue va = new PKeyValue();
                va.key = (uint)item.Key;
                va.val = (uint)item.Value;

                list.Add(va);
                count++;
            }

            // Each row of item 100501's attribute string is parsed as [propertyKey, value]; only
            // the keys are compared below to choose how a property is printed.
            int[][] arr =BaseDataMgr.instance.GetDataById<SysItemVo>(100501).attr.GetArrayStringToInt2();

            List<PKeyValue> ret = new List<PKeyValue>();

            for (int j = 0; j < arr.Length; j++)
            {
                PKeyValue va = new PKeyValue();
                va.key = (uint)arr[j][0];
                va.val = (uint)arr[j][1];
                ret.Add(va);
            }

            count = 0;
            bool haveSpecial = false;

            // Both labels are rebuilt from empty on every open, so lines from an earlier open are
            // not kept.
            lab_value.text = string.Empty;
            lab_pro.text = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                if (i >= list.Count)
                {
                    break;
                }

                // A special property takes two adjacent list entries, and each branch here adds
                // exactly one name line and one value line, which keeps the two labels aligned.
                if (PlayerConst.IsSpecialPro(list[i].key))
                {
                    lab_pro.text += PlayerConst.getPropertyNameById((PropertyConst)list[i].key, true) + "：" + "\n";
                    for (int j = 0; j < ret.Count; j++)
                    {
                        // When the key is among the item's attributes, PlayerConst formats the
                        // value using the whole list, and i++ skips the paired entry.
                        if (arr[j][0] == list[i].key)
                        {
                            lab_value.text += PlayerConst.GetSpecialPropertyByList(list[i], list) + "\n";
                            i++;
                            count++;
                            haveSpecial = true;
                            break;
                        }
                    }

                    if (haveSpecial)
                    {
                        haveSpecial = false;
                        continue;
                    }

                    // Otherwise the pair prints as a range: entries with values 100 and 150 give
                    // the line "100-150", and the second entry is skipped.
                    lab_value.text += list[i].val + "-" + list[i + 1].val + "\n";
                    i++;
                    count++;
                }
                else
                {
                    lab_pro.text += PlayerConst.getPropertyNameById((PropertyConst)list[i].key, false) + "：" + "\n";
                    for (int j = 0; j < ret.Count; j++)
                    {
                        if (arr[j][0] == list[i].key)
                        {
                            // Percent-type properties are formatted through VoUtils.GetAttr; the
                            // others print the raw integer.
                            if (VoUtils.IsPercent((PropertyConst)list[i].key))
                            {
                                lab_value.text += VoUtils.GetAttr(list[i].val, 0) + "\n";
                            }
                            else
                            {
                                lab_value.text += list[i].val.ToString() + "\n";
                            }
                            count++;
                            haveSpecial = true;
                            break;
                        }
                    }

                    if (haveSpecial)
                    {
                        haveSpecial = false;
                        continue;
                    }

                    // A key that is not among the item's attributes gets the same percent or raw
                    // formatting, one value line per name line.
                    if (VoUtils.IsPercent((PropertyConst)list[i].key))
                    {
                        lab_value.text += VoUtils.GetAttr(list[i].val, 0) + "\n";
                    }
                    else
                    {
                        lab_value.text += list[i].val.ToString() + "\n";
                    }
                    count++;
                }

            }
        }
    }
}
