/*
 * Runs the wing-piece forge window and its second tab, which hosts WingEquipDestoryView on the
 * "destroy" child. The chosen piece is kept in curSeclectGoodsId as grade × 10 + position, so 23
 * is grade 2, position 3; the grade chooser, the four piece slots and the forge button all read or
 * write that one value. UpdateWing fills the four slots from the SysWingEquipVo table list for the
 * chosen grade. UpdateInfo shows the material the forge consumes, normal or special per the use
 * toggles, with its bag count, plus the three possible results and their rates. A forge reply
 * raises UPDATE_CODE_14 in WingMode, which refreshes that material count.
 */
using com.game.data;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using com.game.manager;
using XLua;

[Hotfix]
public class WingEquipForgeView : BaseView<WingEquipForgeView>
{
    public enum OpenType
    {
        Forge,
        Destroy
    }

    private Button btn_equip;
    private UIGrid wingGrid;
    /// <summary>
    /// The encoding needs positions below 10, since UpdateInfo and the forge button split it with
    /// /10 and %10.
    /// </summary>
    public uint curSeclectGoodsId = 0;
    private List<SysWingEquipVo> wingList = BaseDataMgr.instance.GetDataListByType<SysWingEquipVo>();
    private GameObject[] equips = new GameObject[3];
    private GameObject chooseGo;
    private GameObject wingItem;
    private UIToggle usehigh;
    private UIToggle uselow;
    private GameObject lowItem;
    private GameObject highItem;
    private GameObject forgeGo;
    private UILabel lab_choose;
    private UIToggle ckb_destroy;
    private UIToggle ckb_forge;
    private OpenType type;
    private GameObject[] chooseEquips = new GameObject[4];

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override string url
    {
        get { return "UI/Wing/WingEquipForgeView.assetbundle";}
    }

    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = (o) =>
        {
            CloseView();
        };
        forgeGo = FindChild("forge");
        ckb_destroy = FindInChild<UIToggle>("toggles/ckb_destroy");
        ckb_forge = FindInChild<UIToggle>("toggles/ckb_forge");

        lab_choose = FindInChild<UILabel>("forge/right/btn_choose/label");
        btn_equip = FindInChild<Button>("forge/left/btn_equip");
        btn_equip.onClick = (o) =>
        {
            // For 23 this sends grade 2 and position 3, the special-material flag as 1 or 0, and a
            // fixed 1 as the last argument.
            Singleton<WingControl>.Instance.request12((byte)(curSeclectGoodsId/10),(byte)(curSeclectGoodsId%10), usehigh.value ? 1 : 0 , 1);
        };
        wingGrid = FindInChild<UIGrid>("forge/right/equip/grid");
        chooseGo = FindChild("forge/right/btn_choose/wing");
        FindInChild<Button>("forge/right/btn_choose").onClick = (o) =>
        {
            // The grade chooser is shown and hidden by scaling it between one and zero.
            chooseGo.transform.localScale = Vector3.one;
        };
        FindInChild<UIWidgetContainer>("forge/right/btn_choose/wing/bg").onClick = (o) =>
        {
            chooseGo.transform.localScale = Vector3.zero;
        };
        usehigh = FindInChild<UIToggle>("forge/left/use_hight");
        uselow = FindInChild<UIToggle>("forge/left/use_low");
        uselow.onStateChange = usehigh.onStateChange = (o =>
        {
            UpdateInfo();
        });

        // Grade toggles are the children named 1 to 10 under scrollView; their names become the
        // grade in OnTypeChange.
        for (int i = 1; i < 11; i++)
        {
            NGUITools.FindInChild<UIToggle>(chooseGo, "scrollView/" + i).onStateChange = OnTypeChange;
        }

        lowItem = FindChild("forge/left/lowItem");
        highItem = FindChild("forge/left/hightItem");
        for (int i = 0; i < 3; i++)
        {
            equips[i] = FindChild("forge/left/equip/" + i);
        }

        for (int i = 0; i < 4; i++)
        {
            chooseEquips[i] = FindChild("forge/right/equip/grid/" + i);
        }

