/*
 * Makes a set of UILabels cycle through six colors, one step per second, on a shared vp_Timer
 * named after the colorChange callback. Add records each label's original color. Remove and clear
 * restore it, and clear runs when the last label goes, which stops the timer and unsubscribes from
 * map updates. dicPlayerLabel keeps labels by role id, so Update can switch a player's name effect
 * on or off later. When the map sends code 40000, only the label showing the local player's name
 * keeps cycling.
 */
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.utils
{
    internal class LabelColorAutoChangeUtils : Singleton<LabelColorAutoChangeUtils>
    {
        private List<UILabel> list = new List<UILabel>();
        private readonly Color[] colors =
            {
                new Color(0, 209/255f, 36 / 255f), 
                new Color(16 / 255f, 148 / 255f, 233 / 255f), 
                new Color(218 / 255f, 8 / 255f, 243 / 255f) ,
                new Color(255 / 255f, 112 / 255f, 0 / 255f) ,
                new Color(255 / 255f, 0 / 255f, 0 / 255f), 
                new Color(251 / 255f, 255 / 255f, 80 / 255f) ,
            };
        
        /// <summary>
        /// Colour a label had when Add first registered it; it is restored on removal.
        /// </summary>
        private Dictionary<UILabel,Color> dicRevert= new Dictionary<UILabel,Color>(); 
        /// <summary>
        /// Role id to name label, filled by the three-argument Add, even when the color change is
        /// off, so Update can find the label later.
        /// </summary>
        private Dictionary<ulong,UILabel> dicPlayerLabel= new Dictionary<ulong,UILabel>(); 
        
        private uint index = 0;
        private bool inited = false;
        
        /// <summary>
        /// The first Add after a clear subscribes to map data updates again. A label already in the
        /// list keeps the original color recorded for it. The timer is started only if none with
        /// this callback's name is running.
        /// </summary>
        public void Add(UILabel label)
        {
            if (label == null)
            {
                return;
            }
            if (!inited)
            {
                inited = true;
                init();
            }
           
            if (!list.Contains(label))
            {
                list.Add(label);
                dicRevert[label] = label.color;
            }

            if (!vp_Timer.Contains("colorChange"))
            {
                vp_Timer.In(1,colorChange,10000000,null);
            }
        }

        public void Add(UILabel label,ulong roleId,bool nameColorChange)
        {
            if (label == null)
            {
                return;
            }
            dicPlayerLabel[roleId] = label;
            if (nameColorChange)
            {
                Add(label);
            }
        }

        /// <summary>
        /// Restores the label's recorded color. When the list becomes empty it calls clear, which
        /// stops the timer and drops the map subscription.
        /// </summary>
        public void Remove(UILabel label)
        {
            if (label==null)
            {
                return;
            }
            for (int i = list.Count -1; i >= 0; i--)
            {
                if (list[i]==label)
                {
                    list.Remove(label);
                    break;
                }
            }
            if (dicRevert.ContainsKey(label))
            {
                label.color = dicRevert[label];
                dicRevert.Remove(label);
            }
            if (list.Count == 0)
            {
                clear();
            }
        }

        public void clear()
        {
            revertColorAll();
            list.Clear();
            vp_Timer.CancelAll("colorChange");
            index = 0;
            Singleton<MapMode>.Instance.dataUpdated-=DataUpdated;
            inited = false;
        }

        private void revertColorAll()
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var label = list[i];
                if (dicRevert.ContainsKey(label))
                {
                    label.color = dicRevert[label];
                    dicRevert.Remove(label);
                }
            }
        }

        private void init()
        {
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        /// <summary>
        /// The player's label is taken out before revertColorAll, so it keeps its entry in
        /// dicRevert and goes on cycling. Every other label gets its color back and is dropped.
        /// Without a player label, everything is cleared.
        /// </summary>
        private void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<MapMode>.Instance && code ==40000)
            {
                var label = list.Find(o => o.text == MeVo.instance.Name);
                if (label != null)
                {
                    list.Remove(label);
                    revertColorAll();
                    list.Clear();
                    list.Add(label);
                }
                else
                {
                    clear();
                }
            }
        }

        /// <summary>
        /// Every label gets the same color, and index wraps around the six entries. For example,
        /// index 7 picks colors[1].
        /// </summary>
        private void colorChange()
        {
            foreach (var label in list)
            {
                label.color = colors[index%colors.Length];
            }
            index++;
        }

        /// <summary>
        /// Applies a changed name-color setting for a role registered through the three-argument
        /// Add, and ignores unknown roles.
        /// </summary>
        internal void Update(ulong roleId, bool nameColorChange)
        {
            if (!dicPlayerLabel.ContainsKey(roleId))
            {
                return;
            }
            if (nameColorChange)
            {
                Add(dicPlayerLabel[roleId]);
            }
            else
            {
                Remove(dicPlayerLabel[roleId]);
            }
        }
    }
}
