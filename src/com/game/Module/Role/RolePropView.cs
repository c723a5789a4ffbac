/*
 * Shows the local player's character sheet: a 3D model, head icon, name, level, fight value,
 * resource bars and several attribute panels. Init finds every UI node by path, fills label and
 * slider lists in layout order, and wires the click handlers. HandleAfterOpenView rebuilds the
 * model and labels, fills every list from MeVo, runs any pending action held in _do, and loads the
 * fight-value effect once. Events from RoleMode, MeVo and GoodsMode reach UpdateRoleInfoHander,
 * which refreshes only the part the event code names. HandleBeforeCloseView disposes the model and
 * clears the pending action.
 */
namespace Com.Game.Module.Role
{
	using Assets.Scripts.com.game.module.effect;
	using com.game.manager;
	using com.game.module.ChangeName;
	using com.game.module.effect;
	using com.game.module.main;
	using com.game.module.test;
	using com.game.Public.Message;
	using com.game.sound;
	using com.game.vo;
	using com.net.interfaces;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 角色属性视图
	/// </summary>
	public class RolePropView : BaseView<RolePropView>
	{
		/// <summary>
		/// 角色角色人物。Role.prefab下Transform,根节点的值
		/// </summary>
		private GameObject role;

		/// <summary>
		/// 角色显示在面板中的角色
		/// </summary>
		private com.u3d.bases.display.character.RoleDisplay roleDisplay;

		/// <summary>
		/// Base属性面板，
		/// </summary>
		private GameObject baseAttr;

		/// <summary>
		/// Detailed属性面板
		/// </summary>
		private GameObject detailedAttr;

		/// <summary>
		/// 普通属性
		/// </summary>
		private GameObject ordinAttr;

		/// <summary>
		/// 高级属性
		/// </summary>
		private GameObject advanceAttr;

		/// <summary>
		/// 稀有属性
		/// </summary>
		private GameObject rareAttr;

		/// <summary>
		/// 普通属性的高度
		/// </summary>
		private float ordinAttrHeight;

		/// <summary>
		/// 高级属性的高度
		/// </summary>
		private float advanceAttrHeight;

		/// <summary>
		/// 战斗力特效组
		/// </summary>
		private GameObject Effect;

		/// <summary>
		/// Tip popup under right/worldleveltip; Init hides it, and a click on its background hides
		/// it again.
		/// </summary>
		private GameObject worldLevelObj;

		private UILabel m_desc;

		private UILabel m_content;

		/// <summary>
		/// 拖拽模型的属性
		/// </summary>
		private SpinWithMouse spin;

		/// <summary>
		/// 等级Lebel下面的那个黑色条条
		/// </summary>
		private UISprite lab_fight;

		//头像按钮容器
		private Button btn_headIcon;

		//头像sprite图
		private HeadSpriteIcon sp_headIcon;

		private GameObject detailedDrag;

		/// <summary>
		/// Action to run once opening completes. OpenWorldLevelDescView sets it,
		/// HandleAfterOpenView reads it, and HandleBeforeCloseView resets it to NO.
		/// </summary>
		private OpenAfterDo _do;

		/// <summary>
		/// Filled in the same loop as sldList, so index i in both lists is the same bar row;
		/// UpdateBarAttr relies on this pairing.
		/// </summary>
		private List<UILabel> barAttrList = new List<UILabel>();

		/// <summary>
		/// Each label's GameObject name is the key UpdateTxtAttr switches on, so the names must be
		/// attribute ids.
		/// </summary>
		private List<UILabel> briefAttrList = new List<UILabel>();

		private List<UISlider> sldList = new List<UISlider>();

		private List<UILabel> ordinAttrList = new List<UILabel>();

		private List<UILabel> advanceAttrList = new List<UILabel>();

		private List<UILabel> rareAttrList = new List<UILabel>();


		public RolePropView()
		{
		}

