/*
 * Popup listing set bonuses for one atlas type, with a toggle per color from 20 to 60 in steps of
 * 10. Show loads that type's SysBossManualSuit rows and the title, then switches a color toggle
 * on. The toggle's state change calls UpdateSuitInfo, which rebuilds one row per suit level with
 * its attributes split over two columns. It switches on the toggle of the row matching the
 * player's suit level and scrolls to that row. Rows are cloned from the first row on demand,
 * reused by name, and positioned only when created.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.MonsterAtlas
{
    public class MonsterAtlasSuitSimpleView : SimpleView
    {
        private GameObject ItemMode;
        /// <summary>
        /// Maps suit level (row index plus one) to its row, refilled on each rebuild so
        /// AutoRePosition can find the target row.
        /// </summary>
        private Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();
        private UIScrollView Items;
        private UILabel titleName;
        private uint CurColor = 20;
        /// <summary>
        /// Starts at 0, so the first Show with a nonzero type takes the new-type branch.
        /// </summary>
        private uint CurType = 0;
        private List<SysBossManualSuit> _list;
        private UIToggle FirstTog;
        private UIToggle CurTog = null;

        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject o) =>
            {
                Singleton<MonsterAtlasView>.Instance.HideOrShowEffect(true);
                Hide();
            };
            ItemMode = FindChild("Items/0");
            Items = this.FindInChild<UIScrollView>("Items");
            titleName = this.FindInChild<UILabel>("title");
            for (int i = 20; i <= 60; i += 10)
            {
                if (i == 20)
                {
                    // The "20" toggle is kept as FirstTog, the one Show switches on for a new
                    // type. The other colors are wired only if their toggle exists.
                    FirstTog = this.FindInChild<UIToggle>("toggle/" + i);
                    FirstTog.onStateChange = OnChangeTogState;
                }
                else
                {
                    UIToggle tog = this.FindInChild<UIToggle>("toggle/" + i);
                    if (tog != null)
                    {
                        tog.onStateChange = OnChangeTogState;
                    }
                }
            }
        }

        private void OnChangeTogState(bool s)
        {
            if (s)
            {
                CurTog = UIToggle.current;
                // The toggle's name is parsed as the color, so toggle names must be the color
                // numbers.
                UpdateSuitInfo(uint.Parse(UIToggle.current.name));
            }
        }

        private void UpdateSuitInfo(uint Color)
        {
            items.Clear();
            List<SysBossManualSuit> temp = _list.FindAll(o => o.color == Color);
            // The num of the first row for this color is taken as how many entries a full set
            // needs. At least one row must exist for the color.
            int lvl = GetSuitLvlByColorAndType(Color, CurType,temp[0].num); 
            int count = temp.Count >= Items.gameObject.transform.childCount
                ? temp.Count
                : Items.gameObject.transform.childCount;
            int y = 120;
            for (int i = 0; i < count; i++)
            {
                if (i < temp.Count)
                {
                    GameObject go = NGUITools.FindChild(Items.gameObject, i.ToString());
                    if (go == null)
                    {
                        // Position is set only when a row is first created, one step below the
                        // row before it: a row with 2 attributes under a row at 120 lands at 38.
                        go = NGUITools.AddChild(Items.gameObject, ItemMode);
                        go.name = i.ToString();
                        y += GetVectorByAttrCount(temp[i].attribute.Length);
                        go.transform.localPosition = new Vector3(-240, y);
                    }
                    // y follows the row just handled, new or reused, so a newly created row always
                    // stacks below the previous one.
                    y = (int)go.transform.localPosition.y;
                    go.SetActive(true);
                    go.FindInChild<UILabel>("desc").text =
                        string.Format("[62432b]集齐Lv.{0}{1}图鉴可激活{2}", i + 1,
                            ColorUtils.GetMonsterAtlasColorLanguage((int)Color/10),
                            ColorUtils.MonsterAtlasColorStrings[(((int) Color - 1)/10)] + temp[i].name);
                    UILabel attrs1 = go.FindInChild<UILabel>("attrs1");
                    UILabel attrs2 = go.FindInChild<UILabel>("attrs2");
                    attrs1.text = attrs2.text = string.Empty;
                    uint[][] attrs = temp[i].attribute;
                    for (int j = 0; j < attrs.Length; j++)
                    {
                        // Even-indexed attributes go to the left column and odd ones to the right,
                        // so 5 attributes give 3 left and 2 right.
                        if ((j + 2)%2 == 0)
                        {
                            string str = "{0}：{1}\n";
                            attrs1.text += string.Format(str, VoUtils.GetRoleAttr((int)attrs[j][0]), attrs[j][1]);
                        }
                        else
                        {
                            string str = "{0}：{1}\n";
                            attrs2.text += string.Format(str, VoUtils.GetRoleAttr((int)attrs[j][0]), attrs[j][1]);
                        }
                    }

                    UIToggle t = NGUITools.FindInChild<UIToggle>(go, null);
                    // Allowing none for a moment lets a grouped toggle be switched off, and the
                    // setting is restored afterwards.
                    t.optionCanBeNone = true;
                    t.value = (lvl == i + 1);
                    t.optionCanBeNone = false;
                    items.Add(i + 1, go);
                }
                else
                {
                    NGUITools.FindChild(Items.gameObject, i.ToString()).SetActive(false);
                }
            }
            AutoRePosition(lvl);
        }

        private void AutoRePosition(int Lvl)
        {
            // A suit level of 0 (no bonus reached) scrolls to the first row.
            if (Lvl <= 0)
            {
                Lvl = 1;
            }
            // Moves the list so the target row sits near the top: a row at y 38 gives a target of
            // -38+64 = 26.
            ExtendUtils._MoveTo(Items, new Vector3(Items.transform.localPosition.x, -items[Lvl].transform.localPosition.y+64, 0), 8);
        }
        /// <summary>
        /// The suit level is the lowest lvl among the player's handbooks of this type and color,
        /// and only counts when at least count of them are owned. It is capped at count. For
        /// example, with count 4 and levels 3, 5, 2 and 4, the result is 2; with 3 owned it is 0.
        /// </summary>
        int GetSuitLvlByColorAndType(uint color,uint type,uint count)
        {
            int lv = 0;
            List<PHandbook> equals = Singleton<MonsterAtlasMode>.Instance.Atlaslist.FindAll((PHandbook o) => { return o.type == type&&o.color==color; });
            if (equals.Count >= count)
            {
                lv = equals[0].lvl;
                for (int i = 1; i < equals.Count; i++)
                {
                    if (lv > equals[i].lvl)
                    {
                        lv = equals[i].lvl;
                    }
                }
            }
            if (lv > count)
            {
                lv = (int)count;
            }
            return lv;
        }

        /// <summary>
        /// Vertical step per row from its attribute count, at two attributes per line. Up to 2
        /// gives -82, 3-4 gives -120 and 5-6 gives -157. Seven or more falls back to -82.
        /// </summary>
        int GetVectorByAttrCount(int count)
        {
            if (count < 3)
            {
                return -82;
            }
            else if (count < 5)
            {
                return -120;
            }
            else if (count < 7)
            {
                return -157;
            }
            return -82;
        }

        public void Show(uint Type)
        {
            // For a new type, the previous toggle is cleared and FirstTog switched on, whose state
            // change triggers the rebuild. For the same type, the current toggle is switched off
            // and on again so onStateChange fires and the rows refresh.
            if (CurType != Type)
            {
                CurType = Type;
                _list = BaseDataMgr.instance.GetDataListByType<SysBossManualSuit>().FindAll(o => o.type == CurType);
                titleName.text = BaseDataMgr.instance.GetDataListByType<SysBossManual>().Find(o => o.type == Type).type_name + "图鉴套装";
                if (CurTog != null)
                {
                    CurTog.optionCanBeNone = true;
                    CurTog.value = false;
                    CurTog.optionCanBeNone = false;
                }
                FirstTog.value = true;
            }
            else
            {
                CurType = Type;
                _list = BaseDataMgr.instance.GetDataListByType<SysBossManualSuit>().FindAll(o => o.type == CurType);
                titleName.text = BaseDataMgr.instance.GetDataListByType<SysBossManual>().Find(o => o.type == Type).type_name + "图鉴套装";
                if (CurTog != null)
                {
                    CurTog.optionCanBeNone = true;
                    CurTog.value = false;
                    CurTog.optionCanBeNone = false;
                    CurTog.value = true;
                }
            }
            base.Show();
        }
    }
}
