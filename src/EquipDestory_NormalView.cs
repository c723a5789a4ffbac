/*
 * Shows the bag equipment that can be destroyed and lets the player pick items by tapping or by a
 * saved colour threshold, then sends the picked ones for destruction. Opening builds the slot grid
 * from GoodsMode and then preselects slots by the colour setting and the wing toggle. selectList
 * holds the numeric slot names and is the state that the award totals and the collect button both
 * read. The collect panel adds up what the selected items drop when destroyed, applying a VIP
 * bonus. When Equip1Mode reports the destruction, slot effects play and fly to the slider target,
 * then the list rebuilds with an empty selection.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.Public.Confirm;
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using PCustomDataType;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using com.game.module.effect;
using Assets.Scripts.com.game.module.effect;

public class EquipDestory_NormalView : BaseView<EquipDestory_NormalView>
	{
    private Button btn_collect;
    private GameObject temp_item;

    private GameObject go_grade;
    private GameObject temp_grade;
    private UIScrollView sv_grade;
    private UIGrid grid_grade;

    private Button btn_grade;
    private UIScrollView sv_;
    private UIGrid grid_;

    private GameObject go_markRoot;
    private GameObject go_gradeMark;

    private Button btn_auto;

    private GameObject go_collectInfo;
    private GameObject temp_collect;
    private GameObject go_collectV;
    private UISlider slider_collect;
    private UILabel lab_collectK;
    private UILabel lab_collectV;
    private UILabel lab_collectV_1;
    private UILabel lab_collectDesc;

    private GameObject go_none;
    private UILabel lab_none;
    private GameObject go_target;

    /// <summary>
    /// Ids of the selected slots, matching the grid children's names; they are cast to uint
    /// whenever GoodsMode.AllDic or GetGoodsIdInPos is consulted.
    /// </summary>
    private List<ulong> selectList = new List<ulong>();
    /// <summary>
    /// True while the colour dropdown (go_grade) is open; OnColorSettingBtnClick uses it to decide
    /// between opening and closing.
    /// </summary>
    private bool isShowColorTips;

    /// <summary>
    /// Indexed directly by SystemSettingMode.CollectEquipColor in ShowCurColorDesc, and by row
    /// index 1..5 in ShowColorTips; entry 0 is the label shown when the setting is zero.
    /// </summary>
    private string[] colorName =
    {
        "无选择",
        "白色",
        "绿色",
        "蓝色",
        "紫色1星",
        "紫色2星",
        "橙色",
        "红色3星",
        "红色4星",
        "金色5星",
    };

    //exchange info x物品id y回收值 z摄魂石 w摄魂石个数
    private Vector4 exchangeInfo;

    /// <summary>
    /// Looping collect effect parented under temp_collect; it is kept hidden and replayed by
    /// toggling it off and on after a destruction.
    /// </summary>
    private GameObject eff_10262;
    public override bool IsLazyUI
    {
        get { return true; }
    }

    public override int panelID
    {
        get { return 520; }
    }

    private UIToggle tog_wing;
    private UILabel lab_awardV;

    protected override void Init()
        {
            base.Init();

        tog_wing = FindInChild<UIToggle>("tog_wing");
        // Changing the wing toggle recomputes the automatic selection, because wing equipment is
        // only preselected while the toggle is on.
        tog_wing.onStateChange = b => { SetDefaultSelect(); };

        ItemSpriteExt.SetItemIcon(FindInChild<UISprite>("go_award/sp_awardIcon"), 100300L);
        lab_awardV = FindInChild<UILabel>("go_award/lab_awardV");
        btn_collect = FindInChild<Button>("go_collectInfo/btn_collect");
        temp_item = FindChild("temp_item");

        go_grade = FindChild("go_grade");
        temp_grade = FindChild("go_grade/temp_grade");
        sv_grade = FindInChild<UIScrollView>("go_grade/list/sv_grade");
        grid_grade = FindInChild<UIGrid>("go_grade/list/sv_grade/grid_grade");

        btn_grade = FindInChild<Button>("btn_grade");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");

        go_markRoot = FindChild("go_markRoot");
        go_gradeMark = FindChild("go_markRoot/go_gradeMark");

        btn_auto = FindInChild<Button>("btn_auto");

        go_collectInfo = FindChild("go_collectInfo");
        temp_collect = FindChild("go_collectInfo/temp_collect");
        go_collectV = FindChild("go_collectInfo/go_collectV");
        slider_collect = FindInChild<UISlider>("go_collectInfo/go_collectV/slider_collect");
        lab_collectK = FindInChild<UILabel>("go_collectInfo/go_collectV/slider_collect/lab_collectK");
        lab_collectV = FindInChild<UILabel>("go_collectInfo/go_collectV/slider_collect/lab_collectV");
        lab_collectV_1 = FindInChild<UILabel>("go_collectInfo/go_collectV/lab_collectV_1");
        lab_collectDesc = FindInChild<UILabel>("go_collectInfo/go_collectV/lab_collectDesc");
        go_none = FindChild("go_none");
        go_target = FindChild("go_collectInfo/go_collectV/slider_collect/target");
        // go_none is a plain GameObject here, so its label is found through NGUITools rather than
        // FindInChild.
        lab_none = NGUITools.FindInChild<UILabel>(go_none, "lab_none");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
		 
		// Puts the dropdown button's arrow and highlight into their closed-state pose before the
		// first open.
		this.RestGradeBtn();

        sv_.disableDragIfFits = true;

        go_collectInfo.SetActive_EX(false);
        go_none.SetActive_EX(false);
        btn_collect.onClick = this.OnCollectBtnClick;
        btn_grade.onClick = this.OnColorSettingBtnClick;
        btn_auto.onClick = this.OnAutoCollectBtnClick;

        // Config row 1034 supplies the four exchange numbers; if the row is missing, exchangeInfo
        // stays all zero and ShowAward's counter label falls back to "0".
        SysMiscClient sysMiscVo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1034);
        if (sysMiscVo != null)
        {
            exchangeInfo.x = sysMiscVo.num[0][0];
            exchangeInfo.y = sysMiscVo.num[0][1];
            exchangeInfo.z = sysMiscVo.num[0][2];
            exchangeInfo.w = sysMiscVo.num[0][3];
        }
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        btn_auto.label.text = "背包空间少于20自动熔炼";
        lab_none.text = "没有选择任何装备";
        lab_collectK.text = "回收值：";
    }


    protected override void HandleAfterOpenView()
    {
        // The collect effect loads asynchronously, so it is requested before the rest of the
        // refresh; its callback discards it if the view has closed meanwhile.
        CreateEffect();
        base.HandleAfterOpenView();
        isShowColorTips = false;
        go_grade.SetActive_EX(false);
        ShowCurColorDesc();
        // The grid must be built before SetDefaultSelect, which reads the slot names to decide
        // what to preselect.
        ShowEquipList();
        SetDefaultSelect();
        ShowAutoCollect();
        ShowAward();
    }

    protected override void HandleBeforeCloseView()
    {
        DisposeEffect();
        // Returns the selection mark from whichever dropdown row it was parented to, back to its
        // home parent.
        UtilsHelper.AddChild(go_markRoot.transform, go_gradeMark.transform);
		this.RestGradeBtn();
        // The selection is not kept across openings; the next open recomputes it from the colour
        // setting.
        selectList.Clear();
        base.HandleBeforeCloseView();
    }

    private void DisposeEffect()
    {
        if (eff_10262 != null)
        {
            Destroy(eff_10262);
            eff_10262 = null;
        }
    }

	private void CreateEffect(){
	    // Only one collect effect is kept; while one exists, reopening does not request another.
	    if (eff_10262 == null)
	    {
	        EffectMgr.Instance.CreateUIEffect("10262", temp_collect.transform.position, null, callback: (child) =>
	        {
	            if (child != null)
	            {
	                if (IsOpened)
	                {
	                    // Drops any effect already stored (for example from an overlapping
	                    // request) before adopting this one, so at most one instance is kept.
	                    DisposeEffect();
	                    child.name = "go_effect";
	                    eff_10262 = child;
	                    child.FindInChild<EffectControler>(null).SetLoop();
	                    UtilsHelper.AddChild(temp_collect.transform, child.transform, true);
                        EffectDepth effectDepth=NGUITools.AddMissingComponent<EffectDepth>(child);
                        effectDepth.AddLayer(temp_collect.FindInChild<UIWidget>("icon"), "TopUI", true);
                        // Created hidden; DataUpdated shows it only after a destruction.
                        child.SetActive_EX(false);
	                }
	                else
	                {
	                    Destroy(child);
	                }
	            }
	        });
	    }
	}

	/// <summary>
	/// The three subscriptions must stay in step with CancelUpdateHandler so that each closed view
	/// unsubscribes what it added.
	/// </summary>
	public override void RegisterUpdateHandler()
	{
		base . RegisterUpdateHandler();
        Equip1Mode.Instance.dataUpdated += this.DataUpdated;
        GoodsMode.Instance.dataUpdated += this.DataUpdated;
        SystemSettingMode.Instance.dataUpdated += this.DataUpdated;
	}
	public  override void CancelUpdateHandler()
	{
        base.CancelUpdateHandler();
        Equip1Mode.Instance.dataUpdated -= this.DataUpdated;
        GoodsMode.Instance.dataUpdated -= this.DataUpdated;
        SystemSettingMode.Instance.dataUpdated -= this.DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Destruction result: play effects on the destroyed slots, then rebuild once the
        // animations have had time to run.
        if (sender == Equip1Mode.Instance && code == Equip1Mode.Instance.UPDATE_EQUIP_DESTORY)
        {
            if (selectList.Count > 0)
            {
                foreach (ulong id in selectList)
                {
                    Transform child = grid_.transform.Find(id.ToString());
                    // Passing the slot position as all four corners asks whether the slot's centre
                    // lies inside the scroll panel, so only slots that are on screen animate.
                    if (child != null && sv_.GetComponent<UIPanel>().IsVisible(child.transform.position,
                        child.transform.position, child.transform.position, child.transform.position))
                    {
                        Transform eff = child.Find("go_effect");
                        if (eff != null)
                        {
                           // Turning the effect off and on again restarts it from the beginning.
                           eff.gameObject.SetActive_EX(false);
                            eff.gameObject.SetActive_EX(true);
                        }
					
                        Transform eff_2 = child.Find("go_effect_2");
                        if (eff_2 != null)
                        {
                            eff_2.gameObject.SetActive_EX(false);
                            eff_2.gameObject.SetActive_EX(true);
                            // The flying effect is moved out of the slot onto go_target, so the
                            // next SetEffect on this slot finds nothing and creates a new one.
                            eff_2.SetParent(go_target.transform);
                            MoveTo moveTo = NGUITools.AddMissingComponent<MoveTo>(eff_2.gameObject);
                            // Moves the effect from the slot to the slider target over 0.5
                            // seconds, the same delay as the timer below.
                            moveTo.Set(child, go_target.transform.position, 0.5f);
                        }	
						
                    }
                }
            }

            // Waits 0.5 s for the flying effects to arrive, replays the collect effect, and after
            // 0.1 s more rebuilds the list; each step checks IsOpened because the view may close
            // in between.
            vp_Timer.In(0.5f, () =>
            {
                if (IsOpened)
                {
                    if (eff_10262!=null)
                    {
                        eff_10262.SetActive_EX(false);
                        eff_10262.SetActive_EX(true);
                    }

                    vp_Timer.In(0.1f, () =>
                    {
                        if (IsOpened)
                        {
                            // Cleared only here, after the effects have used the old ids to find
                            // their slots.
                            selectList.Clear();
                            ShowEquipList(true);
                            ShowAward();
                        }
                    });
                }
            });
        }
		else if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_EQUIP)
        {
            // Any bag change invalidates the slot ids, so the selection is dropped rather than
            // remapped.
            selectList.Clear();
            ShowEquipList();
            ShowAutoCollect();
            ShowAward();
        }
        else if (sender == GoodsMode.Instance && code == GoodsMode.Instance.UPDATE_EQUIP_FIGHT)
        {

        }
        else if (sender == SystemSettingMode.Instance && code == 29)
        {
            ShowAutoCollect();
        }
    }

    private void OnCollectBtnClick(GameObject go)
    {
        if (selectList.Count == 0)
        {
            MessageManager.Show(LanguageManager.GetWord("EquipDestroyView_300"));
            return;
        }
        // Each entry pairs a slot id with its full stack count; ids that are no longer in AllDic
        // are skipped silently.
        List<PKeyValue> goods = new List<PKeyValue>();
        foreach (ulong id in selectList)
        {
            if (GoodsMode.Instance.AllDic.ContainsKey((uint)id))
            {
                goods.Add(new PKeyValue()
                {
                    key = (uint) id,
                    val = GoodsMode.Instance.AllDic[(uint) id].count
                });
            }
        }

        // If any selected item's colour is at or above ORANGESS, a confirmation dialog is shown
        // first; otherwise the request is sent at once.
        bool important = false;
        foreach (ulong id in selectList)
        {
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsMode.Instance.GetGoodsIdInPos((uint) id));
            if (equipVo != null && GoodsConst.IsGTE(equipVo.color, ItemColorType.ORANGESS))
            {
                important = true;
            }
        }

        if (important)
        {
            ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("EquipDestroyView_500"), "Equip_Destory", () =>
            {
                Equip1Control.Instance.EquipDestroy(goods);
            });
        }
        else
        {
            Equip1Control.Instance.EquipDestroy(goods);
        }
    }

    private void OnItemClick(GameObject go)
    {
        ulong id = 0;
        // Empty slots are named "temp_item(Clone)", which does not parse, so tapping them does
        // nothing.
        if (ulong.TryParse(go.name, out id))
        {
            if (selectList.Contains(id))
            {
                selectList.Remove(id);
                NGUITools.FindChild(go, "go_flag").SetActive_EX(false);
            }
            else
            {
                selectList.Add(id);
                NGUITools.FindChild(go, "go_flag").SetActive_EX(true);
                // Effects are prepared (hidden) when a slot is selected, so they exist when a
                // destruction result arrives.
                SetEffect(go.transform);
            }
            ShowAward();
        }
    }

    /// <summary>
    /// The loop runs up to the largest of goods.Count, 25 and the current child count. With 3 goods
    /// and no children, 25 slots are made and 22 stay empty; with 30 goods and 25 children, 5 more
    /// are instantiated. Existing slots are reused in order.
    /// </summary>
    private void ShowEquipList(bool restSV = true)
    {
        if (restSV)
        {
            sv_._Reset_();
        }

        List<PGoods> goods = GoodsMode.Instance.GetCanDestroyEquipListInBag_C4();
        
        if (goods != null)
        {
            for (int i = 0; i < goods.Count || (i < 25 || i < grid_.transform.childCount); i++)
            {
                Transform child;
                if (i >= grid_.transform.childCount)
                {
                    GameObject item = Instantiate(temp_item);
                    child = item.transform;
                    UtilsHelper.AddChild(grid_.transform, child, true);
                }
                else
                {
                    child = grid_.transform.GetChild(i);
                }

                Transform eff_2 = child.Find("go_effect_2");
                Transform eff = child.Find("go_effect");
                // Effects left from an earlier animation are hidden so that reused slots start
                // still.
                if (eff != null)
                {
                    eff.gameObject.SetActive_EX(false);
                }
                if (eff_2 != null)
                {
                    eff_2.gameObject.SetActive_EX(false);
                }
                child.gameObject.SetActive_EX(true);
                NGUITools.AddMissingComponent<ItemContainer>(child.gameObject).initContainer();
                // Slots beyond the goods list are cleared, unflagged and unclickable, and renamed
                // so that their names no longer parse as ids.
                if (i >= goods.Count)
                {
                    child.gameObject.GetComponent<ItemContainer>().Clear();
                    child.Find("go_flag").gameObject.SetActive_EX(false);
                    child.Find("go_flag_bg").gameObject.SetActive_EX(false);
                    child.gameObject.GetComponent<ItemContainer>().onClick = null;
                    child.name = "temp_item(Clone)";
                }
                else
                {

                    PGoods good = goods[i];
                    // The slot name carries the goods id; OnItemClick, SetDefaultSelect and
                    // DataUpdated all look slots up by this name.
                    child.name = good.id.ToString();
                    ItemContainer itemContainer = child.gameObject.GetComponent<ItemContainer>();
                    itemContainer.setGoods(good.goodsId, good.id);
                    itemContainer.SetBind(0);
                    itemContainer.updateGoodsSprite();
                    itemContainer.setTipsActive(true);
                    itemContainer.labelNumber.text = string.Empty;
                    itemContainer.onClick = OnItemClick;
                    // Keeps the check mark for items that are still selected when the list is
                    // redrawn.
                    child.Find("go_flag").gameObject.SetActive_EX(selectList.Contains(good.id));
                    child.Find("go_flag_bg").gameObject.SetActive_EX(true);
                    child.transform.localScale = Vector3.one;
                }
            }
			
        }
        grid_.Reposition();
    }
	
	/// <summary>
	/// Ensures that a named effect exists under the slot in a hidden state. An existing one is only
	/// hidden; otherwise one is loaded asynchronously and adopted if the view is still open.
	/// </summary>
	private void SetEffect(Transform item, string effectId, string effName)
	{
        Transform obj = item.Find(effName);
        if (obj != null)
        {
            obj.gameObject.SetActive_EX(false);
        }
	    else
        {
            EffectMgr.Instance.CreateUIEffect(effectId, item.position, null, callback: (child) =>
            {
                if (child != null)
                {
                    if (IsOpened)
                    {
                        // A second request for the same slot may have finished first; the older
                        // copy is destroyed so that only one effect of this name remains.
                        if (item.Find(effName)!=null)
                        {
                            Destroy(item.Find(effName).gameObject);
                        }
                        child.name = effName;
                        child.FindInChild<EffectControler>(null).SetLoop();
                        UtilsHelper.AddChild(item, child.transform, true);
                        EffectDepth effectDepth = NGUITools.AddMissingComponent<EffectDepth>(child);
                        effectDepth.AddLayer(item.gameObject.FindInChild<UIWidget>("icon"), "TopUI", true);
                        child.SetActive_EX(false);
                    }
                    else
                    {
                        Destroy(child);
                    }
                }
            });
        }	
	}

    /// <summary>
    /// Each selected slot gets two effects: go_effect plays in place, and go_effect_2 is the one
    /// that flies to the slider.
    /// </summary>
    private void SetEffect(Transform item)
    {
        SetEffect(item, "10260", "go_effect");
        SetEffect(item, "10261", "go_effect_2");
    }

    /// <summary>
    /// Rebuilds the selection from scratch: a slot is picked when its colour is at or below the
    /// saved setting and it is not wing equipment, unless the wing toggle is on. Slots whose names
    /// do not parse are left untouched.
    /// </summary>
    private void SetDefaultSelect()
    { 
       selectList.Clear(); 
        foreach (Transform child in grid_.transform)
        {
            uint id = 0;
            if (uint.TryParse(child.name, out id))
            {
                if (GoodsMode.Instance.AllDic.ContainsKey(id))
                {
                    PGoods good = GoodsMode.Instance.AllDic[id];
                    SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
                    // With the toggle on, the wing check is bypassed; with it off, any equipment
                    // of type WingEquip is excluded whatever its colour.
                    bool show = equipVo.color <=SystemSettingMode.Instance.CollectEquipColor && (tog_wing.value?true: equipVo.type!=(int)GoodsConst.EquipType.WingEquip);
                    if (show)
                    {
                        if (selectList.Contains(id) == false)
                        {
                            selectList.Add(id);
                        }
                        SetEffect(child);
                    }
               
                   child.Find("go_flag").gameObject.SetActive_EX(show);
                }
                else
                {
                    // The slot name parses but the item is gone from AllDic, so only its flag is
                    // cleared.
                    child.Find("go_flag").gameObject.SetActive_EX(false);
                }
            }
        }
        ShowAward();
    }

    private void OnColorSettingBtnClick(GameObject go)
    {
        if (isShowColorTips)
        {
            go_grade.SetActive_EX(false);
            isShowColorTips = false;
            RestGradeBtn();
        }
        else
        {
            isShowColorTips = true;
            btn_grade.highLight.gameObject.SetActive_EX(false);
            // The arrow is rotated to -90 degrees while open; RestGradeBtn puts it back to 90
            // degrees.
            btn_grade.FindChild("arrow").transform.localEulerAngles = Vector3.forward*-90;
            ShowColorTips();
        }
    }

    private void RestGradeBtn()
    {
        btn_grade.highLight.gameObject.SetActive_EX(true);
        btn_grade.FindChild("arrow").transform.localEulerAngles = Vector3.forward * 90;
    }

    private void OnColorItemClick(GameObject go)
    {
        uint val = 0;
        if (uint.TryParse(go.name, out val))
        {
            // Moves the selection mark under the tapped row, lowered by half the row's height.
            UtilsHelper.AddChild(go.transform, go_gradeMark.transform, true, Vector3.one,
                Vector3.down*go.GetComponent<UIWidget>().height*0.5f, Vector3.zero);
			// The row name is the colour threshold itself, 0 to 5, as assigned in ShowColorTips.
			SystemSettingMode.Instance.SetEquipCollectColor(val);
            ShowCurColorDesc();
            SetDefaultSelect();
            go_grade.SetActive_EX(false);
            isShowColorTips = false;
            RestGradeBtn();
        }       
    }

    /// <summary>
    /// Shows six rows whose names are 0..5. Row 0 cancels the colour selection, and row i reads
    /// colorName[i] with an "and below" suffix; existing rows are reused and any beyond the sixth
    /// are hidden.
    /// </summary>
    private void ShowColorTips()
    {
        sv_grade._Reset_();
        go_grade.SetActive_EX(true);
        int idx = 0;
        for (int i = 0; i < 6; i++)
        {
            Transform child;
            if (idx<grid_grade.transform.childCount)
            {
                child = grid_grade.transform.GetChild(idx);
                child.gameObject.SetActive_EX(true);
            }
            else
            {
                GameObject item = Instantiate(temp_grade);
                child = item.transform;
                UtilsHelper.AddChild(grid_grade.transform, child, true);
                item.AddComponent<Button>().onClick = OnColorItemClick;
            }
            idx++;
            child.name = i.ToString();
            if (i == 0 )
            {
                NGUITools.FindInChild<UILabel>(child.gameObject, "lab_").text = "取消品质选择";
            }
            else
            {
                NGUITools.FindInChild<UILabel>(child.gameObject, "lab_").text = colorName[i] + "及以下";
            }

            if (i == (int)SystemSettingMode.Instance.CollectEquipColor)
            {
                UtilsHelper.AddChild(child, go_gradeMark.transform, true, Vector3.one,
                    Vector3.down * child.GetComponent<UIWidget>().height * 0.5f, Vector3.zero);
            }
        }

        // Walks down from the last child, hiding every row at index 6 and above.
        for (int i = grid_grade.transform.childCount; idx < i;)
        {
            grid_grade.transform.GetChild(--i).gameObject.SetActive_EX(false);
        }


        grid_grade.Reposition();
    }

    private void ShowCurColorDesc()
    {
        // A setting of 0 shows colorName[0] alone; higher values add the "and below" suffix.
        NGUITools.FindInChild<UILabel>(btn_grade.gameObject, "Label").text = string.Format("{0}{1}", colorName[SystemSettingMode.Instance.CollectEquipColor],  SystemSettingMode.Instance.CollectEquipColor>0?"及以下":string.Empty);
    }

    private void OnAutoCollectBtnClick(GameObject go)
    {
        // Only the setting is flipped here; the tick is redrawn when SystemSettingMode sends code
        // 29.
        SystemSettingMode.Instance.SetAutoCollectEquip(!SystemSettingMode.Instance.AutoCollectEquip);
    }

    private void ShowAutoCollect()
    {
        btn_auto.FindChild("flag").SetActive_EX(SystemSettingMode.Instance.AutoCollectEquip);
    }

    /// <summary>
    /// For each selected item, reads the drop table of its destroy field: amounts of the
    /// exchangeInfo.x item go to val, and amounts of item 100300 go to val2. It also writes the
    /// 100300 label and returns val with the VIP bonus. The ushort sums wrap past 65535 in C#'s
    /// default unchecked context.
    /// </summary>
    private ushort GetAddtionVal()
    {
        ushort val = 0;
        ushort val2 = 0;
        foreach (ulong id in selectList)
        {
            uint goodsId = GoodsMode.Instance.GetGoodsIdInPos((uint) id);
            SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            if (equipVo != null)
            {
                uint[][] dropData = BaseDataMgr.instance.GetDropItems((uint)equipVo.destroy, true);
                if (dropData!=null)
                {
                    foreach (uint[] data in dropData)
                    {
                        if (data[0] == (uint) exchangeInfo.x)
                        {
                            val += (ushort) data[1];
                        }else if (data[0] == 100300u)
                        {
                            val2 += (ushort)data[1];
                        }
                    }
                }
            }
        }
        uint v = GoodsMode.Instance.getGoodsCountInBag(100300u);
        // Shows the bag count of item 100300, followed by a green "+n" only when the selection
        // would add some.
        lab_awardV.text = string.Format("[402d27]{0} {1}", v,val2 > 0 ? "[00cc2d]+" + val2 : string.Empty);
        // VipAddtion is a percentage, so a bonus of 10 gives val*1.1; for example val 50 becomes
        // 55, with the fraction truncated by the cast.
        return (ushort)(val*(1+VipAddtion()/100));
    }

    private float VipAddtion()
    {
       // Picks the VIP privilege row of type 24 for the player's current VIP level; with no such
       // row the bonus is 0.
       SysVipDroitVo vipDroit = BaseDataMgr.instance.GetItem<SysVipDroitVo>(x => x.type == 24 && x.vip == MeVo.instance.vip);
        // The stored value is divided by 100, so a value of 1000 yields 10 (percent).
        return vipDroit != null ? (uint.Parse(vipDroit.value)/ 100f) : 0;
    }

    private void ShowAward()
    {
        go_collectInfo.SetActive_EX(true);
        ushort addtionVal = GetAddtionVal();
        lab_collectV_1.text = string.Format("[e9c984]获得回收值:[-]{0}", addtionVal);
        // Combines the recovery value the player already holds with what the current selection
        // would add.
        ushort val = (ushort)(Equip1Mode.Instance.equipCollectV + addtionVal);
        if (val == 0)
        {
            slider_collect.value = 0;
        }
        else
        {
            // Float division, because exchangeInfo.y is a float; for example 150 of 200 gives
            // 0.75.
            slider_collect.value = val/exchangeInfo.y;
        }
        lab_collectV.text = val + "/" + (int) exchangeInfo.y;
        SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint) exchangeInfo.z);
        lab_collectDesc.text = string.Format("[FFF5DF](回收值满时自动获得{0},当前VIP加成:[129f31]{1}[-]%)", item!=null?item.name:string.Empty, VipAddtion());
        ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(temp_collect.gameObject);

        itemContainer.initContainer();
        itemContainer.setGoods((uint)exchangeInfo.z);
        itemContainer.SetBind(0);
        itemContainer.updateGoodsSprite();
        itemContainer.setTipsActive(true);

        // Integer division counts the number of full exchanges: val 250, y 100, w 2 gives 250/100
        // = 2, times 2 = 4 items. A y of 0 shows "0" instead of dividing by zero.
        itemContainer.labelNumber.text = exchangeInfo.y == 0? "0" :(val/(int)exchangeInfo.y*(int) exchangeInfo.w).ToString();
    }
}