		public override bool IsLazyUI
		{
			get { return true; }
		}


		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Each list is cleared before it is refilled, so running Init again does not add duplicate
		/// entries.
		/// </summary>
		protected override void Init()
		{
			
			m_desc = FindInChild<UILabel>("right/worldleveltip/bg/desc");
			worldLevelObj = FindChild("right/worldleveltip");
			

			worldLevelObj.SetActive(false);
			m_content = FindInChild<UILabel>("right/worldleveltip/bg/time");

			var closeBtn = FindInChild<Button>("right/worldleveltip/bg");

			closeBtn.onClick = delegate (GameObject o)
			{

				worldLevelObj.SetActive(false);
			};

			role = FindChild("left/role");

			spin = FindInChild<SpinWithMouse>("left/role");
           

			var worldLevelBtn = FindInChild<Button>("right/baseAttr/barAttr/grid/exp/btn");

			worldLevelBtn.onClick = OnWorldLevelClick;
			
			FindInChild<UIToggle>("right/function/left").onStateChange = OnBase;
			FindInChild<UIToggle>("right/function/right").onStateChange = OnDetailed;

			lab_fight = FindInChild<UISprite>("left/rate/background");

			// Base Attr
			baseAttr = FindChild("right/baseAttr");
			var barAttr = NGUITools.FindChild(baseAttr, "barAttr/grid");
			// The grid is repositioned before its children are read by index, so list order
			// follows the laid-out row order.
			NGUITools.FindInChild<UIGrid>(barAttr).Reposition();
			barAttrList.Clear();
			sldList.Clear();
			// Each bar row must hold a UILabel named like the row, a child named "slider" and a
			// Button; the row name later selects the stat in UpdateBarAttr.
			var count = barAttr.transform.childCount;
			for (var i = 0; i < count; i++)
			{
			    var child = barAttr.transform.GetChild(i).gameObject;
			    barAttrList.Add(NGUITools.FindInChild<UILabel>(child, child.name));
			    sldList.Add(NGUITools.FindInChild<UISlider>(child, "slider"));
			    NGUITools.FindInChild<Button>(child).onClick = OnIntro;
			}
            // This runs after the loop, so if it finds the same Button the loop wired, OnVigourUse
            // replaces OnIntro.
            NGUITools.FindInChild<Button>(barAttr, "vigour/btn").onClick = OnVigourUse;
			// txt attr
			barAttr = NGUITools.FindChild(baseAttr, "briefAttr/grid");
			NGUITools.FindInChild<UIGrid>(barAttr).Reposition();
			briefAttrList.Clear();
			count = barAttr.transform.childCount;
			for (var i = 0; i < count; i++)
			{
			    var child = barAttr.transform.GetChild(i).gameObject;
			    // Brief rows hold several cells each; cells named "back" are backgrounds and are
			    // skipped, and every other cell adds one label and one button.
			    for (int j = 0, cc = child.transform.childCount; j < cc; j++)
			    {
			        var children = child.transform.GetChild(j).gameObject;
			        if (children.name.Equals("back"))
			        {
			            continue;
			        }
			        briefAttrList.Add(NGUITools.FindInChild<UILabel>(children, children.name));
			        NGUITools.FindInChild<Button>(children).onClick = OnIntro;
			    }
			   
			}
            detailedDrag = FindChild("right/detailedDrag");
			// Detailed Attr
			detailedAttr = FindChild("right/detailedAttr");
			// Ordinary
			ordinAttr = NGUITools.FindChild(detailedAttr, "ordinAttr");
			barAttr = NGUITools.FindChild(ordinAttr, "grid");
			NGUITools.FindInChild<UIGrid>(barAttr).Reposition();
			ordinAttrList.Clear();
			count = barAttr.transform.childCount;
			for (var i = 0; i < count; i++)
			{
			    var child = barAttr.transform.GetChild(i).gameObject;
			    for (int j = 0, cc = child.transform.childCount; j < cc; j++)
			    {
			        var children = child.transform.GetChild(j).gameObject;
                    if (children.name.Equals("back"))
                    {
                        continue;
                    }
                    ordinAttrList.Add(NGUITools.FindInChild<UILabel>(children, children.name));
			        NGUITools.FindInChild<Button>(children).onClick = OnIntro;
			    }
			}

            // Advance
			advanceAttr = NGUITools.FindChild(detailedAttr, "advanceAttr");
            // Places the advanced block below the ordinary block, and count still holds the
            // ordinary row count here. Each row takes 27 units plus a fixed 158 gap, so 4 rows
            // give y = ordinary y - 108 - 158 = ordinary y - 266. This must run before count is
            // reassigned.
            advanceAttr.gameObject.transform.localPosition = new Vector3(ordinAttr.gameObject.transform.localPosition.x, ordinAttr.gameObject.transform.localPosition.y - (count * 27) - 158, ordinAttr.gameObject.transform.localPosition.z);
            barAttr = NGUITools.FindChild(advanceAttr, "grid");
			NGUITools.FindInChild<UIGrid>(barAttr).Reposition();
			advanceAttrList.Clear();
			count = barAttr.transform.childCount;
			for (var i = 0; i < count; i++)
			{
			    var child = barAttr.transform.GetChild(i).gameObject;
			    advanceAttrList.Add(NGUITools.FindInChild<UILabel>(child, child.name));
			    NGUITools.FindInChild<Button>(child).onClick = OnIntro;
			}
		    // Sizes the background to fit the rows plus 20 units of padding; 5 labels with a
		    // cellHeight of 30 give 5 * 30 + 20 = 170.
		    NGUITools.FindInChild<UIWidget>(advanceAttr, "bg").height = advanceAttrList.Count * (int) NGUITools.FindInChild<UIGrid>(barAttr).cellHeight + 20;
            // Rare
		    rareAttr = NGUITools.FindChild(detailedAttr, "rareAttr");
		    // count now holds the advanced row count from the loop above, so the rare block is
		    // offset below the advanced block by the same 27-per-row plus 158 rule.
		    rareAttr.gameObject.transform.localPosition = new Vector3(advanceAttr.gameObject.transform.localPosition.x, advanceAttr.gameObject.transform.localPosition.y - (count * 27) - 158, advanceAttr.gameObject.transform.localPosition.z);
		    barAttr = NGUITools.FindChild(rareAttr, "grid");
			NGUITools.FindInChild<UIGrid>(barAttr).Reposition();
			rareAttrList.Clear();
			count = barAttr.transform.childCount;
			for (var i = 0; i < count; i++)
			{
			    var child = barAttr.transform.GetChild(i).gameObject;
			    rareAttrList.Add(NGUITools.FindInChild<UILabel>(child, child.name));
			    NGUITools.FindInChild<Button>(child).onClick = OnIntro;
			}

			btn_headIcon = this.FindInChild<Button>("left/btn_headIcon");
			btn_headIcon.onClick = OnHeadIconBtnClick;
			// AddMissingComponent attaches a HeadSpriteIcon only if the sp_icon node has none, so
			// sp_headIcon is always set after Init.
			this.sp_headIcon = btn_headIcon.FindChild("sp_icon").AddMissingComponent<HeadSpriteIcon>();
		}

       
		private void OnHeadIconBtnClick(GameObject go)
		{
			Singleton<RoleHeadSelectView>.Instance.OpenView();
		}
		private void ShowRoleHeadIcon()
		{
			sp_headIcon.SetInfo(MeVo.instance.Id, MeVo.instance.job, MeVo.instance._changJobLevel, MeVo.instance.custom_icon, true, false, MeVo.instance.sex, true);
		}
		/// <summary>
		/// RoleMode raises many codes on dataUpdated; only the avatar-upload code redraws the head
		/// icon.
		/// </summary>
		private void UpdateRoleHeadChange(object sender, int code)
		{
			if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
			{
				ShowRoleHeadIcon();
			}
		}

