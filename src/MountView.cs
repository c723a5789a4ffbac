/*
 * Hosts the mount window, which switches between four child panels by tab and shows tip markers on
 * two tabs. Init binds each panel singleton to a named child GameObject and closes it, then routes
 * all four toggles to OnStateChange. That handler opens the panel for the toggle just switched on
 * and closes the other three. OpenView records the wanted tab and subType before opening, and
 * HandleAfterOpenView calls MountControl and selects that tab on a zero-delay timer. UpdateTips
 * reads MountMode's checks and runs again on the goods and mount update events subscribed in
 * RegisterUpdateHandler.
 */
using UnityEngine;
using Proto;
using com.game.module.test;
using Com.Game.Module.Role;
using XLua;

[Hotfix]
public class MountView : BaseView<MountView>
{
    private UIToggle ckb_advanced;
    private UIToggle ckb_appearance;
    private UIToggle ckb_equip;
    private UIToggle ckb_sprite;

	/// <summary>
	/// Markers named hhhd under the advanced and appearance toggles; Init hides them until
	/// UpdateTips sets them.
	/// </summary>
	private UnityEngine.GameObject tgAdvanceHHHD;
	private UnityEngine.GameObject tgApperanceHHHd;

    public UIToggle curTab;
    private bool IsInit = false;

    /// <summary>
    /// Tab and subType from the last OpenView call, applied in HandleAfterOpenView.
    /// </summary>
    private MountViewType MainType = MountViewType.Mount;
    private uint subType = 1;

    /// <summary>
    /// OpenView casts an int to this enum, so the order fixes the numbers: 0 Mount, 1 Equip, 2
    /// Appearance, 3 Sprite.
    /// </summary>
    public enum MountViewType
    {
        Mount,
        Equip,
        Appearance,
        Sprite,

    }

