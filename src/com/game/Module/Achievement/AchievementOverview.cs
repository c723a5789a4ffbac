/*
 * Implements the achievement screen: a left column of expandable type rows with midtype sub-rows,
 * and a right side that shows either one type's achievement list or, for type 0, reward totals
 * with a paged history list. Achievement definitions come from SysAchievementVo config via
 * BaseDataMgr. Player progress comes from AchievementMode.Info, where each PAchieve holds
 * claimable ids in doList, claimed ids in doneList and a count n. HandleAfterOpenView requests
 * history, picks the starting type, builds the rows and simulates a click on that type.
 * onTypeClick rebuilds the midtype rows and lays them out, and ChangeRight fills the list for
 * curType and curSubType. AchievementMode data events then refresh the tips and the history pages
 * until close resets the counters.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public;
using Com.Game.Module.Waiting;
using com.game.utils;

namespace com.game.module.Achievement{
	/// <summary>
	/// Lazy view on ViewLayer.NoneLayer; all state below is per instance and is reset by ClearData
	/// on close.
	/// </summary>
	class AchievementOverview : BaseView<AchievementOverview>{
		UIGrid rightGrid;
		/// <summary>
		/// Type shown on the right; 0 selects the summary panel (rightView2), any other value
		/// selects the list (rightView1).
		/// </summary>
		int curType;

		/// <summary>
		/// Midtype filter used by ChangeRight; 0 means no midtype filter. It is set to 1 on open
		/// and later parsed from the name of the chosen subtype toggle.
		/// </summary>
		int curSubType;//只用于区别type和sutype
		
		/// <summary>
		/// Name of the subtype container among the children of tfTypes; layout and toggle reset
		/// skip the child with this name.
		/// </summary>
		const string SUBTYPE_NAME = "subType";
		
		Transform tfTypes;//左侧类型集合
		Transform tfSubTypes;//类型 子集合
		
		UIGrid gridSubType;
		
		UIScrollView scroll;

		UIArrowScrollMove ScrollArrow;
		ItemAsynCreater itemCreat;
		
		/// <summary>
		/// True while a type row is expanded; only then does resetTypePos scroll the column to
		/// curType.
		/// </summary>
		bool isopenchildren;
		Button btnAllGet;
		List<ushort> listallget;
		GameObject itemKindViewsubType;
		Sprite labBg;
		public override bool IsLazyUI { get{return true;}}
		public override ViewLayer layerType { get{return ViewLayer.NoneLayer;}}
		UIToggle tog;
		/// <summary>
		/// Template cloned for missing right-side rows; ChangeRight reassigns it to each existing
		/// row it visits.
		/// </summary>
		GameObject itemMode ;
		int istwoOnClick = 0;
		/// <summary>
		/// Looks up every widget once; the later handlers depend on these references being set
		/// before the view opens.
		/// </summary>
		protected override void Init()
		{
			rightView1 = FindChild("rightView1");
			rightView2 = FindChild("rightView2");

			// 初始化近期成就面板
			RecentAchievementsSV = this.FindInChild<UIScrollView>("rightView2/ScrollView");
			RecentAchievementsGrid = this.FindInChild<UIGrid>("rightView2/ScrollView/grid");
			RecentAchievementsMode = this.FindChild("rightView2/ScrollView/grid/0");
			// The recent-history template stays hidden; UpdateRecentAchievements clones it and
			// activates only the clones.
			RecentAchievementsMode.SetActive(false);
			InitRecentAchievementsSV();

			rightGrid = this.FindInChild<UIGrid>("rightView1/ScrollView/grid");
			itemMode = rightGrid.FindChild("0");
			// Every Reposition of the list grid also resets its scroll view, so a refilled list
			// starts at the top.
			rightGrid.onReposition = this.FindInChild<UIScrollView>("rightView1/ScrollView").ResetPosition;
			itemKindViewsubType = FindChild("itemKindView/subType");
			// Keeps the first subtype child found here; onTypeClick forces it on when no preset
			// midtype exists, even after setSubTypeInfo renames it.
			tog = NGUITools.FindInChild<UIToggle>(itemKindViewsubType, "0");
			tfTypes = this.FindInChild<Transform>("itemKindView");
			scroll = this.FindInChild<UIScrollView>("itemKindView");
			tfSubTypes = this.FindInChild<Transform>("itemKindView/subType");
			// The subtype container stays hidden until a type is clicked and updateSubType
			// activates it.
			tfSubTypes.gameObject.SetActive(false);
			gridSubType = tfSubTypes.GetComponent<UIGrid>();
			itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(tfTypes.gameObject);
			// Attaches the arrow scroller and the async item list to the type column; duiyingID
			// later uses ScrollArrow.
			ScrollArrow=NGUITools.AddMissingComponent<UIArrowScrollMove>(tfTypes.gameObject).Init(tfTypes.gameObject,itemCreat);
			ScrollArrow.autoHideBtn=false;
			isopenchildren=true;
			btnAllGet = this.FindInChild<Button>("btnAllGet");
			btnAllGet.onClick = (go)=>{
				GetRewardAll();
			};
			istwoOnClick = 0;
		}

		/// <summary>
		/// 清空所有类型注册数据
		/// </summary>
		private void ClearTypeData()
		{
			DefaultType = 0;
			DefaultMidType = 0;
		}

		/// <summary>
		/// Presets the type and midtype to open on; call before opening, because
		/// HandleAfterOpenView and onTypeClick read these and ChangeMidType clears them after one
		/// use.
		/// </summary>
		public void SetData(SysAchievementVo achieve)
		{
			DefaultType = achieve.type;
			DefaultMidType = achieve.midtype;
		}

		protected override void HandleAfterOpenView()
		{
			// 拿历史数据 无论什么选项 都要请求
			Singleton<AchievementControl>.Instance.GetAchieveHistory();

			if (DefaultType == 0)
			{
				// With no preset, starts on the first PAchieve with a claimable entry. The config
				// for its first claimable id supplies both the type and the midtype to select.
				PCustomDataType.PAchieve temp = Singleton<AchievementMode>.Instance.Info.list.Find(ac=> ac.doList.Count>0);
				if (temp == null)
				{
					// Nothing is claimable, so the summary panel (type 0) opens.
					curType = 0;
				}
				else
				{
					uint id = temp.doList[0];
					SysAchievementVo aVo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(id);
					curType = aVo.type;
					DefaultMidType = aVo.midtype;

					ChangeRight(curType);	
				}
			}
			else
			{
				curType = DefaultType;
			}
			
			updateType();
			// The list filter starts at midtype 1 until a subtype toggle reports a different one.
			curSubType = 1;
			SetLeftTips();
			// Type rows start at child 1, and child curType+1 is the row named curType.
			// InitAchievementType has already switched that row's toggle on, so onTypeClick takes
			// its expand branch.
			onTypeClick(tfTypes.GetChild(curType+1).gameObject);
		}

		protected override void HandleBeforeCloseView()
		{
			// ClearData zeroes the totals, rewinds history paging to the first page of four and
			// drops any preset, so the next open starts fresh.
			base.HandleBeforeCloseView();
			ClearData();
		}

		/// <summary>
		/// 清空数据
		/// </summary>
		private void ClearData()
		{
			 MaxAllData = 0;
			 MaxRoleData = 0;
			 MaxPetData = 0;
			 MaxEquiptData = 0;
             MaxActivityData = 0;
			 MaxGoudeData = 0;
			 MaxSocialData = 0;
			 CurAllData = 0;
			 CurRoleData = 0;
			 CurPetData = 0;
			 CurEquiptData = 0;
             CurActivityData = 0;
			 CurGoudeData = 0;
			 CurSocialData = 0;
			startCount = 0;
			UpdateCount = 4;
			DefaultType = 0;
			DefaultMidType = 0;
		}

		/// <summary>
		/// 统计全部数据
		/// </summary>
		private void GetAllInfo()
		{
			MaxAllData = 0;
			MaxRoleData = 0;
			MaxPetData = 0;
			MaxEquiptData = 0;
            MaxActivityData = 0;
			MaxGoudeData = 0;
			MaxSocialData = 0;
			CurAllData = 0;
			CurRoleData = 0;
			CurPetData = 0;
			CurEquiptData = 0;
            CurActivityData = 0;
			CurGoudeData = 0;
			CurSocialData = 0;



			List<SysAchievementVo> tempList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>();
			Proto.AchieveAchieveMsg_37_1 info = Singleton<AchievementMode>.Instance.Info;
			for (int i = 0; i < tempList.Count; i++)
			{
				MaxAllData += tempList[i].reward;
				
				switch (tempList[i].type)
				{
					case 1:
						MaxRoleData += tempList[i].reward;
						break;
					case 2:
						MaxPetData += tempList[i].reward;
						break;
					case 3:
						MaxEquiptData += tempList[i].reward;
						break;
					case 4:
						MaxActivityData += tempList[i].reward;
						break;
					case 5:
						MaxGoudeData += tempList[i].reward;
						break;
					case 6:
						MaxSocialData += tempList[i].reward;
						break;
				}
				
				
				
				// Progress is matched by type and subtype, not by id; a missing PAchieve counts as
				// nothing claimed.
				PCustomDataType.PAchieve temp1 =info.list.Find(ac => ac.type == tempList[i].type && ac.subtype == tempList[i].subtype);
				if (temp1 != null)
				{
					if (temp1.doneList.Contains((uint)tempList[i].id))
					{
						CurAllData += tempList[i].reward;
						
						switch (tempList[i].type)
						{
							case 1:
								CurRoleData += tempList[i].reward;
								break;
							case 2:
								CurPetData += tempList[i].reward;
								break;
							case 3:
								CurEquiptData += tempList[i].reward;
								break;
							case 4:
								CurActivityData += tempList[i].reward;
								break;
							case 5:
								CurGoudeData += tempList[i].reward;
								break;
							case 6:
								CurSocialData += tempList[i].reward;
								break;
						}
					}
				}
			}

			updateRightView();
		}

		/// <summary>
		/// Each label shows current/maximum, and each slider shows the same ratio as a float; for
		/// example 20/30 sets the slider to about 0.667.
		/// </summary>
		private void updateRightView()
		{
			FindInChild<UILabel>("rightView2/info/All/slider/label").text = CurAllData + "/" + MaxAllData;
			FindInChild<UILabel>("rightView2/info/Role/slider/label").text = CurRoleData + "/" + MaxRoleData;
			FindInChild<UILabel>("rightView2/info/Pet/slider/label").text = CurPetData + "/" + MaxPetData;
			FindInChild<UILabel>("rightView2/info/Equipt/slider/label").text = CurEquiptData + "/" + MaxEquiptData;
			FindInChild<UILabel>("rightView2/info/Activity/slider/label").text = CurActivityData + "/" + MaxActivityData;
			FindInChild<UILabel>("rightView2/info/Goude/slider/label").text = CurGoudeData + "/" + MaxGoudeData;
			FindInChild<UILabel>("rightView2/info/Social/slider/label").text = CurSocialData + "/" + MaxSocialData;
			
			FindInChild<UISlider>("rightView2/info/All/slider").value = (float)CurAllData / MaxAllData;
			FindInChild<UISlider>("rightView2/info/Role/slider").value = (float)CurRoleData / MaxRoleData;
			FindInChild<UISlider>("rightView2/info/Pet/slider").value = (float)CurPetData / MaxPetData;
			FindInChild<UISlider>("rightView2/info/Equipt/slider").value = (float)CurEquiptData / MaxEquiptData;
			FindInChild<UISlider>("rightView2/info/Activity/slider").value = (float)CurActivityData/ MaxActivityData;
			FindInChild<UISlider>("rightView2/info/Goude/slider").value = (float)CurGoudeData / MaxGoudeData;
			FindInChild<UISlider>("rightView2/info/Social/slider").value = (float)CurSocialData / MaxSocialData;
		}		
		/// <summary>
		/// 初始化近期成就面板
		/// </summary>
		private void InitRecentAchievementsSV()
		{
			// On every drag, g is the height of the content above the clip centre measured in clip
			// heights, plus one. Example: bounds max.y 500, clip y 0 and clip height 400 give
			// (int)1.25 + 1 = 2. The next page is then loaded while startCount is at most 4.
			RecentAchievementsSV.onDragProcess = o=>{
				Vector4 panelClip = RecentAchievementsSV.panel.finalClipRegion;
				Bounds b = RecentAchievementsSV.bounds;
				Vector2 Min = b.min;
				Vector2 Max = b.max;
				int g = (int)((b.max.y - panelClip.y)/ panelClip.w) + 1;
				if (startCount <= g * 2 && g > 0)
				{
					// The waiting view opened here is closed by UpdateRecentAchievements on every
					// return path.
					Singleton<WaitingView>.Instance.OpenView(true);
					UpdateRecentAchievements();
				}
			};
		}
		public override void RegisterUpdateHandler() {
			// Paired with CancelUpdateHandler so OnDataUpdated receives model events only while it
			// is attached.
			Singleton<AchievementMode>.Instance.dataUpdated += OnDataUpdated;
		}
		public override void CancelUpdateHandler() {
			Singleton<AchievementMode>.Instance.dataUpdated -= OnDataUpdated;
		}
		/// <summary>
		/// Code 1 re-evaluates the selection and tips after progress changes; code 4 appends the
		/// next history page. Any other code is ignored.
		/// </summary>
		void OnDataUpdated(object sender, int code)  {
			if (code == 1)
			{
				ChangeSelectTog();
			}
			else if (code == 4)
			{
				UpdateRecentAchievements();
			}
		}		/// <summary>
		/// 初始化左侧类型
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="vo"></param>
		private void InitAchievementType(GameObject obj, SysAchievementTypeVo vo)
		{
			//快照图片
			UISprite icon = NGUITools.FindInChild<UISprite>(obj,"item/icon");
			// Row icon and both name labels (unselected and selected states) come from the type
			// config.
			icon.SetItemIcon(vo.icon);
			//未选中
			UILabel name = NGUITools.FindInChild<UILabel>(obj,"select/name");
			name.text = vo.name;
			//选中
			name = NGUITools.FindInChild<UILabel>(obj,"Sprite/name");
			name.text = vo.name;
			
			// 根据打开的ID 跳转到对应的界面
			UIToggle selected = obj.GetComponent<UIToggle>();
			// Row names are list indices set by setTypeInfo, so only the row whose index equals
			// curType starts switched on.
			if (obj.name == curType.ToString())
			{
				selected.value = true;
			}
		}
		
		/// <summary>
		/// 设置左侧Tips提示
		/// </summary>
		private void SetLeftTips()
		{
			// For each config type, the tip on row i shows when any PAchieve of allType[i].type
			// has claimable entries. For the entry at index curType-1, each subtype child also
			// gets a tip: it shows when a claimable PAchieve of curType has a subtype belonging to
			// that child's midtype. When no midtype is preset, the first subtype with a tip is
			// also switched on.
			List<SysAchievementTypeVo> allType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
			for (int i = 0; i < allType.Count; i++)
			{
				GameObject t = FindChild("itemKindView/"+i +"/tips");
				t.SetActive(Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.type == allType[i].type&& ac.doList.Count >0) >= 0);
				if (curType == i + 1)
				{
					bool togTips = false;
					for (int j = 1; j <= itemKindViewsubType.transform.childCount; j++)
					{
						// Subtype children are named with their midtype number by setSubTypeInfo,
						// so the name is parsed back to filter config.
						int midtype = int.Parse(itemKindViewsubType.transform.GetChild(j - 1).name);
						GameObject subTip = itemKindViewsubType.transform.GetChild(j - 1).gameObject.FindChild("tips");
						// Children without a tips node are skipped rather than failing.
						if (subTip == null)
						{
							continue;
						}
						List<SysAchievementVo> volist = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(o =>o.type == curType &&o.midtype ==midtype);
						bool tempIsSubTips = Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => v.type == curType && v.doList.Count > 0 &&  volist.Exists(o => o.subtype == v.subtype)) >= 0;
						subTip.SetActive(tempIsSubTips);
						if (!togTips && tempIsSubTips && DefaultMidType == 0)
						{
							GameObject tempTog = itemKindViewsubType.transform.GetChild(j - 1).gameObject;
							togTips = true;
							tempTog.GetComponent<UIToggle>().value = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 切换焦点类型 用于选中一个按钮 更新右侧界面
		/// </summary>
		private void ChangeMidType()
		{
			// Selects the subtype toggle named after the preset midtype, then clears both presets
			// so later clicks behave normally.
			if (DefaultMidType != 0)
			{
				GameObject tempTog = FindChild("itemKindView/subType/"+ DefaultMidType);
				tempTog.GetComponent<UIToggle>().value = true;
				ClearTypeData();
			}
		}
		
		/// <summary>
		/// 切换焦点类型 用于选中一个按钮 更新右侧界面
		/// </summary>
		private void ChangeSelectTog()
		{
			// If the current type still has claimable entries, only the list is refreshed.
			// Otherwise the first type with claimable entries (or the current one if none) is
			// selected, expanded through onTypeClick and shown. The tips are recomputed in both
			// cases.
			List<SysAchievementTypeVo> allType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
			bool tempIsTips = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.type== curType && ac.doList.Count > 0) >= 0;
			if (tempIsTips)
			{
				ChangeRight(curType);
			}
			else
			{
				PCustomDataType.PAchieve temp = Singleton<AchievementMode>.Instance.Info.list.Find(ac =>  ac.doList.Count > 0);	
				int type = temp== null? curType:temp.type;
				
				// Rows are found by name, and a row's name is its index in listType.
				GameObject tempTog = tfTypes.Find(type.ToString()).gameObject;
				tempTog.GetComponent<UIToggle>().value = true;
				onTypeClick(tempTog);
				ChangeRight(type);
			}
			SetLeftTips();
		}
		
		/// <summary>
		/// 设置左侧subType的tips
		/// </summary>
		private void SetLeftSubTips()
		{
			// Same subtype tip rule as in SetLeftTips, but children are looked up by the names 1
			// to childCount instead of by position.
			List<SysAchievementTypeVo> allType = BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
			for (int i = 0; i < allType.Count; i++)
			{
				if (curType == i + 1)
				{
					for (int j = 1; j <= itemKindViewsubType .transform.childCount; j++)
					{
						GameObject subTip = FindChild("itemKindView/subType/"+j +"/tips");
						List<SysAchievementVo> volist = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(o =>o.type == curType &&o.midtype == j);
						subTip.SetActive(Singleton<AchievementMode>.Instance.Info.list.FindIndex(v => v.type == curType && v.doList.Count > 0 && volist.Exists(o=>o.subtype == v.subtype)) >= 0);
					}
				}
			}
		}

		/// <summary>
		/// Sort order: claimable entries first, then unclaimed before claimed, then ascending id.
		/// Example: A claimable with id 5, B claimed with id 3 and C neither with id 7 sort as A,
		/// C, B. Claim state is searched across every PAchieve, not only the matching type.
		/// </summary>
		int ComparisonAchievement(SysAchievementVo x, SysAchievementVo y)
		{
			bool xType = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doList.Contains((uint)x.id)) >= 0;
			bool yType = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doList.Contains((uint)y.id)) >= 0;
			int type = yType.CompareTo(xType);
			if (type == 0)
			{
				xType = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doneList.Contains((uint)x.id)) >= 0;
				yType = Singleton<AchievementMode>.Instance.Info.list.FindIndex(ac => ac.doneList.Contains((uint)y.id)) >= 0;
				type = xType.CompareTo(yType);
				if (type == 0)
				{
					type = x.id.CompareTo(y.id);
				}
			}
			return type;
		}
		
		private void InitSysAchievementVo(GameObject obj, SysAchievementVo vo)
		{
			Proto.AchieveAchieveMsg_37_1 info = Singleton<AchievementMode>.Instance.Info;
			uint id = (uint)vo.id;
			PCustomDataType.PAchieve temp = info.list.Find(ac => ac.type == vo.type&& ac.subtype == vo.subtype);
			// A row is visible only when its config type matches curType.
			obj.SetActive(vo.type == curType);
			//描述
			UILabel desc = NGUITools.FindInChild<UILabel>(obj,"desc");
			desc.text = vo.dec;
			//是否已经领取
			bool isGet = temp != null && temp.doneList.Contains(id);
			//是否可领取
			bool isDo = temp != null && temp.doList.Contains(id);

			GameObject getflag = NGUITools.FindChild(obj, "isGet");
			getflag.SetActive(isGet);
			Button btnGet = NGUITools.FindInChild<Button>(obj,"btnGet");
			btnGet.SetActive(!isGet);
			// The second call sets the final state, so the claim button shows exactly when the
			// entry is claimable.
			btnGet.SetActive(isDo);
			// Each row's button captures its own id, so a click requests that single achievement.
			btnGet.onClick = (o1) =>  {
				GetReward(id);
			};
			//进度
			UISlider progress = NGUITools.FindInChild<UISlider>(obj,"slider");
			UILabel plabel = NGUITools.FindInChild<UILabel>(obj,"slider/label");

			if (vo.type == 3 && vo.subtype == 18)
			{
				// Type 3 subtype 18 shows a binary 0/1 progress instead of a count.
				plabel.text = (isGet || isDo) ?"1/1" :"0/1";
				progress.value = (isGet || isDo) ? 1 : 0;
			}
			else
			{
				// Otherwise the row shows n/condition; a claimable or claimed entry is forced to
				// full. Example: condition 10 with n 4 shows "4/10" and 0.4.
				int curN = temp == null ? 0 : (int)temp.n;
				plabel.text = ((isGet || isDo) ? vo.condition : curN) + "/" + vo.condition.ToString();
				progress.value = (isGet || isDo) ? 1 : (float)curN / vo.condition;
			}
			
			//奖励 经验 属性
			UILabel intergral = NGUITools.FindInChild<UILabel>(obj,"reward/reward");
			intergral.text = vo.reward.ToString();
			
			UISprite icon = NGUITools.FindInChild<UISprite>(obj, "att/icon");
			// The first element of item_reward is used as the icon and the second as the number
			// shown beside it.
			icon.SetItemIcon(vo.item_reward[0]);
			UILabel atts = NGUITools.FindInChild<UILabel>(obj,"att/att");
			atts.text = vo.item_reward[1].ToString();
		}
		
		/// <summary>
		/// 领取成就奖励
		/// </summary>
		/// <param name="id"></param>
		private void GetReward(uint id)
		{
			Singleton<AchievementControl>.Instance.GetReward(id);
		}
		
		/// <summary>
		/// Sets curType, filters config by type (and by curSubType when it is nonzero), sorts with
		/// ComparisonAchievement and fills rows named 0, 1, 2 and so on. The loop runs to the
		/// larger of the entry count and the existing row count, creating missing rows from
		/// itemMode and hiding surplus ones. Example: 3 entries and 5 rows fill rows 0 to 2 and
		/// hide rows 3 and 4.
		/// </summary>
		private void ChangeRight(int type)
		{
			Proto.AchieveAchieveMsg_37_1 info = Singleton<AchievementMode>.Instance.Info;
			bool tempType = curType != type;
			curType = type;
			List<SysAchievementVo> voList = new List<SysAchievementVo>();
			if (curSubType == 0)
			{
				voList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type);
			}else
			{
				voList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type&& vo.midtype==curSubType);
			}
			voList.Sort(ComparisonAchievement);


			List<int> tempList2 = new List<int>();
			Dictionary<int, int> tempDic3 = new Dictionary<int, int>();

			for (int i = 0; i < voList.Count; i++)
			{
				if (!tempList2.Contains((int)voList[i].midtype))
				{
					tempList2.Add((int)voList[i].midtype);
					tempDic3.Add((int)voList[i].midtype,0);
				}
			}

			for (int i = 0; i < voList.Count || i < rightGrid.transform.childCount; i++)
			{
				GameObject obj = FindChild("rightView1/ScrollView/grid/" + i);
				if (obj == null)
				{
					obj = NGUITools.AddChild(rightGrid.gameObject, itemMode);
					obj.name = i.ToString();
				}
				else
				{
					itemMode = obj;
				}
				if (i < voList.Count)
				{
					uint id = (uint)voList[i].id;
					PCustomDataType.PAchieve temp = info.list.Find(ac => ac.type == voList[i].type && ac.subtype == voList[i].subtype);
					InitSysAchievementVo(obj, voList[i]);
				}
				else
				{
					obj.SetActive(false);
				}
			}
			// Reposition also resets the scroll view through onReposition; a second pass runs when
			// the type changed.
			rightGrid.Reposition();
			if (tempType)
			{
				rightGrid.Reposition();
			}
		}
		
		/// <summary>
		/// Collects distinct midtypes of the type in config order into TypeListNew and maps each
		/// one to the name of its first entry. updateSubType indexes TypeListNew, so this must run
		/// before it.
		/// </summary>
		private Dictionary<int, string> GetSubtypeData(int type)
		{
			List<SysAchievementVo> voList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>().FindAll(vo => vo.type == type);
			TypeListNew = new List<int>();
			Dictionary<int, string> dic = new Dictionary<int, string>();

			for (int i = 0; i < voList.Count; i++)
			{
				if (!TypeListNew.Contains((int)voList[i].midtype))
				{
					TypeListNew.Add((int)voList[i].midtype);
					dic.Add((int)voList[i].midtype, voList[i].name);
				}
			}
			return dic;
		}
	
		/// <summary>
		/// 更新成就类型(已根据配置做了新增和删减处理)
		/// </summary>
		private void updateType()
		{
			// Matches type rows to config: child 0 is excluded, and child 1 is the template.
			// Example: 7 types and 5 rows give childToAdd -2, so two clones are added; 3 types and
			// 5 rows give 2, so children 5 and 4 are hidden.
			listType =BaseDataMgr.instance.GetDataListByType<SysAchievementTypeVo>();
			int typeCount = listType.Count;
			int typeRowCount = tfTypes.childCount-1 ;
			int childToAdd = typeRowCount - typeCount;
			GameObject itemKindViewCopy = tfTypes.GetChild(1).gameObject;
		
			for (; childToAdd < 0; childToAdd++)
			{
				GameObject temp = NGUITools.AddChild(tfTypes.gameObject, itemKindViewCopy);
				temp.transform.localPosition = itemKindViewCopy.transform.localPosition;
			}
			
			for (; childToAdd > 0; childToAdd--)
			{
				tfTypes.GetChild(typeCount + childToAdd).gameObject.SetActive(false);
			}
			
			for (int i = 0; i < typeCount; i++)
			{
				// Row i (child i+1) shows listType[i] and is also registered with the async item
				// list used by the arrow scroller.
				setTypeInfo(tfTypes.GetChild(i + 1), i);
				itemCreat.itemList.Add(tfTypes.GetChild(i + 1).gameObject);
			}
			
			resetTypePos();
		}
		
		private void setTypeInfo(Transform transform, int index)
		{
			GameObject obj = transform.gameObject;
			obj.name = index.ToString();
			// Clicking a row runs onTypeClick; optionCanBeNone lets a second click switch an open
			// row off, and onStateChange rotates its arrow.
			obj.GetComponent<Button>().onClick = onTypeClick;
			//onStateChange mean isChecked value is not modify by yourcode
			UIToggle uitoggle = obj.GetComponent<UIToggle>();
			uitoggle.optionCanBeNone = true;
			uitoggle.onStateChange = onTypeChange;
			
			InitAchievementType(obj, listType[index]);
		}
		
		private void resetTypePos()
		{
			// Stacks visible rows downward, 107.5 apart. After the expanded row (child i, the row
			// named curType), one extra iteration places the subtype container. addNum then
			// becomes -1 so that no row is skipped, and the loop bound is childCount+1 to fit that
			// extra pass.
			int num = tfTypes.childCount+1;
			float yPos = 0;
			float yOffset = 0;
			bool tempIsSubType = false;
			Transform tempTran;
			sbyte addNum = 0;
			for(int i =0; i<num;i++)
			{
				if(tempIsSubType)
				{
					tempTran = tfSubTypes;
					// Ceiling(n/1f) is just n, so the container takes 54 per active subtype plus
					// 25. Example: with the expanded row at -107.5 and 3 subtypes, the container
					// sits at -190 and the next row at -377.
					yOffset = (float)(System.Math.Ceiling(getSubTypeActiveNum()/1f)) * 36f*1.5f+25f;
					yPos += 25;
					addNum = -1;
					tempIsSubType = false;
				}
				else
				{
				sbyte temp = (sbyte)(i + addNum);
				if (temp >= num - 1)
				{
					continue;
				}
				GameObject tempObj = tfTypes.GetChild(temp).gameObject;
				if(!tempObj.activeSelf || tempObj.name == SUBTYPE_NAME)
					continue;
				tempTran = tempObj.transform;
				//传 107.5 是获取上一个Togle的高度的一半
				yOffset= 107.5f;
				UIToggle uit = tempObj.GetComponent<UIToggle>();
				if (curType == i - 1)
				{
					if(uit != null && uit.value)
					{
						tempIsSubType = (uit != null && uit.value);
					}
				}
				}
				
				tempTran.localPosition = new Vector3(tempTran.localPosition.x, yPos, 0);
				yPos -= yOffset;
			}
			// Scrolls the column to the current type only while a type is expanded.
			if(isopenchildren)
			{
				duiyingID();
			}
			
			// Resets the column's scroll view after the rows have been moved.
			scroll.ResetPosition();
		}
		
		/// <summary>
		/// getSubTypeActiveNum
		/// </summary>
		private byte getSubTypeActiveNum()
		{
			// Counts only active subtype children, so rows hidden by updateSubType take no layout
			// space.
			byte num = 0;
			for(int i =0;i< tfSubTypes.childCount; i++)
			{
				if(tfSubTypes.GetChild(i).gameObject.activeSelf)
				{
					num++;
				}
			}
			return num;
		}
		
		/// <summary>
		/// onTypeClick 成就类型点击
		/// </summary>
		private void onTypeClick(GameObject go)
		{
			// Toggle on: expands the clicked type. The row name indexes listType, the midtype rows
			// are rebuilt, and type 0 computes the summary. Toggle off: collapses all rows and
			// refreshes the list for the current type.
			if (go.GetComponent<UIToggle>().value)
			{
				
				isopenchildren=true;
				int id = int.Parse(go.name);
				SysAchievementTypeVo vo = listType[id];
				//switch subtype
				
				curType = vo.type;


				updateSubType(GetSubtypeData(curType));


				if (curType == 0)
				{
					GetAllInfo();
				}

			rightView1.SetActive(curType != 0);
			rightView2.SetActive(curType == 0);
			SetLeftTips();
			// Without a preset, the first subtype child found in Init is forced on; with one,
			// ChangeMidType selects the preset and clears it.
			if (DefaultMidType == 0)
			{
				tog.ForceSetValueTrue();
			}
			else
			{
				ChangeMidType();
			}
			}else
			{
				isopenchildren=false;
				resetTypeState();
				ChangeRight(curType);
			}

				
		}
		
		private void onTypeChange(bool state)
		{
			UIToggle uit = UIToggle.current;

			if(uit.value)
			{
				// Arrow at 0 degrees when the row is open and -180 when it is closed.
				NGUITools.FindChild(uit.gameObject, "arrow").gameObject.transform.localEulerAngles= new Vector3(0, 0, 0);
			}else
			{
				NGUITools.FindChild(uit.gameObject, "arrow").gameObject.transform.localEulerAngles = new Vector3(0, 0, -180);
			}
		}
		
		private void updateSubType(Dictionary<int,string> dic = null)
		{	
			// Reuses subtype children by position, clones child 0 for missing ones and hides
			// extras; names and labels come from TypeListNew[i] and dic. A null dic hides every
			// child. Example: 2 midtypes and 4 children fill children 0 and 1 and hide 2 and 3.
			tfSubTypes.gameObject.SetActive(true);
			
			int childrenToAdd = (dic == null) ? 0 : dic.Count;
			
			int childCount = tfSubTypes.childCount;
			
			int maxNum = childrenToAdd > childCount ? childrenToAdd : childCount;
			
			GameObject itemKindViewCopy = tfSubTypes.GetChild(0).gameObject;
			
			for (int i = 0; i < maxNum; i++)
			{
				if(i+1 > childrenToAdd)
				{
					tfSubTypes.GetChild(i).gameObject.SetActive(false);
				}
				else if (i+1 <= childrenToAdd && i+1 > childCount)
				{
					GameObject temp = NGUITools.AddChild(tfSubTypes.gameObject, itemKindViewCopy);
					setSubTypeInfo(temp, TypeListNew[i], dic[TypeListNew[i]]);
				}
				else
					setSubTypeInfo(tfSubTypes.GetChild(i).gameObject, TypeListNew[i], dic[TypeListNew[i]]);
			}
			//增加功能最后一个也要参加reposition,否则占位会出问题
			gridSubType.Reposition();
			// The column is laid out again because the container height depends on the active
			// subtype count.
			resetTypePos();
		}
		
		private void resetTypeState()
		{
			// Switches every type toggle off and points every arrow down, then hides all subtype
			// rows through updateSubType(null), which also re-lays out the column.
			int childCount = tfTypes.childCount;
			
			for (int i = 0; i < childCount; i++)
			{
				GameObject objChild = tfTypes.GetChild(i).gameObject;
				
				if(objChild.name == SUBTYPE_NAME)
					continue;
				
				UIToggle uit = objChild.GetComponent<UIToggle>();
				
				uit.value = false;
				
				
				NGUITools.FindChild(uit.gameObject, "arrow").gameObject.transform.localEulerAngles= new Vector3(0, 0, -180);
			}
			updateSubType(null);
		}
		
		private void setSubTypeInfo(GameObject go, int subtype, string name)
		{
			go.SetActive(true);
			// Naming the object with its midtype lets onSubType and SetLeftTips recover the
			// midtype from the name.
			go.name = subtype.ToString();
			UILabel labName = NGUITools.FindInChild<UILabel>(go, "name");
			labName.SetActive(true);
			labName.text = name;
			
			UILabel labName1 = NGUITools.FindInChild<UILabel>(go, "select/nameselect");
			labName1.text = name;
			
			UIToggle uit = go.GetComponent<UIToggle>();
			uit.onStateChange = onSubType;
		}
		
		private void onSubType(bool state)
		{
			// Only the toggle that turns on reloads the list; the deselect event from the previous
			// toggle is ignored.
			if (state)
			{
				curSubType = int.Parse(UIToggle.current.name);
				
				ChangeRight(curType);
			}
		}
		
		/// <summary>
		///	当选择到当前id滚津的位置
		/// </summary>
		private void duiyingID()
		{
			// Passes curType and 216 to the arrow scroller to bring the current type into view.
			ScrollArrow.AutoMoveAppointedPosionY2(curType,216);
		}

		private void GetRewardAll()
		{
			// Gathers the id of every claimable config entry across all types and sends one batch
			// request, only when at least one was found.
			List<SysAchievementVo> voList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>();
			Proto.AchieveAchieveMsg_37_1 info = Singleton<AchievementMode>.Instance.Info;
			int num = 0;
			List<uint> tempList = new List<uint>();
			for (int i = 0; i < voList.Count; i++)
			{
				PCustomDataType.PAchieve temp = info.list.Find(ac => ac.type == voList[i].type && ac.subtype == voList[i].subtype);
				if (temp != null && temp.doList.Contains((uint)voList[i].id))
				{
					tempList.Add((uint)voList[i].id);
					num++;
				}
			}
			if (num > 0)
			{
				Singleton<AchievementControl>.Instance.GetRewardAll(tempList);
			}
		}

		/// <summary>
		/// 更新近期成就面板
		/// </summary>
		private void UpdateRecentAchievements()
		{
			// Sorts historyList in place, newest first by val, which is also formatted as the
			// row's time.
			List<PCustomDataType.PKeyValue> temp = Singleton<AchievementMode>.Instance.historyList;
			temp.Sort((o2,o1)=> (int)(o2.val - o1.val)>0?-1:1);

			// Past the end of the history, this only closes the waiting view.
			if (startCount > temp.Count)
			{
				Singleton<WaitingView>.Instance.CloseView();
				return;
			}
			// Clamps the page end. Example with 10 entries: calls fill rows 0 to 3, then 4 to 7,
			// then 8 and 9; after that each call adds nothing.
			if (UpdateCount > temp.Count)
			{
				UpdateCount = temp.Count;
			}
			for (int i = startCount; i < UpdateCount ; i++)
			{
				// History rows are reused by index name and cloned from the hidden template only
				// when missing.
				GameObject obj = RecentAchievementsGrid.gameObject.FindChild(i.ToString());
				if (obj == null)
				{
					obj = RecentAchievementsGrid.gameObject.AddChild(RecentAchievementsMode);
					obj.name = i.ToString();
				}
				obj.SetActive(true);
				SysAchievementVo vo = BaseDataMgr.instance.GetDataById<SysAchievementVo>(temp[i].key);
				obj.FindInChild<UILabel>("desc").text =vo.dec;
				obj.FindInChild<UILabel>("reward/reward").text = vo.reward.ToString();
				obj.FindInChild<UISprite>("att/icon").SetItemIcon(vo.item_reward[0]);
				obj.FindInChild<UILabel>("att/att").text = vo.item_reward[1].ToString();
				obj.FindInChild<UILabel>("time").text = TimeUtil.GetTimeYyyymmddHhmmss(temp[i].val);
			}
			// Advances the window by four for the next call from dragging or a code 4 event.
			startCount = UpdateCount;
			UpdateCount += 4;
			RecentAchievementsGrid.Reposition();
			Singleton<WaitingView>.Instance.CloseView();
		}

		/// <summary>
		/// Exclusive end of the next history page; reset to 4 by ClearData.
		/// </summary>
		private int UpdateCount = 4;

		#region 数据

		/// <summary>
		/// Preset type and midtype from SetData or from the first claimable entry; 0 means no
		/// preset.
		/// </summary>
		private int DefaultType = 0;
		private uint DefaultMidType = 0;

		/// <summary>
		/// Reward totals per type, filled by GetAllInfo and shown by updateRightView.
		/// </summary>
		private int MaxAllData = 0;
		private int MaxRoleData = 0;
		private int MaxPetData = 0;
		private int MaxEquiptData = 0;
		private int MaxActivityData = 0;
		private int MaxGoudeData = 0;
		private int MaxSocialData = 0;
		
		private int CurAllData = 0;
		private int CurRoleData = 0;
		private int CurPetData = 0;
		private int CurEquiptData = 0;
		private int CurActivityData = 0;
		private int CurGoudeData = 0;
		private int CurSocialData = 0;

		/// <summary>
		/// Index of the first history row not yet shown.
		/// </summary>
		private int startCount = 0;

		

		/// <summary>
		/// Midtypes of the current type in display order, filled by GetSubtypeData and indexed by
		/// updateSubType.
		/// </summary>
		private List<int> TypeListNew;

		/// <summary>
		/// Type config in row order; a type row's name is its index here.
		/// </summary>
		private List<SysAchievementTypeVo> listType;

		#endregion
		#region 近期成就
		/// <summary>
		/// Widgets of the paged recent-history list on the summary panel.
		/// </summary>
		UIScrollView RecentAchievementsSV;
		UIGrid RecentAchievementsGrid;
		GameObject RecentAchievementsMode;
		#endregion

		private byte NO_TYPE = 0;
		/// <summary>
		/// rightView1 holds the per-type list and rightView2 the summary; onTypeClick shows exactly
		/// one of them.
		/// </summary>
		GameObject rightView1;
		GameObject rightView2;




	}
}