        /// <summary>
        /// A nonzero result from GetIdByGoodsId means an instance of the item is held, and that id
        /// is passed to UseGoods. Otherwise the guide view opens for the same goods id.
        /// </summary>
        private void UseOrGetVigor(GameObject go)
		{
			if (Singleton<GoodsMode>.Instance.GetIdByGoodsId(100006) != 0)
			{
                Singleton<GoodsControl>.Instance.UseGoods(Singleton<GoodsMode>.Instance.GetIdByGoodsId(100006), string.Empty); // 使用活力丹
			}
			else
			{
				com.game.module.test.Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(100006);
			}
		}

		/// <summary>
		/// _do is set only after OpenView returns, so an open that finishes inside OpenView would
		/// not see it; the IsOpened check opens the popup directly in that case. Otherwise
		/// HandleAfterOpenView acts on _do.
		/// </summary>
		public void OpenWorldLevelDescView()
		{
			OpenView();
			_do = OpenAfterDo.WorldLevel;
			if (IsOpened)
			{
				OnWorldLevelClick(null);
			}
		}

		/// <summary>
		/// The GameObject argument is ignored, which is why other methods pass null.
		/// </summary>
		private void OnWorldLevelClick(GameObject go)
		{
		
			Singleton<RoleLevelBreakView>.Instance.OpenView();
		}


		/// <summary>
		/// 使用活力丹
		/// </summary>
		/// <param name="go"></param>
		private void OnVigourUse(GameObject go)
		{
            Singleton<GetVigorView>.Instance.OpenView();
		}

		/// <summary>
		/// 具体经验怎么来的
		/// </summary>
		/// <param name="go"></param>
		private void OnExpHelp(GameObject go)
		{
			
		}



		/// <summary>
		/// 显示Base属性
		/// </summary>
		/// <param name="state"></param>
		private void OnBase(bool state)
		{
			// Detail content is refreshed only when the toggle turns on; the base and detailed
			// panels are always shown as opposites.
			if (state)
			{
				UpdateBaseAttr();
			}
			baseAttr.SetActive(state);
			detailedAttr.SetActive(!state);
            this.detailedDrag.SetActive(!state);
		}