        Singleton<WingEquipDestoryView>.Instance.gameObject = FindChild("destroy");
        ckb_destroy.onStateChange = ckb_forge.onStateChange = OnStateChange;
        ckb_forge.value = true;
    }
    #region 页签
    private void OnStateChange(bool b)
    {
        if (b)
        {
            if (UIToggle.current == ckb_destroy)
            {
                forgeGo.SetActive(false);
                Singleton<WingEquipDestoryView>.Instance.OpenView();
            }
            else if (UIToggle.current == ckb_forge)
            {
                forgeGo.SetActive(true);
                // With no piece chosen yet, the forge tab starts on grade 1, position 1.
                if (curSeclectGoodsId == 0)
                {
                    curSeclectGoodsId = 11;
                }
                UpdateWing();
                UpdateInfo();
                Singleton<WingEquipDestoryView>.Instance.CloseView();
            }
        }
    }
    #endregion
    #region 更新翅膀
    private void UpdateWing()
    {
        // Expects at least four table rows for the grade; the i-th row fills the i-th slot.
        List<SysWingEquipVo> list = new List<SysWingEquipVo>(wingList.FindAll(i => i.grade == curSeclectGoodsId / 10));
        for (int i = 0; i < 4; i++)
        {
            var go = chooseEquips[i];
            SetWingItem(go, list[i]);
        }
    }

    private void OnTypeChange(bool b)
    {
        if (b)
        {
            // Appending "1" selects position 1 of the picked grade: toggle "3" gives 31, and
            // toggle "10" gives 101, which is grade 10, position 1.
            curSeclectGoodsId = uint.Parse(UIToggle.current.name + "1");
            chooseGo.transform.localScale = Vector3.zero;
            UpdateWing();
            UIToggle ckb = NGUITools.FindInChild<UIToggle>(chooseEquips[0]);

            // The first slot's toggle must fire its change handler so UpdateInfo reads the new
            // grade; if it is already on, it is switched off with optionCanBeNone briefly allowed,
            // then switched on again.
            if (ckb.value) 
            {
                ckb.optionCanBeNone = true;
                ckb.value = false;
                ckb.optionCanBeNone = false;
                ckb.value = true;
            }
            else
            {
                ckb.value = true;
            }

            
        }
    }
    #endregion
    public void OpenView(OpenType type = OpenType.Forge)
    {
        // The tab is stored before base.OpenView so that HandleAfterOpenView can pick it.
        this.type = type;
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        // On the destroy path the forge selection is left as it was.
        if (type == OpenType.Destroy)
        {
            ckb_destroy.value = true;
            return;
        }
        ckb_forge.value = true;
        // The forge tab always reopens on grade 1, position 1.
        curSeclectGoodsId = 11;
        UpdateWing();
        UpdateInfo();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<WingMode>.Instance.dataUpdated += DataUpdate;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<WingMode>.Instance.dataUpdated -= DataUpdate;
    }

    private void DataUpdate(object sender, int code)
    {
        if (code == Singleton<WingMode>.Instance.UPDATE_CODE_14)
        {
            UpdateInfo();
        }
    }

    private void SetWingItem(GameObject go,SysWingEquipVo vo)
    {
        go.SetActive(true);
        // The slot's name becomes the two-digit id, e.g. "23", which OnEquipStateChange parses
        // back into curSeclectGoodsId.
        go.name = vo.grade + string.Empty + vo.pos;
        NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
        NGUITools.FindInChild<UISprite>(go, "icon").SetItemIcon(vo.icon); //设置装备头像
        NGUITools.FindInChild<UIToggle>(go).onStateChange = OnEquipStateChange;
        // Only the slot matching the current id is switched on here; the others keep their state.
        if (vo.grade * 10 + vo.pos == curSeclectGoodsId)
        {
            NGUITools.FindInChild<UIToggle>(go).value = true;
        }
    }

    private void OnEquipStateChange(bool b)
    {
        if (b)
        {
            curSeclectGoodsId = uint.Parse(UIToggle.current.name);
            UpdateInfo();
        }
    }

    private void UpdateInfo()
    {
        // Expects a table row for the current grade and position; both use-toggle branches index
        // into it.
        SysWingEquipVo wingEquipVo = wingList.Find(i => i.grade == curSeclectGoodsId / 10 && i.pos == curSeclectGoodsId % 10);
        ItemContainer equip = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(lowItem, "icon")).initContainer(); //获取物品
        // goods and goods_special hold [item id, amount needed]; the label reads bag count over
        // need, e.g. 7/10.
        if (usehigh.value == true)
        {
            equip.setGoods(wingEquipVo.goods_special[0]).updateGoodsSprite();
            NGUITools.FindInChild<UILabel>(lowItem, "name").text = equip.MyName;//设置物品名
            NGUITools.FindInChild<UILabel>(lowItem, "num").text =
                Singleton<GoodsMode>.Instance.getGoodsCountInBag(wingEquipVo.goods_special[0]) + "/" + wingEquipVo.goods_special[1];
        }
        else
        {
            equip.setGoods(wingEquipVo.goods[0]).updateGoodsSprite();
            NGUITools.FindInChild<UILabel>(lowItem, "name").text = equip.MyName;//设置物品名
            NGUITools.FindInChild<UILabel>(lowItem, "num").text =
                Singleton<GoodsMode>.Instance.getGoodsCountInBag(wingEquipVo.goods[0]) + "/" + wingEquipVo.goods[1];
        }
        equip = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(highItem, "icon")).initContainer(); //获取物品
        for (int i = 0; i < 3; i++)
        {
            equip = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(equips[i], "icon")).initContainer(); //获取物品

            // Each target row is [result item id, rate]; the rate is divided by 100 for display,
            // so 2500 shows as 25%.
            equip.setGoods((usehigh.value == true) ? wingEquipVo.target_special[i][0] : wingEquipVo.target[i][0]).updateGoodsSprite();
            NGUITools.FindInChild<UILabel>(equips[i], "label").text = equip.MyName;//设置物品名
            NGUITools.FindInChild<UILabel>(equips[i], "rate").text = ((usehigh.value == true) ? wingEquipVo.target_special[i][1] / 100f : wingEquipVo.target[i][1] / 100f) + "%";
        }
    }
}
