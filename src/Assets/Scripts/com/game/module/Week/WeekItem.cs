/*
 * Renders one row of a weekly activity timetable. WeekItem builds one Item per child cell, and
 * SetInfo fills eight cells: the slot start time, then Monday through Sunday. The current server
 * time is read once into static fields that every row shares, so all rows compare against the same
 * moment until WeekItem.dt is set back to DateTime.MinValue.
 */
using com.game.consts;
using com.game.data;
using com.game.module.SystemData;
using com.game.utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Week
{
    /// <summary>
    /// One timetable cell, made of its background sprite and its child label.
    /// </summary>
    class Item
    {
        private UISprite spBg;
        private UILabel label;

        public void Init(GameObject go)
        {
            spBg = go.GetComponent<UISprite>();
            spBg.depth = 5;
            label = NGUITools.FindInChild<UILabel>(go, "Label");
        }

        public void SetInfo(String label, byte index, Boolean dayMatch, Boolean timeMatch)
        {
            // Only today's column gets the highlighted background. The text gets an NGUI inline
            // colour tag that matches the chosen background.
            spBg.spriteName = dayMatch ? "zl_di_4" : "zl_di_3";

            if (spBg.spriteName == "zl_di_4")
            {
                this.label.text = "[005914]" + label;
                NGUITools.FindChild(spBg.gameObject, "Label").GetComponent<UILabel>().color = ColorConst.AZURE_COLOR;
            }
            else
            {
                this.label.text = "[402d27]" + label;
            }
        }
    }
    class WeekItem
    {
        public static DateTime dt = DateTime.MinValue;
        private static int time = 0;
        private static DayOfWeek day = DayOfWeek.Monday;

        private GameObject go;
        private List<Item> list = new List<Item>();

        public void Init(GameObject go)
        {
            this.go = go;
            Item item;
            list.Clear();
            // Cells are taken in child order, so the row object needs at least eight children, or
            // SetInfo indexes past the end of the list.
            foreach (Transform trans_child in go.transform)
            {
                item = new Item();
                item.Init(trans_child.gameObject);
                list.Add(item);
            }
        }

        public void SetInfo(SysWeekActivityVo vo, byte index, SysWeekActivityVo nextVo)
        {
            // Only the first row after a reset reads the server clock. time holds seconds since
            // midnight, e.g. 10:30:00 gives 37800.
            if (dt == DateTime.MinValue)
            {
                dt = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                day = dt.DayOfWeek;
                time = dt.Hour * 3600 + dt.Minute * 60 + dt.Second;
            }


            bool isOpen = false;
            // A slot is open while now falls in [vo.id, nextVo.id), and the last slot stays open
            // for the rest of the day. E.g. vo.id 36000, nextVo.id 43200 and time 37800 give open.
            if (time >= vo.id)
            {
                if (nextVo == null || nextVo.id > time)
                {
                    isOpen = true;
                }
            }
            String[] datas = new String[] { TimeUtil.GetTimeDdHhmm((Int32)vo.id), vo.monday, vo.tuesday, vo.wednesday, vo.thursday, vo.friday, vo.saturday, vo.sunday };
            // Index 0 is the time column. Its Monday entry is only a placeholder, because column 0
            // is never matched against today.
            DayOfWeek[] days = new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };

            for (int i = 0; i < datas.Length; i++)
            {
                list[i].SetInfo(datas[i], index, i == 0 ? false : days[i] == day, isOpen);
            }
        }

        public void SetActive(bool value)
        {
            if (this.go != null)
            {
                this.go.SetActive(value);
            }
        }
    }
}