		/// <summary>
		/// 显示详细属性
		/// </summary>
		/// <param name="state"></param>
		private void OnDetailed(bool state)
		{
			if (state)
			{
				UpdateDetailedAttr();
			}
			baseAttr.SetActive(!state);
			detailedAttr.SetActive(state);
            this.detailedDrag.SetActive(state);
		}

		/// <summary>
		/// 简介说明
		/// </summary>
		/// <param name="go"></param>
		private void OnIntro(GameObject go)
		{
		
		}

		public override void OpenView()
		{
			base.OpenView();
		}


		public override void RegisterUpdateHandler()
		{
			// Each += here is mirrored by a -= in CancelUpdateHandler, one for one.
			Singleton<RoleMode>.Instance.dataUpdated += this.UpdateRoleInfoHander;
			MeVo.instance.DataUpdated += this.UpdateRoleInfoHander;
			Singleton<GoodsMode>.Instance.dataUpdated += this.UpdateRoleInfoHander;
			Singleton<RoleMode>.Instance.dataUpdated += UpdateRoleHeadChange;
            Singleton<RoleMode>.Instance.dataUpdated += this.UpdateRoleInfoHander;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= this.UpdateRoleInfoHander;
			MeVo.instance.DataUpdated -= this.UpdateRoleInfoHander;
			Singleton<GoodsMode>.Instance.dataUpdated -= this.UpdateRoleInfoHander;
			Singleton<RoleMode>.Instance.dataUpdated -= UpdateRoleHeadChange;
            Singleton<RoleMode>.Instance.dataUpdated -= this.UpdateRoleInfoHander;
		}

		/// <summary>
		/// Dispatch works by sender and code: the RoleMode attribute code refreshes every list,
		/// MeVo code 12 rewrites the name label, and the break-info code rewrites the level label.
		/// The last branch checks only the code, not the sender.
		/// </summary>
		private void UpdateRoleInfoHander(object sender, int code)
		{
			if (sender == Singleton<RoleMode>.Instance && code == Singleton<RoleMode>.Instance.UPDATE_ROLE_ATTR)
			{
				ShowProperty();
			}
			else if ((sender == MeVo.instance)&& code == 12)
			{
                var name = FindChild("left/name");
                NGUITools.FindInChild<UILabel>(name, "name").text = MeVo.instance.Name;
			}
		    else if (code == Singleton<RoleMode>.Instance.UPDATE_BREAK_INFO)
		    {
                var name = FindChild("left/name");
                NGUITools.FindInChild<UILabel>(name, "lvl").text = MeVo.instance.Level.ToString();
		    }
		}

		public override void Clear()
		{
			// The shared EquipList object is detached from this view and closed when
			// showRolePropEquipList had parented it here, so it is no longer a child of this view
			// when base.Clear runs.
			if (Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject != null)
			{
				if (Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject.transform.parent.gameObject == this.gameObject)
				{
					Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.gameObject.transform.parent = null;
					Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.CloseView();
				}
			}

            base.Clear();
		}

		public override void CloseView()
		{
		    base.CloseView();
		}


        /// <summary>
        /// Order matters: the model and labels are built first, then all attribute lists are
        /// filled, and then the pending action runs.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            showRole();
            ShowProperty();
			OpenAfterDo action = _do;
							if ((action == OpenAfterDo.WorldLevel))
							{
                                OnWorldLevelClick(null);
							}

