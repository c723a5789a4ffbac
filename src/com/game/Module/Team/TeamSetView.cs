/*
 * Lets the player pick a destination and a level range, then creates a team with them. When the
 * view opens, the low bound is set to the player's level, the high bound to 1050, the map list
 * from TeamMode is drawn, and the first row's toggle is switched on. Rows with mapId 0 toggle on
 * their own and, when switched, set their isOpen flag and redraw without rebinding, so each row's
 * visibility is recomputed from its superMap's isOpen. Choosing any other row records selectMapID
 * and sets the low bound to that map's level. OnOk then closes the view and sends CreateTeam
 * followed by ChangeMap.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.consts;
using com.game.module.test;

namespace com.game.module.Team
{
    //组队设置
    class TeamSetView : BaseView<TeamSetView>
    {
        UITable mapListTable;
        GameObject mapListMode;
        /// <summary>
        /// Pool of map rows; row 0 is the template itself and is the row switched on when the view
        /// opens.
        /// </summary>
        List<GameObject> mapListObj = new List<GameObject>();

        Button btn_ld;
        Button btn_li;
        Button btn_hd;
        Button btn_hi;
        UILabel labLow;
        UILabel labHight;
        Button btn_ok;
        public override string url
        {
            get { return "UI/team/TeamSetView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        #region methods

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };

            mapListTable = this.FindInChild<UITable>("maplist/grid");
            mapListTable.onReposition = this.FindInChild<UIScrollView>("maplist").ResetPosition;
            mapListMode = FindChild("maplist/grid/0");
            mapListMode.SetActive(false);
            mapListObj.Add(mapListMode);

            btn_ld = this.FindInChild<Button>("lvl_low/btn_decrease");
            btn_ld.onClick = OnLowDecrease;
            btn_li = this.FindInChild<Button>("lvl_low/btn_increase");
            btn_li.onClick = OnLowIncrease;
            btn_hd = this.FindInChild<Button>("lvl_hight/btn_decrease");
            btn_hd.onClick = OnHightDecrease;
            btn_hi = this.FindInChild<Button>("lvl_hight/btn_increase");
            btn_hi.onClick = OnHightIncrease;
            labLow = this.FindInChild<UILabel>("lvl_low/use_count/Label");
            labHight = this.FindInChild<UILabel>("lvl_hight/use_count/Label");
            btn_ok = this.FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;
        }
        private void OnOk(GameObject go)
        {
            // selectMapID stays 0 if only a mapId-0 row was ever switched on.
            CloseView();
            Singleton<TeamControl>.Instance.CreateTeam(selectMapID, false);
            // The chosen level range goes out as the new team's target (50_11), as the team view sends it.
            Singleton<TeamControl>.Instance.ChangeMap(selectMapID, LowValu, HightValu);
        }
        /// <summary>
        /// Backing fields; the setters keep both values in 1–3000 with low never above high.
        /// </summary>
        ushort _lowValu;
        ushort _hightValu;
        /// <summary>
        /// Clamps to 1–3000, raises the high bound if it is below, then stores the value and
        /// updates the label. With high 20, setting low 25 first sets high to 25, whose own check
        /// passes against the old low, and only then stores low as 25. For example, decreasing from
        /// 1 gives 0, which is clamped back to 1.
        /// </summary>
        ushort LowValu
        {
            get
            {
                return _lowValu;
            }
            set
            {
                if (value > 3000)
                { value = 3000; }
                if (value < 1)
                { value = 1; }
               
                if (this.HightValu < value)
                { this.HightValu = value; }
                _lowValu = value;
                labLow.text = _lowValu.ToString();
            }
        }
        /// <summary>
        /// This mirrors LowValu. With low 50 and high 1050, setting high 40 first lowers low to 40
        /// and then stores high as 40.
        /// </summary>
        ushort HightValu
        {
            get
            {
                return _hightValu;
            }
            set
            {
                if (value > 3000)
                { value = 3000; }
                if (value < 1)
                { value = 1; }
                if (value < this.LowValu)
                { this.LowValu = value; }
                _hightValu = value;
                labHight.text = _hightValu.ToString();
            }
        }
        private void OnHightIncrease(GameObject go)
        {
            HightValu++;
        }
        private void OnHightDecrease(GameObject go)
        {
            HightValu--; ;
        }
        private void OnLowIncrease(GameObject go)
        {
            LowValu++;
        }
        private void OnLowDecrease(GameObject go)
        {
            LowValu--;
        }
        protected override void HandleAfterOpenView()
        {
            // The order matters: a player at level 1200 first gets low 1200, and setting high to
            // 1050 then pulls low down to 1050.
            LowValu = (ushort)vo.MeVo.instance.Level;
            HightValu = 1050;

            UpdateMapList(Singleton<TeamMode>.Instance.GetTeampMapList(), true);
            // Switching on row 0 runs its handler; for a real map, this sets selectMapID and
            // replaces the low bound with that map's level.
            mapListObj[0].GetComponent<UIToggle>().value = true;
        }
        #endregion

        #region event
        uint selectMapID = 0;
        /// <summary>
        /// With isInit true, rows get names, sprites and handlers. With isInit false, rows are only
        /// cloned, hidden or shown again by their superMap. Entries named "全部" are removed from the
        /// list object passed in.
        /// </summary>
        private void UpdateMapList(List<TeampMap> list, bool isInit)
        {
            list.RemoveAll(i => i.mapName == "全部");
            for (int i = 0; i < list.Count || i < mapListObj.Count; i++)
            {
                if (i < list.Count)
                {
                    TeampMap mapVo = list[i];
                    GameObject obj = null;
                    if (i < mapListObj.Count)
                    {
                        obj = mapListObj[i];
                    }
                    else
                    {
                        obj = NGUITools.AddChild(mapListTable.gameObject, mapListMode);
                        mapListObj.Add(obj);
                    }
                    obj.SetActive(true);
                    mapVo.obj = obj;
                    UIToggle tog = obj.GetComponent<UIToggle>();
                    if (mapVo.superMap != null)
                    {
                        obj.SetActive(mapVo.superMap.isOpen);
                    }
                    if (!isInit)
                    {
                        continue;
                    }
                    if (mapVo.mapId == 0)
                    {
                        // Group 0 takes the row out of the map radio group so it toggles on its
                        // own, and its check sprite is hidden.
                        tog.group = 0;
                        NGUITools.SetActive(tog.activeSprite, false);
                    }
                    UISprite spt = obj.GetComponent<UISprite>();
                    UISprite sp = NGUITools.FindInChild<UISprite>(obj, "sp");
                    if (mapVo.superMap != null)
                    {
                        spt.spriteName = "txtinput1";
                        sp.spriteName = "txtinput3";
                    }
                    else
                    {
                        spt.spriteName = "txtinput1";
                        sp.spriteName = "txtinput3";
                    }
                    UILabel labName = NGUITools.FindInChild<UILabel>(obj, "name");
                    labName.text = mapVo.mapName;
                    tog.onStateChange = (bool s) =>
                    {
                        if (s)
                        {
                            if (mapVo.mapId == 0)
                            {
                                mapVo.isOpen = true;
                                UpdateMapList(list, false);
                            }
                            else
                            {
                                labName.color = ColorConst.WHITE_COLOR;
                                selectMapID = mapVo.mapId;
                                // If the previously chosen row is now hidden, its toggle is forced
                                // off; optionCanBeNone is briefly allowed so the group may have
                                // none on.
                                if (curMap != null && !curMap.obj.activeInHierarchy)
                                {
                                    UIToggle toggle = curMap.obj.GetComponent<UIToggle>();
                                    toggle.optionCanBeNone = true;
                                    toggle.value = false;
                                    toggle.optionCanBeNone = false;
                                }
                                curMap = mapVo;
                                // Picking a map resets the low bound to the map's level, which can
                                // raise the high bound.
                                LowValu = (ushort)mapVo.lvl;
                            }
                        }
                        else
                        {
                            labName.color = ColorConst.Color1_color;
                            if (mapVo.mapId == 0 && mapVo.isOpen)
                            {
                                mapVo.isOpen = false;
                                UpdateMapList(list, false);
                            }
                        }
                    };
                    // Sub-entries are scaled to 0.9, and their visibility is applied again after
                    // binding.
                    if (mapVo.superMap != null)
                    {
                        obj.SetActive(mapVo.superMap.isOpen);
                        obj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                    }
                }
                else
                {
                    mapListObj[i].SetActive(false);
                }
            }
            mapListTable.Reposition();
        }
        /// <summary>
        /// Last row with a nonzero mapId that was switched on; it is used to turn off its toggle
        /// once its row is hidden.
        /// </summary>
        TeampMap curMap;
        #endregion
    }
}
