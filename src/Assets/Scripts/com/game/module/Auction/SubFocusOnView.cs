/*
 * Builds a settings panel where the player ticks auction entries to watch, grouped into five
 * category pages. On first open it reads every SysAuctionVo row once, groups the rows by type,
 * subtype and filter, fills each page from those groups, and creates one tab per type. Choosing a
 * tab, job or grade refetches the saved record for (curType, curFilter, curJob) from AuctionMode
 * into CurFocus. It then re-binds the page's toggles so that ticking and unticking edit
 * CurFocus[0] directly. The OK and reset buttons send CurFocus to AuctionControl, and a matching
 * AuctionMode update code redraws the current page.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.Public.Confirm;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    public class SubFocusOnView : BaseView<SubFocusOnView>
    {
        public override bool IsLazyUI
        {
            get { return true; }
        }

        /// <summary>
        /// Grid of category tabs. Its child named "0" is the template that updateType clones; every
        /// other child is named after the type number it stands for.
        /// </summary>
        private GameObject tfTypes;

        /// <summary>
        /// Record list for the current type/filter/job selection, replaced on each refetch from
        /// AuctionMode. Only element 0 is ever read or edited, and an empty list means no record
        /// exists yet, so the first tick creates one.
        /// </summary>
        private List<PCustomDataType.PAuctionHouseFocus> CurFocus = new List<PCustomDataType.PAuctionHouseFocus>();

        /// <summary>
        /// Selected grade filter id. 0 means not chosen yet; the wing page also uses 0 as its "all"
        /// entry.
        /// </summary>
        public int curFilter = 0;
        /// <summary>
        /// Selected job, numbered from 1. 0 means not chosen; UpdateView1 swaps it for the player's
        /// job, and UpdateView2 forces it back to 0.
        /// </summary>
        public int curJob = 0;
        /// <summary>
        /// Selected category, 1 to 5. It also picks which SubView entry is shown, and it is passed
        /// to AuctionMode as the record key.
        /// </summary>
        public int curType = 0;
        public int curSubType = 0;

        /// <summary>
        /// Guards the one-time build in HandleAfterOpenView, so reopening the panel does not add
        /// duplicate tabs, groups or cloned material grids.
        /// </summary>
        private bool isFirst = true;

        protected override void Init()
        {
            tfTypes = FindChild("itemKindView");

            // Collects pages "1" to "5" in order, so SubView[i] is the page for type i + 1, which
            // UpdateViewInfo relies on. All pages start hidden until a tab is chosen.
            for (int i = 1; i <= 5; i++)
            {
                var go = FindChild(i.ToString());
                go.SetActive(false);
                SubView.Add(go);
            }

            // Sends the whole CurFocus list as it stands, including edits made by the page toggles
            // since the last fetch, after clearing the reset flag that AuctionMode holds.
            FindInChild<Button>("btn_ok").onClick = delegate
            {
                Singleton<AuctionMode>.Instance.IsReset = false;
                Singleton<AuctionControl>.Instance.Focus(CurFocus);
            };

            // Reset asks for confirmation, then empties both lists of the one record and sends it
            // with the reset flag set. With no record loaded, it only shows a notice instead.
            FindInChild<Button>("btn_reset").onClick = delegate
            {
                if (CurFocus.Count > 0)
                {
                    ConfirmMgr.Instance.ShowCommonAlert2("确定重置将会清空目前已保存的关注勾选信息，是否确定？", "AUCTIONFOCUS", new ClickCallback(() =>
                    {
                        Singleton<AuctionMode>.Instance.IsReset = true;
                        // The record object is kept and only its goods and subtype lists are
                        // emptied, so its type, filter and job keys are still sent.
                        CurFocus[0].goodsList.Clear();
                        CurFocus[0].subtypeList.Clear();
                        Singleton<AuctionControl>.Instance.Focus(CurFocus);
                    }), string.Empty, null, string.Empty);
                }
                else
                {
                    MessageManager.Show("当前关注选项不需要重置", MessageManager.ShowType.NORMAL);
                }
            };
        }

        protected override void HandleAfterOpenView()
        {
            // The first open does all the data and widget building, in this order. The page
            // builders need the groups from GetlistVoInfo, and updateType must run last because
            // its tab toggles can fire onTypeChange, which reads the pages.
            if (isFirst)
            {
                GetlistVoInfo();
                InitView1();
                InitView2();
                InitView3();
                InitView4();
                InitView5();

                updateType();

                isFirst = false;
            }
        }

        //获取界面所需的VO数据
        private List<SysAuctionVo> listVo = new List<SysAuctionVo>();
        /// <summary>
        /// One entry per distinct auction type with its description, sorted by type; it drives the
        /// tabs.
        /// </summary>
        public List<TypeInfo> typeInfo = new List<TypeInfo>();					//获取类型
        /// <summary>
        /// One entry per distinct (type, subtype) pair, each holding the distinct filters seen for
        /// that pair.
        /// </summary>
        List<ScreeningInfo> gradeScreeningInfo = new List<ScreeningInfo>();		//获取等级筛选VO数据
        /// <summary>
        /// The gradeScreeningInfo entries of the current type. The filter and dropdown code reads
        /// the filter list of element 0 only.
        /// </summary>
        List<ScreeningInfo> curgradeList = new List<ScreeningInfo>();			//获取当前等级筛选VO数据

        /// <summary>
        /// One pass over all auction rows builds both lookup lists. For example, rows (1,1,f10),
        /// (1,1,f20) and (1,2,f10) give one type entry, plus two pair entries holding filters
        /// [10,20] and [10].
        /// </summary>
        void GetlistVoInfo()
        {
            listVo = BaseDataMgr.instance.GetDataListByType<SysAuctionVo>();
            for (int i = 0; i < listVo.Count; i++)
            {
                SysAuctionVo vo = listVo[i];
                // A type is added only the first time it is seen, so typeInfo holds no duplicates.
                if (!typeInfo.Exists(o => o.type == vo.type))
                {
                    typeInfo.Add(new TypeInfo(vo.type, vo.type_desc));
                }
                // A new (type, subtype) pair starts its own filter list with this row's filter.
                if (!gradeScreeningInfo.Exists(o => o.type == vo.type && o.SubType == vo.subtype))
                {
                    List<TypeInfo> _temp = new List<TypeInfo>();
                    _temp.Add(new TypeInfo(vo.filter, vo.filter_desc));
                    gradeScreeningInfo.Add(new ScreeningInfo(vo.type, vo.subtype, _temp));
                }
                else
                {
                    // For a pair already present, the filter is appended only if that pair does
                    // not yet list it, so each filter appears once per pair.
                    if (gradeScreeningInfo.Exists(o => o.type == vo.type && o.SubType == vo.subtype && !o.list.Exists(d => d.type == vo.filter)))
                    {
                        gradeScreeningInfo.Find(o => o.type == vo.type && o.SubType == vo.subtype).list.Add(new TypeInfo(vo.filter, vo.filter_desc));
                    }
                }
            }

            // Orders tabs by ascending type, so rows seen as types 3 then 1 give tabs 1, 3.
            typeInfo.Sort((L1, L2) =>
            {
                return (int)(L1.type - L2.type);
            });
        }

        //-------------------------------------------------------------------------------
        private void resetTypeState()
        { 
            // Turns every tab toggle off except the child named "100", which is turned on.
            for (int i = 0, len = tfTypes.transform.childCount; i < len; i++)
            {
                GameObject go = tfTypes.transform.GetChild(i).gameObject;
                UIToggle tog = go.GetComponent<UIToggle>();
                if (go.name != "100")
                {
                    tog.value = false;
                }
                else
                {
                    tog.value = true;
                }
            }
        }

        private void updateType()
        {
            // The child named "0" serves as the template for any type that has no tab object of
            // its own.
            GameObject tmp = NGUITools.FindChild(tfTypes, "0");
            GameObject child = null;
            foreach (TypeInfo type in typeInfo)
            {
                child = NGUITools.FindChild(tfTypes, type.type.ToString());

                // An existing child named after the type is reused; otherwise the template is
                // cloned. Either way, setTypeInfo renames it to the type number.
                if (child == null)
                {
                    child = NGUITools.AddChild(tfTypes, tmp);
                }
                setTypeInfo(child.transform, type.type, type.type_name);
            }

            // The template is hidden after cloning and the grid is re-laid out, so that only real
            // type tabs show and sit in order.
            tmp.SetActive(false);
            tfTypes.gameObject.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>
        /// 显示分类
        /// </summary>
        private void setTypeInfo(Transform transform, uint type, string typeName)
        {
            GameObject child = transform.gameObject;
            child.name = type.ToString();
            UILabel select_name = NGUITools.FindInChild<UILabel>(child, "select/name");
            UILabel normal_name = NGUITools.FindInChild<UILabel>(child, "Sprite/name");
            // Both the selected-state and normal-state labels get the same text, so the tab reads
            // the same whichever state is showing.
            select_name.text = typeName;
            normal_name.text = typeName;

            UIToggle uiToggle = child.GetComponent<UIToggle>();
            // Only the Equip tab starts active, which makes the equipment page the one shown by
            // default.
            if (type == (uint)AuctionType.Equip)
            {
                uiToggle.startsActive = true;
            }

            // Every tab shares one handler, which tells tabs apart through UIToggle.current and
            // its object name.
            uiToggle.onStateChange = onTypeChange;
        }

        /// <summary>
        /// 点击类型筛选
        /// </summary>
        private void onTypeChange(bool state)
        {
            // UIToggle.current is the toggle whose state just changed, which is how one shared
            // handler knows which tab fired.
            var uiToggle = UIToggle.current;
            if (uiToggle.value)
            {
                // The tab object name is the type number set in setTypeInfo, parsed as a byte, so
                // type ids must be in 0 to 255.
                int temp = byte.Parse(uiToggle.gameObject.name);
                curType = temp;
                // Clearing job and filter lets the page defaults apply: for example, opening Equip
                // then sets curJob to the player's job and curFilter to the first listed grade.
                curJob = 0;
                curFilter = 0;

                UpdateViewInfo();

                // The selected tab's arrow points up at 0 degrees; a tab that turns off flips its
                // arrow to 180.
                var arrow = NGUITools.FindChild(uiToggle.gameObject, "arrow").gameObject;
                arrow.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                var arrow = NGUITools.FindChild(uiToggle.gameObject, "arrow").gameObject;
                arrow.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Before closing, each dropdown arrow is put back to -90, the closed position, because
            // closing the panel also hides any open dropdown list.
            if (btn_grade_View2 != null)
            {
                btn_grade_View2.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
            }
            if (btn_job_View1 != null)
            {
                btn_job_View1.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
            }
            if (btn_grade_View1 != null)
            {
                btn_grade_View1.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
            }

            base.HandleBeforeCloseView();
        }

        /// <summary>
        /// Filled in Init with pages "1" to "5"; index i holds the page for type i + 1.
        /// </summary>
        List<GameObject> SubView = new List<GameObject>();


        private void UpdateViewInfo()
        {
            for (int i = 0; i < SubView.Count; i++)
            {
                // Shows only the page whose index matches curType - 1, so a type outside 1 to 5
                // hides every page.
                SubView[i].SetActive(curType == i + 1);
            }
            // Recomputed before dispatch so that the page refresh and the filter handlers read the
            // current type's groups.
            curgradeList = gradeScreeningInfo.FindAll(o => o.type == curType);

            switch (curType)
            {
                case 1:
                    UpdateView1();
                    break;
                case 2:
                    UpdateView2();
                    break;
                case 3:
                    UpdateView3();
                    break;
                case 4:
                    UpdateView4();
                    break;
                case 5:
                    UpdateView5();
                    break;
            }
        }

        #region 刷新回调
        public override void RegisterUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<AuctionMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<AuctionMode>.Instance)
            {
                // Only the focus-fetch success code from AuctionMode triggers a redraw; other
                // codes and senders are ignored.
                if (code == (int)AuctionHouseResultCode.AuctionHouse_GetPAuctionHouseFocus_Success)
               {
                    UpdateViewInfo();
                }
            }
        }
        #endregion

        #region 初始化 类型1 装备

        GameObject JobScreeningTips_View1;
        GameObject GradeScreeningTips_View1;
        private UIGrid grid_job_view1;
        private UIGrid grid_grade_view1;

        /// <summary>
        /// Dropdown buttons whose child "flag" arrow is turned to 90 when a list opens and to -90
        /// when it closes.
        /// </summary>
        private UIGrid grid_grade_view2;

        private Button btn_job_View1;
        private Button btn_grade_View1;

        private Button btn_grade_View2;

        //已选择关注项
        UIGrid grid_View1;

        /// <summary>
        /// Wires up the equipment page: the job dropdown, the grade dropdown and the slot toggles.
        /// Tapping the mask behind an open dropdown hides it and turns its arrow back.
        /// </summary>
        void InitView1()
        {
            grid_View1 = FindInChild<UIGrid>("1/selectTypr/Grid");
            JobScreeningTips_View1 = FindChild("1/JobScreeningTips");
            GradeScreeningTips_View1 = FindChild("1/GradeScreeningTips");

            FindInChild<UIWidgetContainer>("1/JobScreeningTips/mask").onClick = delegate (GameObject o)
            {
                JobScreeningTips_View1.SetActive(false);
                btn_job_View1.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
            };

            FindInChild<UIWidgetContainer>("1/GradeScreeningTips/mask").onClick = delegate (GameObject o)
            {
                btn_grade_View1.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
                GradeScreeningTips_View1.SetActive(false);
            };

            btn_job_View1 = FindInChild<Button>("1/JobScreening");
            btn_grade_View1 = FindInChild<Button>("1/gradeScreening");

            // Opening a dropdown turns the arrow to 90 and shows the list; each list item's click
            // and the mask reverse both.
            btn_job_View1.onClick = delegate (GameObject o)
            {
                btn_job_View1.transform.Find("flag").localEulerAngles = Vector3.forward * 90;
                JobScreeningTips_View1.SetActive(true);
            };

            btn_grade_View1.onClick = delegate (GameObject o) 
            {
                btn_grade_View1.transform.Find("flag").localEulerAngles = Vector3.forward * 90;
                GradeScreeningTips_View1.SetActive(true);
            };

            InitJobScreening_view1();
            InitGradeScreening_view1();
            InitSelectInfo_view1();
        }

        void InitSelectInfo_view1()
        {
            // One slot widget is made per Equip subtype, and slot i is labelled with position i +
            // 1. The toggles start off until UpdateSelectInfo_view1 binds them.
            List<GameObject> _list = VoUtils.GetGameObjList(grid_View1, gradeScreeningInfo.FindAll(o => o.type == (uint)AuctionType.Equip).Count);	

            for (int i = 0; i < _list.Count; i++)
            {
                NGUITools.FindInChild<UILabel>(_list[i], "name").text = VoUtils.GetEquipPosName(i + 1);
                NGUITools.FindInChild<UIToggle>(_list[i], null).value = false;
            }
        }

        void UpdateSelectInfo_view1()
        {
            List<GameObject> _list = VoUtils.GetGameObjList(grid_View1, gradeScreeningInfo.FindAll(o => o.type == (uint)AuctionType.Equip).Count);
            for (int i = 0; i < _list.Count; i++)
            {
                // A slot is tied to the equipment row matching the current job, grade and position
                // i + 1. If no such row exists, the slot shows off and ignores clicks.
                SysEquipVo _vo = BaseDataMgr.instance.GetDataListByType<SysEquipVo>().Find(o => o.job == curJob && o.grade == curFilter && o.pos == i + 1);

                // A slot shows ticked only if the equipment exists, a record is loaded, and that
                // record's subtype list holds the slot position.
                NGUITools.FindInChild<UIToggle>(_list[i], null).value = (_vo != null) && (CurFocus.Count > 0) && CurFocus[0].subtypeList.Exists(o=>o == _vo.pos);

                // The handler is replaced on each refresh, so it captures the current slot's
                // equipment row. It reads the CurFocus field at click time, so it edits whichever
                // record is loaded then.
                NGUITools.FindInChild<UIToggle>(_list[i], null).onStateChange = delegate (bool s)
                {
                    if (_vo == null)
                    {
                        return;
                    }
                    if (s)
                    {
                        #region 关注
                        // Ticking adds the position once; a position already listed is not added
                        // again.
                        if (CurFocus.Count > 0 && !CurFocus[0].subtypeList.Exists(o => o == _vo.pos))
                        {
                            CurFocus[0].subtypeList.Add((byte)_vo.pos);
                        }
                        else if (CurFocus.Count <= 0)
                        {
                            // With no record loaded yet, the first tick creates one keyed by the
                            // current type, grade and job, holding this position.
                            PCustomDataType.PAuctionHouseFocus _temp = new PCustomDataType.PAuctionHouseFocus();
                            _temp.type = (byte)curType;
                            _temp.subtypeList.Add((byte)_vo.pos);
                            _temp.filter = (byte)curFilter;
                            _temp.job = (byte)curJob;
                            CurFocus.Add(_temp);
                        }
                        #endregion
                    }
                    else
                    {
                        #region 取消关注
                        // Unticking removes the position only when it is listed; without a record,
                        // nothing happens.
                        if (CurFocus.Count > 0 && CurFocus[0].subtypeList.Exists(o => o == _vo.pos))
                        {
                            CurFocus[0].subtypeList.Remove((byte)_vo.pos);
                        }
                        #endregion
                    }
                };
            }
        }

        void InitJobScreening_view1()
        {
            GameObject items = NGUITools.FindChild(JobScreeningTips_View1, "items");
            // Exactly three job entries are built, with labels chosen by index below.
            List<GameObject> _list = VoUtils.GetGameObjList(items.GetComponent<UIGrid>(), 3);

            for (int i = 0; i < _list.Count; i++)
            {
                GameObject _obj = _list[i];
                UIToggle _toggle = _obj.GetComponent<UIToggle>();
                // All job items share one handler, which works out the job from the toggle object
                // name.
                _toggle.onStateChange = onClickJobScreeningItem_view1;

                // Clicking any job item also closes the dropdown and turns the arrow back.
                NGUITools.AddMissingComponent<Button>(_obj).onClick = delegate (GameObject o)
                {
                    btn_job_View1.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
                    JobScreeningTips_View1.SetActive(false);
                };

                switch (i + 1)
                {
                    case 1:
                        NGUITools.FindInChild<UILabel>(_obj, "name").text = LanguageManager.GetWord("SubBuyView_700");
                        break;
                    case 2:
                        NGUITools.FindInChild<UILabel>(_obj, "name").text = LanguageManager.GetWord("SubBuyView_800");
                        break;
                    case 3:
                        NGUITools.FindInChild<UILabel>(_obj, "name").text = LanguageManager.GetWord("SubBuyView_900");
                        break;
                }
                // The entry whose index + 1 equals the player's job starts selected.
                if (i + 1 == MeVo.instance.job)
                {
                    _toggle.value = true;
                }
                else
                {
                    // optionCanBeNone is set briefly so NGUI lets a grouped toggle be forced off,
                    // then it is restored so the player cannot clear the whole group.
                    _toggle.optionCanBeNone = true;
                    _toggle.value = false;
                    _toggle.optionCanBeNone = false;
                }

                UpdateJobTogsInfo_view1();
            }
        }

        void onClickJobScreeningItem_view1(bool stare)
        {
            if (stare)
            {
                // Job items are expected to be named by 0-based index, so an item named "1" gives
                // job 2.
                curJob = byte.Parse(UIToggle.current.name) + 1;
                // A job change refetches the record for the new key, then refreshes the button
                // label and the slot ticks from it.
                CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);
                UpdateJobTogsInfo_view1();
                UpdateSelectInfo_view1();
            }
        }

        public void UpdateJobTogsInfo_view1()
        {
            switch (curJob)
            {
                case 1:
                    btn_job_View1.label.text = LanguageManager.GetWord("SubBuyView_700");
                    break;
                case 2:
                    btn_job_View1.label.text = LanguageManager.GetWord("SubBuyView_800");
                    break;
                case 3:
                    btn_job_View1.label.text = LanguageManager.GetWord("SubBuyView_900");
                    break;
            }
        }

        void InitGradeScreening_view1()
        {
            // The grade list is built from the first Equip (type, subtype) group only, so at least
            // one Equip row must exist.
            curgradeList = gradeScreeningInfo.FindAll(o => o.type == (uint)AuctionType.Equip);

            // The item objects are created only once; later calls reuse them and just rebind them.
            if (GradeScreeningList.Count <= 0)
            {
                GradeScreeningList = VoUtils.GetGameObjList(NGUITools.FindChild(GradeScreeningTips_View1, "items").GetComponent<UIGrid>(), curgradeList[0].list.Count);
            }


            for (int i = 0; i < GradeScreeningList.Count; i++)
            {
                setScreeningInfo_view1(GradeScreeningList[i], curgradeList[0].list[i], i);
            }

            // The button first shows the first grade, matching the item that
            // setScreeningInfo_view1 turns on at index 0.
            btn_grade_View1.label.text = curgradeList[0].list[0].type_name;
        }

        void setScreeningInfo_view1(GameObject go, TypeInfo vo, int index)
        {
            if (go == null)
            {
                return;
            }

            go.SetActive(true);

            UIToggle _toggle = go.GetComponent<UIToggle>();
            // All grade items share onClickScreeningItem_view1, which reads the filter id back
            // from the object name set below.
            _toggle.onStateChange = onClickScreeningItem_view1;

            // Index 0 starts on and the rest are forced off, using the same optionCanBeNone step
            // as the job list.
            if (index == 0)
            {
                _toggle.value = true;
            }
            else
            {
                _toggle.optionCanBeNone = true;
                _toggle.value = false;
                _toggle.optionCanBeNone = false;
            }

            NGUITools.AddMissingComponent<Button>(go).onClick = delegate (GameObject o)
            {
                btn_grade_View1.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
                GradeScreeningTips_View1.SetActive(false);
            };

            // Naming the item after the filter id is what lets the click handler parse curFilter
            // from UIToggle.current.name.
            go.name = vo.type.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.type_name;
            // Items are stacked downward 67.5 units apart, so index 2 sits at y = -135.
            go.transform.localPosition = new Vector3(0, (-45 * index) * 1.5f, 0);
        }

        void onClickScreeningItem_view1(bool stare)
        {
            if (stare)
            {
                // The filter id comes from the item name, so ids must fit in a byte.
                curFilter = byte.Parse(UIToggle.current.name);

                // Looks up the chosen grade's name in the current type's first group for the
                // button label.
                TypeInfo _vo = null;
                foreach (var item in curgradeList[0].list)
                {
                    if (item.type == curFilter)
                    {
                        _vo = item;
                        break;
                    }
                }
                // A grade change refetches the record for (type, new grade, job) and then redraws
                // the slot ticks.
                CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);
                btn_grade_View1.label.text = _vo.type_name;
                UpdateSelectInfo_view1();
            }
        }

        void UpdateView1()
        {
            // A job of 0 (just after a tab switch) falls back to the player's own job.
            curJob = (curJob != 0) ? curJob : MeVo.instance.job;
            // A filter of 0 falls back to the first grade of the first group, for example the
            // grade 10 in a list [10,20].
            curFilter = (curFilter != 0) ? curFilter : (int)curgradeList[0].list[0].type;

            CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);

            // The label is set from the current filter, so a filter missing from the first group's
            // list would leave Find with nothing.
            btn_grade_View1.label.text = curgradeList[0].list.Find(o => o.type == curFilter).type_name;
            UpdateJobTogsInfo_view1();
            UpdateSelectInfo_view1();
        }
        #endregion

        #region 初始化 类型2 翅膀
        /// <summary>
        /// Grade items of the equipment page, built once by InitGradeScreening_view1.
        /// </summary>
        List<GameObject> GradeScreeningList = new List<GameObject>();
        List<GameObject> GradeScreeningList_view2 = new List<GameObject>();

        GameObject GradeScreeningTips_View2;

        //已选择关注项
        UIGrid grid_View2;

        /// <summary>
        /// Wires up the wing page, which has only a grade dropdown with an extra "all" choice, then
        /// builds its slot toggles.
        /// </summary>
        void InitView2()
        {
            grid_View2 = FindInChild<UIGrid>("2/selectTypr/Grid");
            GradeScreeningTips_View2 = FindChild("2/GradeScreeningTips");

            FindInChild<UIWidgetContainer>("2/GradeScreeningTips/mask").onClick = delegate (GameObject o)
            {
                btn_grade_View2.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
                GradeScreeningTips_View2.SetActive(false);
            };

            btn_grade_View2 = FindInChild<Button>("2/gradeScreening");
            btn_grade_View2.onClick = delegate (GameObject o)
            {
                btn_grade_View2.transform.Find("flag").localEulerAngles = Vector3.forward * 90;
                GradeScreeningTips_View2.SetActive(true);
            };

            InitGradeScreening_view2();
            InitSelectInfo_view2();
        }

        void InitSelectInfo_view2()
        {
            List<GameObject> _list = VoUtils.GetGameObjList(grid_View2, gradeScreeningInfo.FindAll(o => o.type == (uint)AuctionType.Wing).Count);

            for (int i = 0; i < _list.Count; i++)
            {
                // Slot i is labelled as wing position i + 1, one slot per Wing subtype.
                NGUITools.FindInChild<UILabel>(_list[i], "name").text = VoUtils.GetWingEquipPosName(i + 1);
                NGUITools.FindInChild<UIToggle>(_list[i], null).value = false;
            }
        }

        void UpdateSelectInfo_view2()
        {
            List<GameObject> _list = VoUtils.GetGameObjList(grid_View2, gradeScreeningInfo.FindAll(o => o.type == (uint)AuctionType.Wing).Count);
            for (int i = 0; i < _list.Count; i++)
            {
                // A wing slot is tied to the first auction row of this type whose subtype is i +
                // 1. If none exists, the slot shows off and ignores clicks.
                SysAuctionVo _vo = BaseDataMgr.instance.GetDataListByType<SysAuctionVo>().Find(o => o.type == curType && o.subtype == i+1);

                // The slot shows ticked when the loaded record lists this subtype; the record is
                // keyed by the chosen grade, which may be 0 for "all".
                NGUITools.FindInChild<UIToggle>(_list[i], null).value = (_vo != null) && (CurFocus.Count > 0) && CurFocus[0].subtypeList.Exists(o => o == _vo.subtype);

                NGUITools.FindInChild<UIToggle>(_list[i], null).onStateChange = delegate (bool s) 
                {
                    if (_vo == null)
                    {
                        return;
                    }
                    if (s)
                    {
                        #region 关注
                        // Ticking adds the subtype once, or, when no record is loaded, creates one
                        // with the current type, grade and job, holding this subtype.
                        if (CurFocus.Count > 0 && !CurFocus[0].subtypeList.Exists(o => o == _vo.subtype))
                        {
                            CurFocus[0].subtypeList.Add((byte)_vo.subtype);
                        }
                        else if (CurFocus.Count <= 0)
                        {
                            PCustomDataType.PAuctionHouseFocus _temp = new PCustomDataType.PAuctionHouseFocus();
                            _temp.type = (byte)curType;
                            _temp.subtypeList.Add((byte)_vo.subtype);
                            _temp.filter = (byte)curFilter;
                            _temp.job = (byte)curJob;
                            CurFocus.Add(_temp);
                        }
                        #endregion
                    }
                    else
                    {
                        #region 取消关注
                        if (CurFocus.Count > 0 && CurFocus[0].subtypeList.Exists(o => o == _vo.subtype))
                        {
                            CurFocus[0].subtypeList.Remove((byte)_vo.subtype);
                        }
                        #endregion
                    }
                };
            }
        }

        void InitGradeScreening_view2()
        {
            curgradeList = gradeScreeningInfo.FindAll(o => o.type == (uint)AuctionType.Wing);

            if (GradeScreeningList_view2.Count <= 0)
            {
                // One more item than there are grades is made, because index 0 is the "all" entry
                // with filter id 0.
                GradeScreeningList_view2 = VoUtils.GetGameObjList(NGUITools.FindChild(GradeScreeningTips_View2, "items").GetComponent<UIGrid>(), curgradeList[0].list.Count + 1);
            }

            for (int i = 0; i < GradeScreeningList_view2.Count; i++)
            {
                // Item 0 gets the "all" entry; item i gets grade i - 1 from the first Wing group.
                if (i == 0)
                {
                    TypeInfo _temp = new TypeInfo(0, "全部");
                    setScreeningInfo_view2(GradeScreeningList_view2[i], _temp, i);
                }
                else
                {
                    setScreeningInfo_view2(GradeScreeningList_view2[i], curgradeList[0].list[i - 1], i);
                }
            }

            // The button starts on "all", matching item 0 being turned on.
            btn_grade_View2.label.text = "全部";
        }

        void setScreeningInfo_view2(GameObject go, TypeInfo vo, int index)
        {
            if (go == null)
            {
                return;
            }

            go.SetActive(true);

            UIToggle _toggle = go.GetComponent<UIToggle>();
            _toggle.onStateChange = onClickScreeningItem_view2;

            if (index == 0)
            {
                _toggle.value = true;
            }
            else
            {
                _toggle.optionCanBeNone = true;
                _toggle.value = false;
                _toggle.optionCanBeNone = false;
            }

            NGUITools.AddMissingComponent<Button>(go).onClick = delegate (GameObject o)
            {
                btn_grade_View2.transform.Find("flag").localEulerAngles = Vector3.forward * -90;
                GradeScreeningTips_View2.SetActive(false);
            };

            go.name = vo.type.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.type_name;
            go.transform.localPosition = new Vector3(0, (-45 * index) * 1.5f, 0);
        }

        void onClickScreeningItem_view2(bool stare)
        {
            if (stare)
            {
                // Filter 0 is the "all" item, so no grade-name lookup is done for it.
                curFilter = byte.Parse(UIToggle.current.name);

                if (curFilter == 0)
                {
                    btn_grade_View2.label.text = "全部";
                }
                else
                {
                    TypeInfo _vo = null;
                    foreach (var item in curgradeList[0].list)
                    {
                        if (item.type == curFilter)
                        {
                            _vo = item;
                            break;
                        }
                    }
                    btn_grade_View2.label.text = _vo.type_name;
                }
                CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);
                UpdateSelectInfo_view2();
            }
        }

        void UpdateView2()
        {
            // The wing page keys its records with job 0, whatever job was chosen on the equipment
            // page.
            curJob = 0;
            curFilter = (curFilter != 0) ? curFilter : 0;

            CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);

            // Filter 0 shows "all"; any other filter shows its grade name from the first Wing
            // group.
            btn_grade_View2.label.text = (curFilter == 0) ? "全部" : curgradeList[0].list.Find(o => o.type == curFilter).type_name;
            UpdateSelectInfo_view2();
        }
        #endregion

        #region 初始化 类型3 宠物
        List<SysAuctionVo> AuctionVo_View3 = new List<SysAuctionVo>();

        //已选择关注项
        UIGrid grid_View3;

        void InitView3()
        {
            grid_View3 = FindInChild<UIGrid>("3/ScrollView/Grid");

            InitSelectInfo_view3();
        }

        void InitSelectInfo_view3()
        {
            // Pet entries are the raw auction rows of that type, one toggle each, in table order.
            AuctionVo_View3 = listVo.FindAll(o => o.type == (uint)AuctionType.Pet);

            List<GameObject> _list = VoUtils.GetGameObjList(grid_View3, AuctionVo_View3.Count);

            for (int i = 0; i < _list.Count; i++)
            {
                // The row id is used as an item id to get the display name and icon.
                SysItemVo _vo = BaseDataMgr.instance.GetDataById<SysItemVo>(AuctionVo_View3[i].id);

                NGUITools.FindInChild<UILabel>(_list[i], "name").text = _vo.name;

                UIToggle _tog = NGUITools.FindInChild<UIToggle>(_list[i], "frame");
                _tog.value = false;

                // Each icon slot gets an item container, added only if missing, showing the goods
                // for this id.
                ItemContainer IC = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(_list[i], "icon")).initContainer();
                IC.setGoods((uint)_vo.id, 0, true);
                IC.updateGoodsSprite();
            }
        }

        void updateSelectInfo_view3()
        {
            List<GameObject> _list = VoUtils.GetGameObjList(grid_View3, AuctionVo_View3.Count);

            for(int i = 0; i < _list.Count; i++)
            {
                SysAuctionVo auction = AuctionVo_View3[i];

                UIToggle _tog = NGUITools.FindInChild<UIToggle>(_list[i], "frame");
                // Pet entries are tracked by goods id, so a tick shows when the loaded record's
                // goods list holds this row id.
                _tog.value = CurFocus.Count > 0 && CurFocus[0].goodsList.Exists(o => o == auction.id);

                _tog.onStateChange = delegate (bool s) 
                {
                    if (s)
                    {
                        #region 关注
                        if (CurFocus.Count > 0 && !CurFocus[0].goodsList.Exists(o => o == auction.id))
                        {
                            CurFocus[0].goodsList.Add(auction.id);
                        }
                        else if (CurFocus.Count <= 0)
                        {
                            PCustomDataType.PAuctionHouseFocus _temp = new PCustomDataType.PAuctionHouseFocus();
                            _temp.type = (byte)curType;

                            List<byte> _tempL = new List<byte>();
                            // A new record for this page lists every subtype of the current type,
                            // not just one, along with the ticked goods id.
                            for (int j = 0; j < curgradeList.Count; j++)
                            {
                                _tempL.Add((byte)curgradeList[j].SubType);
                            }
                            _temp.subtypeList = _tempL;

                            _temp.filter = (byte)curFilter;
                            _temp.job = (byte)curJob;

                            _temp.goodsList.Add(auction.id);

                            CurFocus.Add(_temp);
                        }
                        #endregion
                    }
                    else
                    {
                        #region 取消关注
                        // Unticking removes only the goods id; the subtype list is left as it is.
                        if (CurFocus.Count > 0 && CurFocus[0].goodsList.Exists(o=>o == auction.id))
                        {
                            CurFocus[0].goodsList.Remove(auction.id);
                        }
                        #endregion
                    }
                };
            }
        }

        void UpdateView3()
        {
            CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);
            updateSelectInfo_view3();
        }
        #endregion

        #region 初始化 类型4 坐骑
        List<SysAuctionVo> AuctionVo_View4 = new List<SysAuctionVo>();

        //已选择关注项
        UIGrid grid_View4;

        void InitView4()
        {
            grid_View4 = FindInChild<UIGrid>("4/ScrollView/Grid");

            InitSelectInfo_view4();
        }

        void InitSelectInfo_view4()
        {
            // Mount entries mirror the pet page, but their display names come from the equipment
            // table by the same id.
            AuctionVo_View4 = listVo.FindAll(o => o.type == (uint)AuctionType.Mount);

            List<GameObject> _list = VoUtils.GetGameObjList(grid_View4, AuctionVo_View4.Count);

            for (int i = 0; i < _list.Count; i++)
            {
                SysEquipVo _vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(AuctionVo_View4[i].id);

                NGUITools.FindInChild<UILabel>(_list[i], "name").text = _vo.name;

                UIToggle _tog = NGUITools.FindInChild<UIToggle>(_list[i], "frame");
                _tog.value = false;

                ItemContainer IC = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(_list[i], "icon")).initContainer();
                IC.setGoods((uint)_vo.id, 0, true);
                IC.updateGoodsSprite();
            }
        }

        void UpdateSelectInfo_view4()
        {
            List<GameObject> _list = VoUtils.GetGameObjList(grid_View4, AuctionVo_View4.Count);

            for (int i = 0; i < _list.Count; i++)
            {
                SysAuctionVo auction = AuctionVo_View4[i];

                UIToggle _tog = NGUITools.FindInChild<UIToggle>(_list[i], "frame");
                // Same tick rule as pets: the goods id must be in record 0's goods list.
                _tog.value = CurFocus.Count > 0 && CurFocus[0].goodsList.Exists(o => o == auction.id);

                _tog.onStateChange = delegate (bool s)
                {
                    if (s)
                    {
                        #region 关注
                        if (CurFocus.Count > 0 && !CurFocus[0].goodsList.Exists(o => o == auction.id))
                        {
                            CurFocus[0].goodsList.Add(auction.id);
                        }
                        else if (CurFocus.Count <= 0)
                        {
                            PCustomDataType.PAuctionHouseFocus _temp = new PCustomDataType.PAuctionHouseFocus();
                            _temp.type = (byte)curType;

                            // As with pets, a new record lists all subtypes of the current type.
                            List<byte> _tempL = new List<byte>();
                            for (int j = 0; j < curgradeList.Count; j++)
                            {
                                _tempL.Add((byte)curgradeList[j].SubType);
                            }
                            _temp.subtypeList = _tempL;
                            
                            _temp.filter = (byte)curFilter;
                            _temp.job = (byte)curJob;

                            _temp.goodsList.Add(auction.id);

                            CurFocus.Add(_temp);
                        }
                        #endregion
                    }
                    else
                    {
                        #region 取消关注
                        if (CurFocus.Count > 0 && CurFocus[0].goodsList.Exists(o => o == auction.id))
                        {
                            CurFocus[0].goodsList.Remove(auction.id);
                        }
                        #endregion
                    }
                };
            }
        }

        void UpdateView4()
        {
            // Mount records are refetched with whatever grade and job were last chosen, since this
            // page has neither dropdown.
            CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);
            UpdateSelectInfo_view4();
        }
        #endregion

        #region 初始化 类型5 材料道具
        Dictionary<uint/*子类型*/, List<SysAuctionVo>> AuctionVo_View5 = new Dictionary<uint, List<SysAuctionVo>>();

        //已选择关注项
        UIGrid grid_View5_Mode;
        UILabel title_View5_Mode;

        void InitView5()
        {
            title_View5_Mode = FindInChild<UILabel>("5/ScrollView/title");
            grid_View5_Mode = FindInChild<UIGrid>("5/ScrollView/Grid");

            InitSelectInfo_view5();
        }

        void InitSelectInfo_view5()
        {
            // Material rows are grouped by subtype. A row already in its group is skipped, so each
            // group lists unique rows in table order.
            var _listVO = listVo.FindAll(o => o.type == (uint)AuctionType.Mat);
            for (int i = 0; i < _listVO.Count; i++)
            {
                if (AuctionVo_View5.ContainsKey(_listVO[i].subtype))
                {
                    if (!AuctionVo_View5[_listVO[i].subtype].Contains(_listVO[i]))
                    {
                        AuctionVo_View5[_listVO[i].subtype].Add(_listVO[i]);
                    }
                }
                else
                {
                    List<SysAuctionVo> _temp = new List<SysAuctionVo>();
                    _temp.Add(_listVO[i]);
                    AuctionVo_View5.Add(_listVO[i].subtype, _temp);
                }
            }

            // Running vertical offset, so that each subtype's title and grid sit below the
            // previous group.
            int height = 0;

            foreach (var item in AuctionVo_View5)
            {
                // Each subtype gets its own grid cloned from the template grid and named after the
                // subtype, so UpdateSelectInfo_view5 can find it by path.
                UIGrid _grid = NGUITools.AddChild(FindChild("5/ScrollView"), grid_View5_Mode.gameObject).GetComponent<UIGrid>();
                _grid.transform.localPosition = new Vector3(0, grid_View5_Mode.transform.localPosition.y - height, 0);
                _grid.name = item.Key.ToString();

                // Each group's title is a clone of the template title, placed at x = 240 at the
                // same offset, and shows the group's subtype description.
                UILabel _title = NGUITools.AddChild(FindChild("5/ScrollView"), title_View5_Mode.gameObject).GetComponent<UILabel>();
                _title.transform.localPosition = new Vector3(240, title_View5_Mode.transform.localPosition.y - height, 0);
                _title.text = (item.Value.Count > 0) ? item.Value[0].subtype_desc : string.Empty;

                List<GameObject> _list = VoUtils.GetGameObjList(_grid, item.Value.Count);
                for (int i = 0; i < _list.Count; i++)
                {
                    SysItemVo _vo = BaseDataMgr.instance.GetDataById<SysItemVo>(item.Value[i].id);

                    NGUITools.FindInChild<UILabel>(_list[i], "name").text = _vo.name;

                    UIToggle _tog = NGUITools.FindInChild<UIToggle>(_list[i], "frame");
                    _tog.value = false;

                    ItemContainer IC = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(_list[i], "icon")).initContainer();
                    IC.setGoods((uint)_vo.id, 0, true);
                    IC.updateGoodsSprite();
                }

                // Items sit two to a row, 147 units per row, plus a 50-unit gap. For example, 5
                // items make 3 rows, so the offset grows by 441 + 50 = 491.
                height += (int)(((item.Value.Count + 1) / 2) * 98 * 1.5f + 50);
            }
            // The templates are hidden once cloned, so only the per-subtype copies show.
            grid_View5_Mode.SetActive(false);
            NGUITools.SetActive(title_View5_Mode, false);
        }

        void UpdateSelectInfo_view5()
        {
            foreach (var item in AuctionVo_View5)
            {
                // Finds each group's grid by the subtype name given to its clone at build time.
                UIGrid _grid = FindInChild<UIGrid>("5/ScrollView/" + item.Key);
                List<GameObject> _list = VoUtils.GetGameObjList(_grid, item.Value.Count);
                for (int i = 0; i < _list.Count; i++)
                {
                    SysAuctionVo auctionVo = item.Value[i];
                    // The group key is stored as a byte in the record, so material subtypes must
                    // fit in 0 to 255.
                    byte subType = (byte)item.Key;

                    UIToggle _tog = NGUITools.FindInChild<UIToggle>(_list[i], "frame");
                    // A material tick shows when record 0's goods list holds this row id.
                    _tog.value = CurFocus.Count > 0 && CurFocus[0].goodsList.Exists(o => o == auctionVo.id);

                    _tog.onStateChange = delegate (bool s)
                    {
                        if (s)
                        {
                            #region 关注
                            if (CurFocus.Count > 0 && !CurFocus[0].goodsList.Exists(o => o == auctionVo.id))
                            {
                                CurFocus[0].goodsList.Add(auctionVo.id);
                                // Ticking a material also lists its subtype, once, so the record
                                // always names the group of any goods it holds.
                                if (!CurFocus[0].subtypeList.Exists(o => o == subType))
                                {
                                    CurFocus[0].subtypeList.Add(subType);
                                }
                            }
                            else if (CurFocus.Count <= 0)
                            {
                                PCustomDataType.PAuctionHouseFocus _temp = new PCustomDataType.PAuctionHouseFocus();
                                _temp.type = (byte)curType;
                                // A new material record holds only this item's subtype, unlike
                                // pets and mounts, which list all subtypes.
                                _temp.subtypeList = new List<byte>() { subType };
                                _temp.filter = (byte)curFilter;
                                _temp.job = (byte)curJob;

                                _temp.goodsList.Add(auctionVo.id);

                                CurFocus.Add(_temp);
                            }
                            #endregion
                        }
                        else
                        {
                            #region 取消关注
                            if (CurFocus.Count > 0 && CurFocus[0].goodsList.Exists(o => o == auctionVo.id))
                            {
                                CurFocus[0].goodsList.Remove(auctionVo.id);

                                // After removing the goods id, the item's subtype group is checked
                                // for any other goods still listed.
                                List<SysAuctionVo> _vo5_list = AuctionVo_View5[auctionVo.subtype];
                                bool _isAll = true;
                                for (int j = 0; j < _vo5_list.Count; j++)
                                {
                                    // If any item of the same subtype is still listed, the subtype
                                    // stays. For example, with goods A and B in subtype 2 both
                                    // ticked, unticking A keeps subtype 2, and then unticking B
                                    // removes it.
                                    if (CurFocus[0].goodsList.Exists(o => o == _vo5_list[j].id))
                                    {
                                        _isAll = false;
                                        break;
                                    }
                                }

                                if (_isAll)
                                {
                                    CurFocus[0].subtypeList.Remove((byte)auctionVo.subtype);
                                }

                            }
                            #endregion
                        }
                    };
                }
            }
        }

        void UpdateView5()
        {
            // Materials are refetched with the last chosen grade and job, since this page has no
            // dropdowns, then every group's ticks are redrawn.
            CurFocus = Singleton<AuctionMode>.Instance.GetPAuctionHouseFocusData(curType, curFilter, curJob);
            UpdateSelectInfo_view5();
        }
        #endregion
    }
}
