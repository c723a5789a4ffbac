/*
 * Shows a popup comparing the strengthening suit tier reached at a given total level with the next
 * tier. Show picks both tiers from StrengthenMode.EnhanceSuitList, fills one Enhance panel for
 * each, sets the level label, then calls the base Show. Each Enhance panel keeps a pool of Attr
 * rows under its grid and reuses them across calls. Tapping the mask hides the popup, and a
 * GoodsMode listener is attached in OnRegiest and detached in OnRemove.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Strengthen
{
    public class JinJieView : SimpleView
    {
        private Enhance curEnhance;
        private Enhance nextEnhance;
        private UILabel cur2Next;
        private UILabel lab_lvl;
        
        public JinJieView()
        {
        }

        protected override void Init()
        {
            curEnhance = new Enhance(FindChild("cur"));
            nextEnhance = new Enhance(FindChild("next"));
            cur2Next = FindInChild<UILabel>("cur2Next");

            FindInChild<Button>("mask").onClick = delegate(GameObject o)
            {
                Hide();
            };
        }

        public void Show(int curLvl)
        {
            // Treats the suit list as ordered by ascending lvl. The first entry above curLvl is
            // the next tier and the one before it is the current tier. With lvls 10, 20, 30 and
            // curLvl 15, cur is the 10 entry and next is the 20 entry. A curLvl of 5 has no
            // current tier, and 35 gives the last entry with no next tier.
            SysEnhanceSuit cur, next;

            //当前状态
            int idx = StrengthenMode.Instance.EnhanceSuitList.FindIndex(o => o.lvl > curLvl);
            if (idx == -1)
            {
                cur = StrengthenMode.Instance.EnhanceSuitList[StrengthenMode.Instance.EnhanceSuitList.Count - 1];
                next = null;
            }
            else
            {
                next = StrengthenMode.Instance.EnhanceSuitList[idx];
                if (idx == 0)
                {
                    cur = null;
                }
                else
                {
                    cur = StrengthenMode.Instance.EnhanceSuitList[idx - 1];
                }
            }
            if (cur != null)
            {
                curEnhance.SetEnhance(cur);
            }
            else
            {
                // SetEnhance reactivates its panel, so a panel hidden by an earlier Show appears
                // again once its tier exists.
                curEnhance.go.SetActive(false);
            }

            //下一等级
            if (next != null)
            {
                nextEnhance.SetEnhance(next);
                // Bracketed hex codes are NGUI colour markup. The label reads as current/needed,
                // such as 15/20, or shows only the current level once no tier is left.
                cur2Next.text = "[d2ceb3]强化总等级: [ffdb7a]" + curLvl + "/" + next.lvl;
            }
            else
            {
                nextEnhance.go.SetActive(false);
                cur2Next.text = "[d2ceb3]强化总等级: [ffdb7a]" + curLvl;
            }

            base.Show();
        }

        protected override void OnRegiest()
        {
            GoodsMode.Instance.dataUpdated += dataUpdated;
        }

        protected override void OnRemove()
        {
            GoodsMode.Instance.dataUpdated -= dataUpdated;
        }

        private void dataUpdated(object sender, int code)
        {
        }

        private class Attr
        {
            private UILabel attr;
            private UILabel value;
            public GameObject go;

            public Attr(GameObject go)
            {
                this.go = go;
                attr = NGUITools.FindInChild<UILabel>(go, "attr");
                value = NGUITools.FindInChild<UILabel>(go, "value");
            }


            /// <summary>
            /// attr[0] is the property id, used for the name and to format the value in attr[1].
            /// </summary>
            public void SetValue(uint[] attr)
            {
                this.attr.text = PlayerConst.getPropertyNameById((PropertyConst)attr[0], false);
                value.text = VoUtils.GetAttrValue(attr[0], 0, attr[1]);
            }
        }

        private class Enhance
        {
            private UIGrid grid;
            public GameObject go;
            private UILabel sp_num;
            private List<Attr> attrList;

            public Enhance(GameObject go)
            {
                this.go = go;
                sp_num = NGUITools.FindInChild<UILabel>(go, "num");
                grid = NGUITools.FindInChild<UIGrid>(go, "scrollview/grid");
            }

            /// <summary>
            /// Adds rows until the pool matches the suit's attribute count, hides any rows beyond
            /// that count, and fills the rest in order. A 3-attribute suit shown after a
            /// 5-attribute one leaves rows 3 and 4 hidden. The grid is repositioned last, after the
            /// rows change.
            /// </summary>
            public void SetEnhance(SysEnhanceSuit vo)
            {
                if (attrList == null)
                {
                    attrList = new List<Attr>();
                }
                while (attrList.Count < vo.attribute.Length)
                {
                    attrList.Add(new Attr(NGUITools.AddMissingChild(grid.gameObject, attrList.Count)));
                }
                for (int i = vo.attribute.Length; i < attrList.Count; i++)
                {
                    attrList[i].go.SetActive(false);
                }
                for (int i = 0; i < vo.attribute.Length; i++)
                {
                    attrList[i].SetValue(vo.attribute[i]);
                }
                go.SetActive(true);
                sp_num.text = VoUtils.ConvertToColorStr(vo.grade.ToString(), "jj_");
                grid.Reposition();
            }
        }
    }
}
