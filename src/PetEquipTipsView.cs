/*
 * Shows a tooltip for one pet equipment item. OpenViewById stores trumpId, the item ID, the
 * SysItemVo for goodsId and the display state, then opens the view. HandleAfterOpenView draws the
 * icon, the coloured name, the slot name, the first base attribute and the description. It then
 * sets the buttons from State and hides the close button when this view is the bag side of an open
 * compare view. Last, it runs openCallBack once. CloseView closes the compare view instead
 * whenever that view is open, while BaseCloseView always closes this view directly.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.display.character;
using com.u3d.bases.pool;
using PCustomDataType;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal class PetEquipTipsView : BaseView<PetEquipTipsView>
{
    private SysItemVo _itemVo;
    private uint itemId;
    /// <summary>
    /// Picks the button layout in UpdateBtnGroup and the close-button rule in HandleAfterOpenView,
    /// so it must be set before the view opens.
    /// </summary>
    public EquiptTipsState State;
    public Button btn_close;
    public Button btn_equip;
    public Button btn_melting;
    public Button btn_remove;
    private GameObject baseAttrGo;
    private ItemContainer item;
    private UILabel lab_cur;
    private UILabel lab_desc;
    private UILabel lab_name;
    private UILabel lab_num;
    private UILabel lab_parts;
    private UILabel lab_val;
    private UIGrid btnGrid;
    /// <summary>
    /// A one-shot hook. It runs at the end of HandleAfterOpenView and is then cleared, so it has to
    /// be set again before each open.
    /// </summary>
    public Action openCallBack;
    private uint trumpId;

    /// <summary>
    /// While PetEquipTipsCompareView is open, this call closes only that view, and this view is not
    /// closed by it.
    /// </summary>
    public override void CloseView()
    {
        if (Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
        {
            Singleton<PetEquipTipsCompareView>.Instance.CloseView();
        }
        else
        {
            base.CloseView();
        }
    }

    public void BaseCloseView()
    {
        base.CloseView();
    }

    private void HideBtns()
    {
        int childCount = this.btnGrid.transform.childCount;
        // Counts down from the last child to index 0. With three children it hides indices 2, 1
        // and 0, and with none the loop does not run.
        while (--childCount > -1)
        {
            this.btnGrid.transform.GetChild(childCount).gameObject.SetActive(false);
        }
    }

    private void loadEffect(GameObject parent)
    {
        string effectUrl = UrlUtils.GetUIEffectUrl("30053");
        // The callback may fire after the view has closed or the parent has been destroyed. The
        // check below drops the effect in either case.
        AssetManager.Instance.LoadAsset<GameObject>(effectUrl, delegate (GameObject obj)
        {
            if (!parent || !base.IsOpened)
            {
                return;
            }
            if (obj != null)
            {
                // Any earlier copy with the same name is destroyed first, so the button never
                // carries two copies.
                GameObject item = NGUITools.FindChild(parent, "30053");
                if (item != null)
                {
                    UnityEngine.Object.Destroy(item);
                }
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(obj);
                CommonEffectControler.DoGameObject(go, effectUrl);
                // Parents on the NGUI layer get the effect on the Viewport layer. Any other parent
                // layer puts it on TopUI.
                switch (LayerMask.LayerToName(parent.layer))
                {
                    case "NGUI":
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("Viewport"));
                        break;

                    default:
                        NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                        break;
                }
                // The copy stays inactive while it is named, parented and placed, and is shown
                // only afterwards. The name "30053" is what UpdateBtnGroup looks for to reuse it.
                go.SetActive(false);
                go.name = "30053";
                go.transform.parent = parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(1.3f, 1f, 1f);
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
            }
        }, null, true, true, Priority.defalt);
    }

    private void OnEquipBtnClick(GameObject go)
    {
    }

    private void OnMeltingClick(GameObject go)
    {
    }

    private void OnRemoveBtnClick(GameObject go)
    {
    }

    public void OpenViewById(uint trumpId, uint goodsId, uint itemId, EquiptTipsState state)
    {
        this.trumpId = trumpId;
        this.itemId = itemId;
        this._itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
        this.State = state;
        base.OpenView();
    }

    protected override void Init()
    {
        this.btn_close = this.FindInChild<Button>("btn_close");
        this.btn_close.onClick = delegate (GameObject e)
        {
            // Goes through the overridden CloseView, so clicking the button closes the compare
            // view first when it is open.
            this.CloseView();
        };
        this.item = NGUITools.AddMissingComponent<ItemContainer>(this.FindChild("item")).initContainer();
        this.lab_name = this.FindInChild<UILabel>("lab_name");
        this.lab_parts = this.FindInChild<UILabel>("lab_parts");
        this.lab_val = this.FindInChild<UILabel>("baseAttr/lab_value");
        this.lab_num = this.FindInChild<UILabel>("num");
        this.lab_cur = this.FindInChild<UILabel>("lab_cur");
        this.lab_desc = this.FindInChild<UILabel>("desc");
        this.btnGrid = this.FindInChild<UIGrid>("btnGrid");
        this.btn_equip = this.FindInChild<Button>("btnGrid/btn_equip");
        this.btn_equip.onClick = this.OnEquipBtnClick;
        this.btn_remove = this.FindInChild<Button>("btnGrid/btn_remove");
        this.btn_remove.onClick = this.OnRemoveBtnClick;
        this.btn_melting = this.FindInChild<Button>("btnGrid/btn_melting");
        this.btn_melting.onClick = this.OnMeltingClick;
    }

    protected override void HandleAfterOpenView()
    {
        this.item.setGoods((uint)this._itemVo.id, 0, true);
        this.item.updateGoodsSprite();
        // ConvertColorFormat returns a format string that is applied to the item name in the next
        // line.
        string str = GoodsConst.ConvertColorFormat(this._itemVo.color, true);
        this.lab_name.text = string.Format(str, this._itemVo.name);
        this.lab_parts.text = LanguageManager.GetWord("EquiptTipsView_3100") + GoodsConst.GetPetEquipPosName(this._itemVo.subtype);
        int[][] arrayStringToInt = StringUtils.GetArrayStringToInt2(this._itemVo.attr);
        // GetArrayStringToInt2 turns attr into rows of ints. Only the first row is used, with
        // entry 0 as the property type and entry 1 as the value, so attr must hold at least one
        // row of two numbers.
        this.lab_val.text = VoUtils.RoleAttrFormat((Assets.Scripts.com.game.consts.PropertyConst)arrayStringToInt[0][0], (uint)arrayStringToInt[0][1], false, true, true, "：", string.Empty, string.Empty, false);
        this.lab_desc.text = this._itemVo.desc;
        this.UpdateBtnGroup();
        if (this.btn_close != null)
        {
            // In BagShowCompare mode with the compare view open there is no close button on this
            // panel.
            if ((this.State == EquiptTipsState.BagShowCompare) && Singleton<PetEquipTipsCompareView>.Instance.IsOpened)
            {
                this.btn_close.SetActive(false);
            }
            else
            {
                this.btn_close.SetActive(true);
            }
        }
        if (this.openCallBack != null)
        {
            this.openCallBack();
            this.openCallBack = null;
        }
    }

    /// <summary>
    /// Hides every child of btnGrid first, then turns buttons back on by State. EquipListShow shows
    /// remove, NoBtns and BagShowCompare show none, and any other non-zero state shows equip.
    /// lab_cur is visible only in BagShowCompare.
    /// </summary>
    public void UpdateBtnGroup()
    {
        this.HideBtns();
        // A State of 0 leaves every button hidden and returns before the effect handling and the
        // grid Reposition.
        if (this.State == 0)
        {
            return;
        }
        switch (this.State)
        {
            case EquiptTipsState.EquipListShow:
                this.btn_equip.SetActive(false);
                this.btn_remove.SetActive(true);
                NGUITools.SetActive(this.lab_cur, false);
                break;

            case EquiptTipsState.NoBtns:
                this.btn_equip.SetActive(false);
                this.btn_remove.SetActive(false);
                NGUITools.SetActive(this.lab_cur, false);
                this.btn_melting.SetActive(false);
                break;

            case EquiptTipsState.BagShowCompare:
                this.btn_equip.SetActive(false);
                this.btn_remove.SetActive(false);
                NGUITools.SetActive(this.lab_cur, true);
                this.btn_melting.SetActive(false);
                break;

            default:
                this.btn_equip.SetActive(true);
                this.btn_remove.SetActive(false);
                NGUITools.SetActive(this.lab_cur, false);
                break;
        }
        // The effect named "30053" is hidden first. It is turned back on, or loaded if absent,
        // only when the melting button is active and State is EquipListShow.
        GameObject effect = NGUITools.FindChild(this.btn_melting.gameObject, "30053");
        if (effect != null)
        {
            effect.SetActive(false);
        }
        if (this.btn_melting.gameObject.activeSelf && (this.State == EquiptTipsState.EquipListShow))
        {
            if (effect == null)
            {
                this.loadEffect(this.btn_melting.gameObject);
            }
            else
            {
                effect.SetActive(true);
            }
        }
        // Runs after the buttons are toggled so the grid lays out only the active ones.
        this.btnGrid.Reposition();
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override string url
    {
        get
        {
            return "UI/Tips/PetEquipTips/PetEquipTipsView.assetbundle";
        }
    }
}