    public override string url
    {
        get { return "UI/Mount/MountView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public override bool IsShowMoney
    {
        get { return true; }
    }
    public override bool isDestroy
    {
        get { return true; }
    }

    public override bool IsHideMainView
    {
        get
        {
            return true;
        }
    }

    public override int panelID
    {
        get
        {
            // Same id MountMode passes to OpenLevelLimitManager.CheckOpenState.
            return 287;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {

            return ShowTweenType.NORMAL;
        }
    }


    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = (GameObject obj) =>
        {
            this.CloseView();
        };

        // The advanced tab's toggle sits at the path toggles/ckb_wing.
        ckb_advanced = FindInChild<UIToggle>("toggles/ckb_wing");
        ckb_appearance = FindInChild<UIToggle>("toggles/ckb_appearance");
        ckb_equip = FindInChild<UIToggle>("toggles/ckb_equip");
        ckb_sprite = FindInChild<UIToggle>("toggles/ckb_sprite");

		tgAdvanceHHHD = NGUITools.FindChild(ckb_advanced.gameObject, "hhhd");
		tgAdvanceHHHD.SetActive(false);

		tgApperanceHHHd = NGUITools.FindChild(ckb_appearance.gameObject, "hhhd");
		tgApperanceHHHd.SetActive(false);

        // Each panel singleton takes its GameObject from this view's children and starts closed,
        // so only the selected tab's panel shows.
        Singleton<MountAdvanceView>.Instance.gameObject = this.FindChild("advanced");
        Singleton<MountAdvanceView>.Instance.CloseView();

        Singleton<MountApperanceView>.Instance.gameObject = this.FindChild("appearance");
        Singleton<MountApperanceView>.Instance.CloseView();


        Singleton<MountEquipView>.Instance.gameObject = this.FindChild("equip");
        Singleton<MountEquipView>.Instance.CloseView();

        Singleton<MountSpriteView>.Instance.gameObject = this.FindChild("sprite");
        Singleton<MountSpriteView>.Instance.CloseView();

        // All four toggles share one handler, which tells them apart by UIToggle.current.
        ckb_equip.onStateChange = ckb_appearance.onStateChange = ckb_advanced.onStateChange = ckb_sprite.onStateChange = OnStateChange;
        ckb_advanced.value = true;

    }

    protected override void HandleAfterOpenView()
    {
        Singleton<MountControl>.Instance.request1();

        Singleton<MountAdvanceView>.Instance.gameObject.SetActive(false);

        // Tab selection runs in a zero-delay vp_Timer callback rather than inline, using the
        // MainType stored by OpenView.
        vp_Timer.In(0f, new vp_Timer.Callback(() =>
        {
            switch (MainType)
            {

                case MountViewType.Mount:
                    ckb_advanced.value = true;
                    break;
                case MountViewType.Equip:
                    ckb_equip.value = true;
                    break;

                case MountViewType.Appearance:
                    ckb_appearance.value = true;
                    break;

                case MountViewType.Sprite:
                    ckb_sprite.value = true;
                    break;

            }

        }));

        UpdateTips();
    }


    void OnStateChange(bool state)
    {


        // Calls with state false come from a toggle being switched off and are ignored; only the
        // newly selected toggle acts.
        if (state)
        {
            if (UIToggle.current == ckb_advanced)
            {
                curTab = UIToggle.current;

                // Advance and appearance panels receive subType; sprite and equip panels open
                // without it.
                Singleton<MountAdvanceView>.Instance.OpenView(subType);
                Singleton<MountSpriteView>.Instance.CloseView();
                Singleton<MountEquipView>.Instance.CloseView();

                Singleton<MountApperanceView>.Instance.CloseView();

            }
            else if (UIToggle.current == ckb_appearance)
            {
                curTab = UIToggle.current;

                Singleton<MountAdvanceView>.Instance.CloseView();
                Singleton<MountSpriteView>.Instance.CloseView();
                Singleton<MountEquipView>.Instance.CloseView();

                Singleton<MountApperanceView>.Instance.OpenView(subType);
            }
            else if (UIToggle.current == ckb_sprite)
            {
                curTab = UIToggle.current;
                Singleton<MountAdvanceView>.Instance.CloseView();
                Singleton<MountSpriteView>.Instance.OpenView();
                Singleton<MountEquipView>.Instance.CloseView();

                Singleton<MountApperanceView>.Instance.CloseView();
            }
            else if (UIToggle.current == ckb_equip)
            {
                curTab = UIToggle.current;
                Singleton<MountAdvanceView>.Instance.CloseView();
                Singleton<MountSpriteView>.Instance.CloseView();
                Singleton<MountEquipView>.Instance.OpenView();

                Singleton<MountApperanceView>.Instance.CloseView();
            }


        }
    }

    public override void CloseView()
    {
        // The advance panel is closed and cleared, and the appearance panel closed, before the
        // base close runs.
        Singleton<MountAdvanceView>.Instance.CloseView();
        Singleton<MountAdvanceView>.Instance.Clear();

        Singleton<MountApperanceView>.Instance.CloseView();
        base.CloseView();
    }

    public override void Clear()
    {
        base.Clear();
    }

	public void UpdateTips()
	{
		// The advance marker follows MountMode's growth and material checks. The appearance marker
		// shows when some unowned mount can be activated from the bag.
		tgAdvanceHHHD.SetActive(Singleton<MountMode>.Instance.checkAdvancedQiPqoTips());
        tgApperanceHHHd.SetActive(Singleton<MountMode>.Instance.CheckHavItem());
	}

    public override void RegisterUpdateHandler()
    {
        // Each subscription here is removed in CancelUpdateHandler with the same handler.
        Singleton<GoodsMode>.Instance.dataUpdated += UpdatedData;
        Singleton<MountMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
    }

    public override  void CancelUpdateHandler()
    {
        Singleton<GoodsMode>.Instance.dataUpdated -= UpdatedData;
        Singleton<MountMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
    }

	private void UpdatedData(object sender, int code)
	{
        // Bag changes can flip both markers, since both checks read bag counts.
        if ( code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
		{
			UpdateTips();
		}
	}

    private void UpdatedDataWithParam(object sender, int code, object param)
    {
        // Only events raised by the MountMode singleton count, and only the mount list, star,
        // talent and grow codes refresh the markers.
        if ( sender ==Singleton<MountMode>.Instance )
        {
            if (code == Singleton<MountMode>.Instance.UPDATE_MOUNTLIST ||
				code == Singleton<MountMode>.Instance.UPDATE_STAR ||
				code == Singleton<MountMode>.Instance.UPDATE_CODE_3 ||
				code == Singleton<MountMode>.Instance.UPDATE_CODE_4)
            {
                UpdateTips();
            }
        }
    }

    /// <summary>
    /// With no arguments, the 1 is cast to MountViewType.Equip, and subType 1 is later passed to
    /// the advance and appearance panels.
    /// </summary>
    public void OpenView(int MainType = 1,uint subType =1)
    {
        this.MainType = (MountViewType) MainType;
        this.subType = subType;
        base.OpenView();
    }
}
