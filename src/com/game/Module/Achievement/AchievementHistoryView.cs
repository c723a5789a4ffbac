/*
 * Shows an achievement list with a left column of type buttons, one expandable subtype panel
 * placed under the open type, and a right grid of achievement rows for the chosen type and
 * subtype. The shared fields curType and curSubType drive the row filter and the red-dot tips. On
 * open, updateType builds the type buttons and onTypeClick expands the first one: GetSubtypeData,
 * then updateSubType, then resetTypePos to lay out the column. When AchievementMode raises
 * dataUpdated with code 1, the rows and tips are redrawn. Claims go to AchievementControl, either
 * one id from a row button or a batch from the claim-all button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using Object = UnityEngine.Object;

namespace com.game.module.Achievement
{
    class AchievementHistoryView : BaseView<AchievementHistoryView>
    {

        private UIGrid rightGrid;
        /// <summary>
        /// Type value of the open category. SetLeftTips and resetTypePos compare it with a list
        /// index plus one and with a child index, so tips and layout line up only when type values
        /// run 1, 2, 3 in table order.
        /// </summary>
        private int curType;
        /// <summary>
        /// Zero makes ChangeRight show every subtype of curType. Any other value filters to that
        /// subtype. It is set to 1 on open and later from the name of the toggled subtype button.
        /// </summary>
        private int curSubType;
        /// <summary>
        /// Name of the subtype panel inside tfTypes. resetTypePos and resetTypeState skip the child
        /// with this name when walking the type buttons.
        /// </summary>
        const string SUBTYPE_NAME = "subType";
        /// <summary>
        /// Child 0 is not a type button: updateType counts childCount - 1 type objects and uses
        /// GetChild(i + 1) for type index i.
        /// </summary>
        private Transform tfTypes;
        private Transform tfSubTypes;
        private UIGrid gridSubType;

        private UIScrollView scroll;
        private Public.UIArrowScrollMove ScrollArrow;
        private ItemAsynCreater itemCreat;//创建主类型
        /// <summary>
        /// True while a type is expanded. resetTypePos only calls duiyingID while it is set.
        /// </summary>
        private bool isopenchildren;
        private Button btnAllGet;
		private List<ushort> listallget;
        GameObject itemKindViewsubType;
        Sprite labBg;
        UIToggle tog;
        GameObject itemMode;
        private int istwoOnClick;
        private List<int> TypeListNew;
        private List<SysAchievementTypeVo> listType;
        private byte NO_TYPE;
        public override bool IsLazyUI { get { return true; } }
        public override ViewLayer layerType  { get { return ViewLayer.NoneLayer; } }
        protected override void Init()
        {
            rightGrid = this.FindInChild<UIGrid>("right/grid");
            // Template row "0". ChangeRight clones it for missing rows and reassigns it to each
            // existing row it finds.
            itemMode = rightGrid.FindChild("0");
          
            // Every grid reposition also resets the right scroll view.
            rightGrid.onReposition = this.FindInChild<UIScrollView>("right").ResetPosition;

            itemKindViewsubType = FindChild("itemKindView/subType");
            tog = itemKindViewsubType.FindInChild<UIToggle>("0");
                
            tfTypes = this.FindInChild<Transform>("itemKindView");
            scroll = this.FindInChild<UIScrollView>("itemKindView");
            tfSubTypes = this.FindInChild<Transform>("itemKindView/subType");
            // Hidden until a type is first expanded; updateSubType turns it on.
            tfSubTypes.gameObject.SetActive(false);
            gridSubType = tfSubTypes.GetComponent<UIGrid>();

            itemCreat = tfTypes.gameObject.AddMissingComponent<ItemAsynCreater>();
            // The arrow helper shares itemCreat, whose itemList updateType fills with the type
            // buttons.
            ScrollArrow = tfTypes.gameObject.AddMissingComponent<Public.UIArrowScrollMove>()
                         .Init(tfTypes.gameObject, itemCreat);//箭头滑动初始化

            ScrollArrow.autoHideBtn = false;
            isopenchildren = true;
			btnAllGet = this.FindInChild<Button>("btnAllGet");
            this.FindInChild<Button>("btnAllGet").onClick = (a) =>
            {
                GetRewardAll();
            };
            istwoOnClick = 0;
           
        }
        protected override void HandleAfterOpenView()
        {
            // Must run before onTypeClick, which indexes listType by the button name.
            updateType();
            if (this.listType != null)
            {
                curType = this.listType[0].type;
            }
            curSubType = 1;
            // Child 1 is the button for type index 0. InitAchievementType switched its toggle on
            // because it is named "0", so onTypeClick takes its expanding branch.
            onTypeClick(tfTypes.GetChild(1).gameObject);
            SetLeftTips();
        }

        public override void RegisterUpdateHandler() { Singleton<AchievementMode>.Instance.dataUpdated += this.OnDataUpdated; }
        public override void CancelUpdateHandler() { Singleton<AchievementMode>.Instance.dataUpdated -= this.OnDataUpdated; }

        private void OnDataUpdated(object sender, int code)
        {
            // Other codes are ignored. Passing curType keeps the grid's single reposition because
            // the type does not change.
            if (code == 1)
            {
                ChangeRight(curType);
                SetLeftTips();
            }
        }
        /// <summary>
        /// Sets the label from the type record, and turns on the toggle of the button named "0",
        /// which setTypeInfo gives to the first type.
        /// </summary>
        private void InitAchievementType(GameObject obj, SysAchievementTypeVo vo)
        {
            UILabel lb = obj.FindInChild<UILabel>("name");
            lb.text = vo.name;
            UIToggle togObj = obj.GetComponent<UIToggle>();

            if (obj.name.Equals("0")) 
            {
                togObj.value = true;
            }
        }
        //成就小红点显示
        void SetLeftTips() 
        {
            // A type gets its red dot when AchievementMode info holds an entry of that type with a
            // non-empty doList. The tips path uses the index name set by setTypeInfo.
            List<SysAchievementTypeVo> Type = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();

            for (int i = 0; i < Type.Count; i++)
            {
                GameObject obj = FindChild("itemKindView/" + i + "/tips");
                if (Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.type == Type[i].type && ac.doList.Count > 0) >= 0) 
                {
                    obj.SetActive(true);
                }
                else
                {
                    obj.SetActive(false);
                }
                // The current type's subtypes are refreshed on the same pass. For example, curType
                // 2 matches at i = 1.
                if (curType == (i + 1))
                {
                    // Subtype buttons are named by subtype value, so j, read from each button's
                    // name, is the subtype. A name that is not a number is skipped.
                    for (int k = 0; k < itemKindViewsubType.transform.childCount; k++)
                    {
                        int j;
                        if (!int.TryParse(itemKindViewsubType.transform.GetChild(k).name, out j))
                        {
                            continue;
                        }
                        GameObject objsub = FindChild("itemKindView/subType/" + j + "/tips");
                        if (objsub == null)
                        {
                            continue;
                        }
                        if (Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => v.type == curType && v.subtype == j && v.doList.Count > 0) >= 0)
                        {
                            objsub.SetActive(true);
                        }
                        else
                        {
                            objsub.SetActive(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike SetLeftTips, it builds each path from the counter j, so subtype buttons must be
        /// named 1 to childCount and each must have a tips child.
        /// </summary>
        void SetLeftSubTips()//更新子类型
        {
            List<SysAchievementTypeVo> Type = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
            for (int i = 0; i < Type.Count; i++)
            {
                if (curType == (i + 1))
                {                  
                    for (int j = 1; j <= itemKindViewsubType.transform.childCount; j++)
                    {
                        GameObject objsub = FindChild("itemKindView/subType/" + (j)+"/tips");
                        if (Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => v.type == this.curType && v.subtype == j && v.doList.Count > 0) >= 0)
                        {
                            objsub.SetActive(true);
                        }
                        else
                        {
                            objsub.SetActive(false);
                        }                        
                    }
                }   
            }

        }
        /// <summary>
        /// Sort order: claimable ids (in any entry's doList) first, then unclaimed before claimed
        /// (doneList), then by ascending id. For example, if x is claimable and y is not,
        /// false.CompareTo(true) gives -1, so x comes first. Each call scans the whole info list up
        /// to four times.
        /// </summary>
        private int ComparisonAchievement(SysAchievementVo x, SysAchievementVo y)
        {
            bool have1 = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doList.Contains((uint)x.id)) >= 0;
            bool have2 = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doList.Contains((uint)y.id)) >= 0;
            int ret = have2.CompareTo(have1);
            if (ret == 0)
            {
                have1 = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doneList.Contains((uint)x.id)) >= 0;
                have2 = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doneList.Contains((uint)y.id)) >= 0;
                ret = have1.CompareTo(have2);
                if (ret == 0)
                {
                    ret = x.id.CompareTo(y.id);
                }
            }

            return ret;
        }
        /// <summary>
        /// Needs an info entry with the record's type and subtype: Find yields null otherwise, and
        /// that entry's lists are read below.
        /// </summary>
        private void InitSysAchievementVo(GameObject obj, SysAchievementVo vo)
        {
            var MsgAchieve = Singleton<AchievementMode>.Instance.Info;
            uint id = (uint)vo.id;
            var achieve = MsgAchieve.list.Find(ac => ac.type == vo.type && ac.subtype == vo.subtype);
            // Rows filled by ChangeRight already match curType, so this only hides rows of another
            // type.
            obj.SetActive(vo.type == this.curType);

            UILabel lblName = obj.FindInChild<UILabel>("name");
            lblName.text = vo.name;
            UISprite spriteName = obj.FindInChild<UISprite>("item");
            // Background width follows the name. For example, a 100-wide label gives a 138-wide
            // sprite at unchanged height.
            spriteName.SetDimensions(lblName.width + 38, spriteName.height);

            UILabel dece = obj.FindInChild<UILabel>("desc");
            dece.text = vo.dec;


            // An id in doneList shows the isGet marker; an id in doList makes the claim button
            // visible.
            bool isGet = achieve.doneList.Contains(id);
            bool isDone = achieve.doList.Contains(id);

            GameObject state = obj.FindChild("isGet");
            state.SetActive(isGet);

            Button btnGet = obj.FindInChild<Button>("btnGet");
            // The second call overrides the first, so the button's visibility follows isDone
            // alone.
            btnGet.SetActive(!isGet); btnGet.SetActive(isDone);
            // The lambda captures this row's id, so each button claims its own achievement.
            btnGet.onClick = o => GetReward(id);

            //执行计数 执行进度条
            UISlider slider = obj.FindInChild<UISlider>("slider");
            UILabel num = obj.FindInChild<UILabel>("slider/label");
            // This one type/subtype pair shows 0/1 or 1/1 instead of a counter.
            if (vo.type == 3 && vo.subtype == 18)
            {
                num.text = (isGet || isDone) ? "1/1" : "0/1";
                slider.value = (isGet || isDone) ? 1 : 0;
            }
            else
            {
                // Shows achieve.n against the condition, or a full bar once claimable or claimed.
                // For example, n 3 and condition 10 give "3/10" and 0.3.
                num.text = ((uint)((isGet || isDone) ? vo.condition : (int)achieve.n)).ToString() + "/" + vo.condition.ToString();
                slider.value = (isGet || isDone) ? 1 : achieve.n / (float)vo.condition;
            }

            UILabel gold = obj.FindInChild<UILabel>("reward/reward");
            gold.text = vo.reward.ToString();
            UILabel att = obj.FindInChild<UILabel>("att/att");
            // Reads the second element of item_reward, so that array needs at least two entries.
            att.text = vo.item_reward[1].ToString();
        }
        private void GetReward(uint id)
        {
            // Nothing local changes here; rows are redrawn when OnDataUpdated receives code 1.
            Singleton<AchievementControl>.Instance.GetReward(id);
        }
        //类型根据类型（左侧大类）多级修改一个方式
        private void ChangeRight(int type)
        {
            // True when switching to another type; the grid is then repositioned a second time.
            bool doubleClick = curType != type;

            curType = type;
            List<SysAchievementVo> vos = new List<SysAchievementVo>();
            if (curSubType == 0)
            {
                vos = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type);
            }
            else
            {
                vos = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type && vo.subtype == curSubType);
            }
            vos.Sort(ComparisonAchievement);

            // Runs to the larger of the row count and the child count. Rows are reused by index
            // name, missing ones are cloned, and surplus ones are hidden. For example, 5 records
            // and 8 rows hide rows 5 to 7, while 10 records and 8 rows clone rows 8 and 9.
            for (int i = 0; i < vos.Count || i < rightGrid.transform.childCount; i++)
            {
				GameObject obj;
				obj = FindChild("right/grid/"+i);
				if (obj == null)
				{
					obj = rightGrid.gameObject.AddChild(itemMode);
					obj.name = i.ToString();
				}
				else
				{
					// Later clones copy the last existing row visited rather than row "0".
					itemMode = obj;
				}

                if (i < vos.Count)
                {
                    InitSysAchievementVo(obj, vos[i]);
                }
                else
                {
                    obj.SetActive(false);
                }
            }
            this.rightGrid.Reposition();
            if (doubleClick) this.rightGrid.Reposition();
        }
        /// <summary>
        /// Collects distinct subtypes in table order and maps each to the name of its first record.
        /// For example, subtypes 1, 1, 2 give TypeListNew [1, 2]. updateSubType indexes
        /// TypeListNew, so this must run first for the same type.
        /// </summary>
        private Dictionary<int, string> GetSubtypeData(int type)
        {
            List<SysAchievementVo> vos = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type);
            this.TypeListNew = new List<int>();
            Dictionary<int, string> dicSubtype = new Dictionary<int, string>();
            for (var i = 0; i < vos.Count; i++)
            {
                if (!this.TypeListNew.Contains(vos[i].subtype))
                {
                    this.TypeListNew.Add(vos[i].subtype);
                    dicSubtype.Add(vos[i].subtype, vos[i].name);
                }
            }
            return dicSubtype;
        }
        void updateType()
        {         
            //this.tfTypes   界面上的item
             this.listType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();//数据里的引导个数      
            // _numX is button objects minus records. For example, 4 types with 2 buttons
            // (childCount 3) gives -2, so two clones are made. 2 types with 4 buttons hides
            // children 4 and 3.
            int _numData = listType.Count;
            int _numObj = this.tfTypes.childCount - 1;

            int _numX = _numObj - _numData;
           
            // Clones copy the first type button and its position; resetTypePos then moves them
            // apart.
            GameObject objItem = this.tfTypes.GetChild(1).gameObject;
            for (; _numX < 0; _numX++)
            {//UI上少于数据
                GameObject clone = NGUITools.AddChild(this.tfTypes.gameObject, objItem);//克隆                
                clone.transform.localPosition = objItem.transform.localPosition;//位置相同
            }
            for (; _numX > 0; _numX--)
            {//多余UI
                this.tfTypes.GetChild(_numData + _numX).gameObject.SetActive(false);
            }

            for (int i = 0; i < _numData; i++)
            {//遍历大类，来显示
                setTypeInfo(this.tfTypes.GetChild(i + 1), i);
                this.itemCreat.itemList.Add(this.tfTypes.GetChild(i + 1).gameObject);
            }

            resetTypePos();            
        }
        /// <summary>
        /// 大类信息
        /// </summary>
        void setTypeInfo(Transform transform, int index)//大类
        {
            GameObject go = transform.gameObject;
            // The index name is what onTypeClick parses to index listType, and what SetLeftTips
            // uses in its tips path.
            go.name = index.ToString();
            go.GetComponent<Button>().onClick = this.onTypeClick;
            UIToggle tog = go.GetComponent<UIToggle>();
            // Lets an open toggle go back to off, which onTypeClick's collapsing branch needs.
            tog.optionCanBeNone = true;
            tog.onStateChange = this.onTypeChange;
      
            InitAchievementType(go,  listType[index]);//读取显示
        }
        /// <summary>
        /// 调整typeitem是否自身打开，和子类型是否打开而重新 排序
        /// </summary>
        void resetTypePos()//左侧大类按钮 和子按钮 排序
        {
            // One extra pass is made for the subtype panel. Each visible type row takes 65. After
            // the row whose child index equals curType and whose toggle is on, the next pass
            // places the panel, and index becomes -1 so later passes still reach every child. For
            // example, with type 2 open and 3 active subtypes: child 1 sits at 0, child 2 at -65,
            // the panel at -115, and child 3 at -250.
            int sum = this.tfTypes.childCount + 1;//数据整行个数（大+1）
            float yPos = 0f;
            float itemh = 0f;
            bool subtype = false;
            Transform child;
            sbyte index = 0;//返回时多增加一个

            for (int i = 0; i < sum; i++)
            {//整行
                if (subtype)
                {
                    child = this.tfSubTypes;
                    // Dividing by 1f and taking the ceiling leaves the count unchanged, so the
                    // panel is 40 per active subtype plus 15.
                    itemh = (float)System.Math.Ceiling(this.getSubTypeActiveNum() / 1f) * 40 + 15;//小级数量
                    // Raises the panel 15 above the bottom of the row before it.
                    yPos += 15;
                    index = -1;//确保和下种条件的子类中的第一种，与本type的子级 默认差1
                    subtype = false;//刚打开后面不管绑定的齿轮打开还是关闭，都退出
                }
                else
                {
                    sbyte x = (sbyte)(i + index);
                    if (x >= sum - 1)
                        continue;

                    GameObject go = this.tfTypes.GetChild(x).gameObject;//Type的item
                    if (!go.activeSelf || go.name == SUBTYPE_NAME) continue;//子类数据不入，但前面如果为小类，告诉下一个看自己状态打开

                    child = go.transform;
                    itemh = 65;

                    UIToggle type = go.GetComponent<UIToggle>();
                    if (curType == i)
                    {
                        if (type != null && type.value)
                            subtype = type != null && type.value;
                    }
                }
                child.localPosition = new Vector3(child.localPosition.x, yPos, 0);
                yPos -= itemh;
            }
            if (isopenchildren)
            {
                duiyingID();//返回选择
            }
            scroll.ResetPosition();
        }
        byte getSubTypeActiveNum()
        {
            byte sum = 0;
            for (int i = 0; i < this.tfSubTypes.childCount; i++)
            {
                if (this.tfSubTypes.GetChild(i).gameObject.activeSelf)
                {
                    sum++;
                }
            }
            return sum;
        }
        /// <summary>
        ///选择时，重置其他项，但不影响自己
        ///  打开选中项
        ///  重置其他项关闭
        ///  显示子项
        /// </summary>
        void onTypeClick(GameObject go)
        {
            
            // Reads the toggle state after the click. On, the type expands; off, everything
            // collapses.
            if (go.GetComponent<UIToggle>().value)//大项按下，绑定子类显示
            {
              
                isopenchildren = true;//打开
                // The name is the list index set by setTypeInfo, not the type value.
                int index = int.Parse(go.name);//子类型的项数
                SysAchievementTypeVo vo = this.listType[index];
                curType = vo.type;
                updateSubType(GetSubtypeData(curType));
                // tog is the first subtype button found in Init, which updateSubType fills with
                // the first subtype from TypeListNew.
                this.tog.ForceSetValueTrue();
                SetLeftTips();
            }
            else//不打开则关闭子类
            {
                // Collapsing hides the subtype buttons but keeps curType and curSubType, so the
                // grid still shows that filter.
                isopenchildren = false;
                resetTypeState();
                ChangeRight(curType);//标题图片修改
            }
        }
        /// <summary>
        /// 按下后激活按下状态
        /// 每按下一个项就重新开启一频
        /// </summary>
        void onTypeChange(bool state)
        {
            UIToggle tip = UIToggle.current;
            if (tip.value)
            {
                // The arrow is at rotation 0 when on and -180 when off.
                NGUITools.FindChild(tip.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else
            {
                NGUITools.FindChild(tip.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -180f);
            }
        }

            

        /// <summary>
        /// 有子级菜单，激活显示
        /// 重新修改UI排序
        /// 正常排序
        /// </summary>
        void updateSubType(Dictionary<int, string> dic = null)
        {
            // The panel is always activated. With a null dictionary every child is hidden, which
            // gives a 15-high gap in resetTypePos.
            tfSubTypes.gameObject.SetActive(true);
            int numObj;//数据上级数
            int numSub;//界面上级数

            numObj = dic == null ? 0 : dic.Count;
            numSub = this.tfSubTypes.childCount;

            // Loops to the larger of the data count and the child count. For example, 2 subtypes
            // with 4 children fill children 0 and 1 and hide 2 and 3.
            int numX = numObj > numSub ? numObj : numSub;//分析其最大值  

            GameObject item = this.tfSubTypes.GetChild(0).gameObject;
            for (int i = 0; i < numX; i++)
            {
                if (i + 1 > numObj)//当前数据少了，就剔除
                {
                    this.tfSubTypes.GetChild(i).gameObject.SetActive(false);//隐藏                                  
                }
                else if (i + 1 > numSub)//当界面上级数少时
                {
                    GameObject clone = NGUITools.AddChild(this.tfSubTypes.gameObject, item);
                    setSubTypeInfo(clone, this.TypeListNew[i], dic[this.TypeListNew[i]]);
                }
                else//对应时
                {
                    setSubTypeInfo(this.tfSubTypes.GetChild(i).gameObject, this.TypeListNew[i], dic[this.TypeListNew[i]]);
                }
            }

            this.gridSubType.Reposition();
            resetTypePos();//使其生效UI

        }
        /// <summary>
        /// 调整左侧大类菜单（将箭头指向修改）
        /// 修改的一个动画的三角形指向
        /// </summary>
        void resetTypeState()
        {
            // Sets each type toggle off and its arrow down directly, then hides the subtype
            // contents and relays out the column.
            int sum = this.tfTypes.childCount;
            for (int i = 0; i < sum; i++)
            {
                GameObject go = this.tfTypes.GetChild(i).gameObject;
                if (go.name == SUBTYPE_NAME) continue;
                UIToggle tog = go.GetComponent<UIToggle>();
                tog.value = false;
                NGUITools.FindChild(tog.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -180f);
            }
            this.updateSubType();
        }
        void setSubTypeInfo(GameObject go, int subtype, string name)
        {
            go.SetActive(true);//可能是克隆体
            // The subtype value as a name is what onSubType parses and SetLeftTips reads back.
            go.name = subtype.ToString();//数据type值
            UILabel lbl = go.FindInChild<UILabel>("name");//文字
            NGUITools.SetActive(lbl, true);
            lbl.text = name;
            UIToggle tog = go.GetComponent<UIToggle>();
            tog.onStateChange = this.onSubType;
        }
        void onSubType(bool state)
        {
            // Only the toggle turning on acts, so switching subtypes redraws once.
            if (state)
            {
                this.curSubType = int.Parse(UIToggle.current.name);
                this.ChangeRight(this.curType);
            }
        }
        void duiyingID()//通过左侧菜单返回时再次点击的显示
        {
            // Called from resetTypePos only while a type is expanded; passes the type value, not
            // the button index.
            ScrollArrow.AutoMoveAppointedPosionY2(curType , 144);
        }
        private void GetRewardAll()//全部领取
        {
            // Scans every achievement in the table, not just the current type. Each record needs a
            // matching info entry, since its doList is read directly.
            List<SysAchievementVo> vos = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>(); //配置表数据                        

            var MsgAchieve = Singleton<AchievementMode>.Instance.Info; //满足条件的数据

            int vosNum = 0;//可领取数量           
            List<uint> listallget = new List<uint>();//储存实数量
            for (int i = 0; i < vos.Count; i++)
            {
                var achieve = MsgAchieve.list.Find(ac => ac.type == vos[i].type && ac.subtype == vos[i].subtype);
                if (achieve.doList.Contains((uint)vos[i].id))
                {
                    listallget.Add((uint)vos[i].id);
                    vosNum++;
                }
            }
            // A request is sent only when at least one id is claimable; vosNum equals
            // listallget.Count.
            if (vosNum > 0)
            {
                Singleton<AchievementControl>.Instance.GetRewardAll(listallget);
            }

        }
        private void OnGetAllClick(GameObject a)//获取所有成就
        {
            GetRewardAll();
        }
        
			
    }

}