			// Unity's bool conversion treats both an unassigned and a destroyed Effect as false,
			// so the effect is loaded once per live instance. The callback checks lab_fight
			// because the load may finish later.
			if (!Effect)
			{
				AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate (GameObject obj)
				{
					if (obj != null && lab_fight != null)
					{
						obj.name = "effect";
						Effect = NGUITools.AddChild(lab_fight.gameObject, obj);
						EffectDepth _effectDepth = NGUITools.AddMissingComponent<EffectDepth>(Effect);
						_effectDepth.AddLayer(lab_fight, "NGUI");
					}
				});
			}
        }

        protected override void HandleBeforeCloseView()
        {
            // The cloned model is disposed on close, and the field is nulled so the next open
            // creates a new one.
            if (roleDisplay != null)
            {
                roleDisplay.Dispose();
                roleDisplay = null;
            }
			_do = OpenAfterDo.NO;
		}

        public void showRolePropEquipList()
        {
            // This runs only while the view is active in the hierarchy. The shared EquipList is
            // reparented under this view, taken out of ViewManager's registry and opened.
            if ((gameObject != null) && gameObject.activeInHierarchy)
            {
                Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.setParent(this.transform, Com.Game.Module.Role.Equip.EquipList.OpenMode.RoleViewMode);
                ViewManager.UnRegister(Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance);
                Singleton<Com.Game.Module.Role.Equip.EquipList>.Instance.OpenView();
            }
        }

        public void showRole()
        {
            // The previous model is disposed before a new clone, so only one model lives under the
            // role node.
            if (roleDisplay != null)
            {
                roleDisplay.Dispose();
            }
            ShowRoleHeadIcon();
            GameObject go = FindChild("left/name");
            
            NGUITools.FindInChild<UILabel>(go, "lvl").text = MeVo.instance.Level.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = MeVo.instance.Name;

            NGUITools.FindInChild<Button>(go, "btn").onClick = OnEditName;

            // The clone is attached under the role node, with spin handed over so that dragging
            // rotates it.
            roleDisplay = com.u3d.bases.display.character.DisplayCreater.CloneMe(role.transform, Vector3.zero, spin, 200, 125, -1, 345, null, null);
            roleDisplay.PlayShowAnimation();

            FindInChild<UILabel>("left/rate/value").text = MeVo.instance.FightPoint.ToString();
        }

		private void OnEditName(GameObject go)
		{
		    Singleton<ChangeNameControl>.Instance.OpenChangeMeNameView();
		}

		/// <summary>
		/// 显示我的属性
		/// </summary>
		private void ShowProperty()
		{
			UpdateBaseAttr();
			UpdateDetailedAttr();
		}

		/// <summary>
		/// 基础属性
		/// </summary>
		private void UpdateBaseAttr()
		{
			UpdateBarAttr();
            UpdateTxtAttr(briefAttrList);
		}

		/// <summary>
		/// UPdate Bar Attr
		/// </summary>
		private void UpdateBarAttr()
		{
			// The loop bound comes from sldList while barAttrList is indexed with the same i; both
			// lists come from one Init loop, so their lengths match.
			for (var i = 0; i < sldList.Count; i++)
			{
			    switch (barAttrList[i].gameObject.name)
			    {
			        case "1":
			            SetBar(i, MeVo.instance.CurHp, MeVo.instance.Hp);
			            break;
			        case "2":
			            SetBar(i, MeVo.instance.CurMp, MeVo.instance.Mp);
			            break;
			        case "vigour":
			            SetBar(i, MeVo.instance.vigour, MeVo.instance.vigourFull);
                        break;
			        case "exp":
			            SetBar(i, MeVo.instance.exp, MeVo.instance.expFull);
			            break;
			        default:
			            break;
			    }
			}
		}

		/// <summary>
		/// The label shows "cur/total" and the slider shows the ratio; cur 350 and total 1000 give
		/// "350/1000" and 0.35. The division is in float, so a total of 0 gives NaN or infinity
		/// rather than an exception.
		/// </summary>
		private void SetBar(int index, ulong cur, ulong total)
		{
			barAttrList[index].text = cur + "/" + total;
			sldList[index].value = cur / (float)total;
		}

		 /// UPdate Txt Attr
		  private void UpdateTxtAttr(List<UILabel> list)
		  {
            // Attack (35) shows a min - max range and defence (34) shows a plain number. Every
            // other name goes through uint.Parse, which throws FormatException on a non-numeric
            // name, so every label in these lists must be named by a number.
            for (var i = 0; i < list.Count; i++)
            {
                var type = list[i].gameObject.name;
                switch (type)
                {
                    case "35":// 攻击力
                        list[i].text = MeVo.instance.AttMin + " - " + MeVo.instance.AttMax;
                        break;
                    case "34":// 防御力
                        list[i].text = MeVo.instance.Def + "";
                        break;
                    default:
                        var id = uint.Parse(type);
                        list[i].text = GetAttrValue(id);
                        break;
                }
            }
		}

		private void UpdateDetailedAttr()
		{
			//普通属性
			UpdateTxtAttr(ordinAttrList);
			UpdateTxtAttr(advanceAttrList);
			UpdateTxtAttr(rareAttrList);
		}
        /// <summary>
        /// Passes the id, a fixed 0 and MeVo's stored value for that id to VoUtils, which returns
        /// the display string.
        /// </summary>
        private string GetAttrValue(uint type)
        {
            return VoUtils.GetAttrValue(type, 0, (uint)(com.game.vo.MeVo.instance.GetAttrValueById((int)type)));
        }

		enum OpenAfterDo
		{
			NO,//不执行
			WorldLevel, //打开世界等级弹出的面板
		}

	}
}
