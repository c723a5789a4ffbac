using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

/// <summary>
/// Tip for one pet kind (SysPetBase) shown beside the clicked icon: name, type mark, head icon
/// and description.
/// </summary>
public class PetTipsView : BaseView<PetTipsView>
{
    public override bool isDestroy
    {
        get { return true; }
    }
    public override string url
    {
        get { return "UI/Tips/PetTips/PetTipsView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }
    public override bool IsAdaptive
    {
        get { return true; }
    }

    private UILabel lab_name;
    private UILabel lab_desc;
    private UISprite spr_type;
    private UISprite spr_head;
    private SysPetBase petInfo;

    /// <summary>
    /// The pet row is looked up before OpenView because HandleAfterOpenView reads it. With an icon
    /// the tip is placed beside it.
    /// </summary>
    public void OpenView(uint petId, GameObject icon)
    {
        if (icon != null)
        {
            SetClickWorldPos(icon.transform.position.x, icon.transform.position.y);
        }
        petInfo = BaseDataMgr.instance.GetDataById<SysPetBase>(petId);
        OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e) { CloseView(); };
        lab_name = FindInChild<UILabel>("name");
        lab_desc = FindInChild<UILabel>("desc");
        spr_type = FindInChild<UISprite>("type");
        spr_head = FindInChild<UISprite>("head");
    }

    protected override void HandleAfterOpenView()
    {
        lab_name.text = petInfo.name;
        lab_desc.text = petInfo.doc;
        spr_type.spriteName = "dj_" + petInfo.type;
        spr_head.SetItemIcon(petInfo.head_icon);
    }
}
