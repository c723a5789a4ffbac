/*
 * Shows a timed sequence of text lines with an icon for the current crontab activity on the
 * player's current map. Setting CurActivityId loads the SysCrontabActivity row and parses its
 * shownews_map and shownews_words strings. It finds the map entry for MeVo.instance.mapId, places
 * g_info and sets its icon, then starts UpdateInfo to show that entry's lines one after another.
 * Progress is stored in ExperienceMode: the index of the last line and the ids of maps whose
 * sequence has finished. The setter runs when the view opens and on ExperienceMode code 12;
 * closing sets the id to 0 and hides the info.
 */
using com.game.module.test;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.utils;
using Com.Game.Module.Manager;

namespace com.game.module.Activity
{

    public class activityPromptView : BaseView<activityPromptView>
    {
        private GameObject g_info;
        private UILabel lab_desc;
        private UISprite icon;

        private bool IsNoShow = false;
        private bool isOpen = false;

        private SysCrontabActivity CurVo;
        private uint _curActivityId;
        /// <summary>
        /// One row per '#' entry, with fields split by ','. As used below, [0] is the map id, [1]
        /// the sprite name, and [2] and [3] the x and y position.
        /// </summary>
        private string[][] shownews_map;
        /// <summary>
        /// Indexed by map entry, then by line. Each line holds [0] text, [1] seconds before
        /// showing, [2] seconds shown and [3] a color code placed in brackets.
        /// </summary>
        private string[][][] shownews_words;
        private string[][] CurWords;
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        uint CurActivityId
        {
            get { return _curActivityId; }
            set
            {
                _curActivityId = value;
                // Once this map's sequence has finished, only the id is stored and nothing is
                // shown.
                if (Singleton<ExperienceMode>.Instance.CurActivityTipsShowedMapId.Contains(MeVo.instance.mapId))
                {
                    return;
                }
                CurVo = BaseDataMgr.instance.GetDataById<SysCrontabActivity>(_curActivityId);
                if (CurVo != null)
                {
                    // An empty shownews_map means this activity has no prompts.
                    IsNoShow = string.IsNullOrEmpty(CurVo.shownews_map);
                    if (!IsNoShow)
                    {
                        GetData();

                        isOpen = true;
                        // Stays -1 when no entry matches the current map, and then no coroutine is
                        // started.
                        int _index = -1;
                        for (int i = 0; i < shownews_map.Length; i++)
                        {
                            string[] temp = shownews_map[i];
                            if (uint.Parse(temp[0]) == MeVo.instance.mapId)
                            {
                                g_info.transform.localPosition = new Vector3(float.Parse(temp[2]), float.Parse(temp[3]));
                                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                                icon.spriteName = temp[1];
                                _index = i;
                                break;
                            }
                        }
                        if (_index >= 0)
                        {
                            // The words entry is chosen by the same index as the map entry, so
                            // both strings must list maps in the same order.
                            CurWords = shownews_words[_index];
                            CoroutineManager.StartCoroutine(UpdateInfo());
                        }
                    }
                }
            }
        }
        private void NotShowInfo()
        {
            this.isOpen = false;
            g_info.SetActive(isOpen);
            CoroutineManager.StopCoroutine("UpdateInfo");
        }
        protected override void Init()
        {
            g_info = FindChild("info");
            lab_desc = FindInChild<UILabel>("info/desc");
            lab_desc.supportEncoding = true;
            icon = FindInChild<UISprite>("info/icon");
        }

        protected override void HandleAfterOpenView()
        {
            // Hides any earlier prompt before the current activity is checked again.
            NotShowInfo();
            CurActivityId = Singleton<ExperienceMode>.Instance.CurActivityId;
        }

        protected override void HandleBeforeCloseView()
        {
            // Setting the id here also runs the setter.
            CurActivityId = 0;
            CurVo = null;
            IsNoShow = false;
            NotShowInfo();
        }

        public override void RegisterUpdateHandler()
        {

            Singleton<ExperienceMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ExperienceMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Code 12 re-reads the current activity id from ExperienceMode and goes through the
            // setter again.
            if (code == 12)
            {
                CurActivityId = Singleton<ExperienceMode>.Instance.CurActivityId;
            }
        }
        public override void OpenView()
        {
            base.OpenView();
        }

        private void GetData()
        {
            if (IsNoShow)
            {
                return;
            }
            // Empty pieces are dropped, so a trailing "#" adds no entry.
            string[] Map = CurVo.shownews_map.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
            shownews_map = new string[Map.Length][];
            for (int i = 0; i < shownews_map.Length; i++)
            {
                shownews_map[i] = StringUtils.GetValueListFromString(Map[i], ',');
            }

            Map = CurVo.shownews_words.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
            shownews_words = new string[Map.Length][][];
            for (int i = 0; i < shownews_words.Length; i++)
            {
                // StringUtils.GetValueListFromString1 splits each map's part into lines, and each
                // line is then split on ','.
                string[] Temp = StringUtils.GetValueListFromString1(Map[i]);
                shownews_words[i] = new string[Temp.Length][];
                for (int j = 0; j < Temp.Length; j++)
                {
                    string[] words = Temp[j].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    shownews_words[i][j] = words;
                }
            }
        }

        System.Collections.IEnumerator UpdateInfo()
        {
            // Waits one frame before the first line.
            yield return 0;
            // Starts from the index saved in ExperienceMode, so the progress carries over to later
            // runs.
            for (int i = Singleton<ExperienceMode>.Instance.CurActivityTipsShowedIndex; i < CurWords.Length; i++)
            {

                yield return new WaitForSeconds(float.Parse(CurWords[i][1]));
                g_info.SetActive(true);
                lab_desc.text = string.Format("[{0}]{1}", CurWords[i][3], CurWords[i][0]);
                yield return new WaitForSeconds(float.Parse(CurWords[i][2]));
                g_info.SetActive(false);
                Singleton<ExperienceMode>.Instance.CurActivityTipsShowedIndex = i;
            }
            // Recording the map makes the CurActivityId setter return early for it from now on.
            if (!Singleton<ExperienceMode>.Instance.CurActivityTipsShowedMapId.Contains(MeVo.instance.mapId))
            {
                Singleton<ExperienceMode>.Instance.CurActivityTipsShowedMapId.Add(MeVo.instance.mapId);
            }
            CoroutineManager.StopCoroutine("UpdateInfo");
        }
    }
}
