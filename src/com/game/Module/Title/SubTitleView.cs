/*
 * Shows the player's titles in a tabbed panel. Choosing a tab filters the configured titles by
 * type and builds one row per title; selecting a row fills the left-hand detail panel with its
 * icon, colored name, requirement, duration and attribute bonuses. The OK button puts the selected
 * title on or takes it off through RoleMode, and RoleMode's dataUpdated event rebuilds either the
 * list or just the detail panel. The tab handler sets curToggle and subViewType, UpdateList fills
 * curTitleList and picks its first row, and UpdateCurTitle and Update both read curTitleVo.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Manager;

namespace com.game.Module.Title
{
    class SubTitleView : BaseView<SubTitleView>
    {
        /// <summary>
        /// Values match the type field of SysTitleVo rows; UpdateList keeps only titles whose type
        /// equals the current value.
        /// </summary>
        public enum SubViewType
        {
            rank = 3,       //排行榜
            timeLimit = 4,  //限时 弹出团队副本
            daluandou = 6,
            consume = 7,    //消费累计
            diy = 8,    //自定义
        }

        /// <summary>
        /// All title configuration rows keyed by id, loaded once in Init.
        /// </summary>
        private Dictionary<uint, object> titles;
        private GameObject itemModel;
        private UIScrollView scrollView;
        private UIGrid grid;
        private UIGrid tabGrid;
        /// <summary>
        /// Titles shown for the current tab, in display order; each row's name is its index into
        /// this list.
        /// </summary>
        private List<SysTitleVo> curTitleList;
        private UISprite spTitle;
        private UILabel labTitle;
        private UILabel labNeed;
        private UILabel labDesc;
       
        private UILabel labValue1;
        private UILabel labValue2;
        private UILabel labValue3;
        private UILabel labValue4;
        private UILabel labZhanli;

        private UIToggle curToggle;

        private Button btnOk;

        private UIToggle[] tgs;

        private UIGrid valueGrid;

        private SysTitleVo curTitleVo;

        /// <summary>
        /// Time.time at which Update next refreshes the countdown text.
        /// </summary>
        private float nextUpdateTime = 0;

        public override string url
        {
            get { return "UI/Title/TitleView.assetbundle"; }
        }

        public override int panelID
        {
            get { return 66; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Starts as rank; OnStateChange changes it when another tab turns on.
        /// </summary>
        private SubViewType subViewType = SubViewType.rank;

       
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj)
            {
                CloseView();
            };

            curTitleList = new List<SysTitleVo>();
            titles = BaseDataMgr.instance.GetDicByType<SysTitleVo>();

            // The template row is the grid's first child. It is hidden here and later reused as
            // row 0, because UpdateList looks rows up by index name.
            itemModel = FindChild("right/grid/0");
            itemModel.SetActive(false);
            
            scrollView = FindInChild<UIScrollView> ("right");
            grid = FindInChild<UIGrid>("right/grid");
            
            tabGrid = FindInChild<UIGrid>("menu");
            // Every tab under menu gets the same handler, which tells the tabs apart by GameObject
            // name.
            tgs = FindChild("menu").transform.GetComponentsInChildren<UIToggle>();
            foreach (UIToggle ut in tgs)
            {
                ut.onStateChange = OnStateChange;
            }

            // While no tab has been chosen, the first one found under menu is treated as current.
            if (curToggle == null)
            {
                curToggle = tgs[0];
            }
          
            spTitle = FindInChild<UISprite>("left/title"); 
            labTitle = FindInChild<UILabel>("left/name"); 
            labNeed  = FindInChild<UILabel>("left/need"); 
            labDesc =  FindInChild<UILabel>("left/time");

            labValue1 =  FindInChild<UILabel>("left/grid/0"); 
            labValue2 =  FindInChild<UILabel>("left/grid/1"); 
            labValue3 =  FindInChild<UILabel>("left/grid/2"); 
            labValue4 =  FindInChild<UILabel>("left/grid/3"); 

            valueGrid = FindInChild<UIGrid>("left/grid");

            labZhanli = FindInChild<UILabel>("left/zhanli"); 
            btnOk = FindInChild<Button>("left/btn_ok");
            btnOk.onClick = OnOk;
            // Init builds no rows itself; rows appear when a tab turns on or when dataUpdated
            // receives UPDATE_TITLE_LIST.
            RoleMode.Instance.RequestTitleList();  
        }

        private void OnStateChange(bool state)
        {
           
            // Only the tab that turns on acts; the one turning off reports false and is ignored.
            if (state)
            {
                curToggle = UIToggle.current;
                // ckb_diy is checked on its own, and the chain below cannot override it because
                // its names differ; a name that matches none of the checks keeps the previous
                // subViewType.
                if (UIToggle.current.name.Equals("ckb_diy"))
                {
                    subViewType = SubViewType.diy;
                }
                if (UIToggle.current.name.Equals("ckb_ph"))
                {
                    subViewType = SubViewType.rank;
                }                  
                else if (UIToggle.current.name.Equals("ckb_xs"))
                {
                    subViewType = SubViewType.timeLimit;
                } 
                else if (UIToggle.current.name.Equals("ckb_xf"))
                {
                    subViewType = SubViewType.consume;
                }            
                // Once the rows are rebuilt, the scroll view position is reset and the grid lays
                // its rows out again.
                UpdateList(curToggle); 
                scrollView.ResetPosition();
                grid.Reposition();
            }
        }

        private void OnTitleStateChange(bool state)
        {
            if (state)
            {
                // UpdateList names each row after its list index, so parsing the name gives back
                // the selected title.
                curTitleVo = curTitleList[int.Parse(UIToggle.current.name)];
                UpdateCurTitle();
            }
        }

        private void UpdateCurTitle()
        {
            if (curTitleVo == null)
            {
                return;
            }

            // The button is enabled only for titles already in RoleMode's titleList.
            btnOk.isEnabled = RoleMode.Instance.titleList.Contains((uint)this.curTitleVo.id);

            spTitle.atlas = AtlasManager.Instance.GetAtlas("TitleIcon");
            spTitle.IsGray = false; 
            spTitle.spriteName = curTitleVo.res_id.ToString(); 
            spTitle.MakePixelPerfect();
            labTitle.text = curTitleVo.name;
            // border_color is parsed into at least three integers, which are divided by 256 to
            // give red, green and blue.
            int[] borderColor = StringUtils.GetArrayStringToInt(curTitleVo.border_color);
            labTitle.color = new Color(borderColor[0] / 256f, borderColor[1] / 256f, borderColor[2] / 256f, 254f / 256f);
            labNeed.text = curTitleVo.intro;

            // For timed titles, the fixed duration is shown only when no titleTimeInfo entry
            // matches this id. When an entry matches, the text is left for Update to fill with the
            // remaining time.
            if (curTitleVo.last_time > 0)
            {
                bool flag = false;
                foreach (PCustomDataType.PKeyValue p in RoleMode.Instance.titleTimeInfo)
                {
                    if (p.key == curTitleVo.id)
                    {
                        flag = true;
                    }
                }

                if (!flag)
                {
                    labDesc.text = LanguageManager.GetWord("TitleView_300");
                    // Whole days use the day format, so a last_time of 172800 shows 2. A value of
                    // 90000 is not a multiple of 86400, so it goes through TimeUtil instead.
                    if (curTitleVo.last_time % 86400 == 0)
                    {                       
                        labDesc.text += string.Format(LanguageManager.GetWord("TitleView_400"), curTitleVo.last_time / 86400);
                    }
                    else
                    {
                        labDesc.text += TimeUtil.GetTimeDdHhmmss2(curTitleVo.last_time);
                    } 
                }            
            }
            else if(subViewType == SubViewType.consume)
            {
                // Consumption titles without a duration show the player's consumeDiam total.
                labDesc.text = string.Format(LanguageManager.GetWord("TitleView_600"),MeVo.instance.consumeDiam);
            }
            else
            {
                labDesc.text = string.Empty;
            }

           

            if (curTitleVo.capacity == 0)
            {
                NGUITools.SetActive(labZhanli, false);
            }
            else
            {
                NGUITools.SetActive(labZhanli, true);
                labZhanli.text = "+" + curTitleVo.capacity;
            }

            // Each inner array is one bonus: an attribute id, a 0 or 1 kind flag, and the value.
            int[][] attrArr = StringUtils.GetArrayStringToInt2(curTitleVo.attr);
            // The grid is placed by bonus count: one row, two rows, and three or more rows each
            // get a fixed position.
            if (attrArr.Length == 1)
            {
                valueGrid.transform.localPosition = new Vector3(-25, -100f, 0);
            }
            else if (attrArr.Length == 2)
            {                
                valueGrid.transform.localPosition = new Vector3(-115f, -100f, 0);
            }
            else
            {
                valueGrid.transform.localPosition = new Vector3(-115f, -80f, 0);
            }

            // All four labels are cleared first so bonuses from the previously selected title do
            // not remain; only as many as attrArr holds are filled below.
            labValue4.text = labValue3.text = labValue2.text = labValue1.text = string.Empty;

            for (int i = 0; i < attrArr.Length; i++)
            {
                int[] arr = attrArr[i];
                if (arr[1] == 0)
                {
                    //固定值 0，百分比：1
                    valueGrid.FindInChild<UILabel>(i.ToString()).text = "[ba926e]" + VoUtils.GetRoleAttr(arr[0]) + "[-][00cc2d]+" + arr[2];
                }
                else
                {
                    // Percentage values are stored in hundredths, so 1550 is shown as 15.5%.
                    valueGrid.FindInChild<UILabel>(i.ToString()).text = "[ba926e]" + VoUtils.GetRoleAttr(arr[0]) + "[-][00cc2d]+" + arr[2] / 100f + "%";
                }

                // The OK label depends on whether MeVo's titleList already holds this title. This
                // matches OnOk, which takes a held title off and puts any other on.
                if (MeVo.instance.titleList.Contains((uint)this.curTitleVo.id))
                {
                    btnOk.label.text = LanguageManager.GetWord("TitleView_100");
                }
                else
                {
                    btnOk.label.text = LanguageManager.GetWord("TitleView_200");
                }
            }
        }

        private void UpdateList(UIToggle curToggle)
        {    
            // Clearing first means a tab with no matching titles ends with an empty list and takes
            // the branch that hides the tab.
            curTitleList.Clear();
            if (curToggle.name.Equals("ckb_xf")
            || curToggle.name.Equals("ckb_diy")
            || curToggle.name.Equals("ckb_ph")
                || curToggle.name.Equals("ckb_xs"))
            {
                foreach (SysTitleVo vo in titles.Values)
                {
                    if (vo.type == (int)subViewType)
                    {                        
                        // Titles that GameConfig marks as closed for display are left out.
                        if (!GameConfig.IsDisplayClose((uint)vo.id, DisplayCloseType.Title))
                        {
                            curTitleList.Add(vo);
                        }
                    }
                }

                if (curTitleList.Count > 0)
                {
                    // Titles in RoleMode's titleList come first, and each group is sorted by
                    // ascending id. For example, held titles 5 and 2 with unheld titles 9 and 1
                    // sort as 2, 5, 1, 9.
                    curTitleList.Sort(delegate(SysTitleVo l, SysTitleVo r)
                    {
                        bool leftFlag = RoleMode.Instance.titleList.Contains((uint)l.id);
                        bool rightFlag = RoleMode.Instance.titleList.Contains((uint)r.id);

                        if (leftFlag && rightFlag)
                        {
                            return l.id.CompareTo(r.id);
                        }

                        if (leftFlag)
                        {
                            return -1;
                        }

                        if (rightFlag)
                        {
                            return 1;
                        }

                        return l.id.CompareTo(r.id);
                    });           

                    // The loop runs to the larger of the list size and the row count. Existing
                    // rows are reused by index name, missing rows are cloned from itemModel, and
                    // leftover rows are hidden.
                    for (int i = 0; i < curTitleList.Count || i < grid.transform.childCount; i++)
                    {
                        if (i < curTitleList.Count)
                        {
                            SysTitleVo vo = curTitleList[i];
                            Transform trans = grid.transform.Find(i.ToString());

                            GameObject gameObject;                           

                            if (trans == null)
                            {                                
                                gameObject = NGUITools.AddChild(grid.gameObject, itemModel);                             
                            }
                            else
                            {
                                gameObject = trans.gameObject;
                            }
                            gameObject.name = i.ToString();

                            UISprite spTitle = NGUITools.FindInChild<UISprite>(gameObject, "title");
                            spTitle.atlas = AtlasManager.Instance.GetAtlas("TitleIcon");
                            spTitle.spriteName = vo.res_id.ToString();
                            UILabel labName = NGUITools.FindInChild<UILabel>(gameObject, "name");
                            labName.text = vo.name;
                            spTitle.IsGray = false;

                            int[] borderColor = StringUtils.GetArrayStringToInt(vo.border_color);                          
                            labName.color = new Color(borderColor[0] / 256f, borderColor[1] / 256f, borderColor[2] / 256f, 254f / 256f);                            
                            spTitle.MakePixelPerfect();
                            gameObject.SetActive(true);

                            UIToggle toggle = gameObject.GetComponent<UIToggle>();
                            toggle.onStateChange = OnTitleStateChange;

                            // The first row is selected and the detail panel filled at once; the
                            // other rows are marked not to start active.
                            if (i == 0)
                            {
                                toggle.value = true;
                                curTitleVo = curTitleList[0];
                                UpdateCurTitle();
                            }
                            else
                            {
                                toggle.startsActive = false;
                            }       
                        }
                        else
                        {
                            grid.transform.Find(i.ToString()).gameObject.SetActive(false);
                        }
                    }
                    grid.Reposition();
                }
                else
                {
                    // A tab with nothing to show is hidden, the tab grid closes the gap, and the
                    // first other visible tab is turned on instead.
                    curToggle.SetActive(false);
                    tabGrid.Reposition();
                    foreach (UIToggle ut in tgs)
                    {
                        if (ut != curToggle && ut.gameObject.activeSelf)
                        {
                            ut.value = true;
                            break;
                        }
                    }
                }
            }
        }

        void OnOk(GameObject obj)
        {
            RoleMode rm = Singleton<RoleMode>.Instance; 
            // The same button toggles by title id: a held title is taken off and any other is put
            // on. The view refreshes when RoleMode raises dataUpdated.
            if (MeVo.instance.titleList.Contains((uint)curTitleVo.id))
            {
                rm.PutOffTitle((uint)curTitleVo.id);
            }
            else
            {
                rm.PutOnTitle((uint)this.curTitleVo.id);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to RoleMode so the list and detail panel follow its changes;
            // CancelUpdateHandler removes the same handler.
            RoleMode.Instance.dataUpdated += dataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            RoleMode.Instance.dataUpdated -= dataUpdated;
        }

        private void dataUpdated(object sender, int code)
        {
            RoleMode rm = Singleton<RoleMode>.Instance;
            // A new title list rebuilds the rows and then refreshes the detail panel; a single
            // title change only refreshes the detail panel.
            if (code == rm.UPDATE_TITLE_LIST)
            {            
                UpdateList(curToggle);
                UpdateCurTitle();
            }
            else if (code == rm.UPDATE_TITLE)
            {
                UpdateCurTitle();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            Vector3 pos = gameObject.transform.localPosition;
            // Only x is forced to 10; y and z keep their values from opening.
            pos.x = 10;
            gameObject.transform.localPosition = pos;  
        }        

        public override void Update()
        {
            // Runs at most twice a second. nextUpdateTime moves 0.5 seconds ahead before the null
            // checks, so a frame that returns early still waits for the next slot.
            if (Time.time >= nextUpdateTime)
            {
                nextUpdateTime = Time.time + .5f;
                if (curTitleVo == null || gameObject == null || labDesc == null)
                {
                    return;
                }

                // For a title with a running timer, the label shows the remaining seconds from
                // titleTimeInfo and replaces whatever UpdateCurTitle wrote.
                foreach (PCustomDataType.PKeyValue p in RoleMode.Instance.titleTimeInfo)
                {
                    if (p.key == curTitleVo.id)
                    {
                        labDesc.text = string.Format("[00cc2d]{0}[-]", LanguageManager.GetWord("TitleView_500"));
                        labDesc.text += TimeUtil.GetTimeDdHhmmss((int)p.val);
                    }
                }
            }
        }
    }
}
