/*
 * Shows a mount skill tip. OpenView looks up the skill record by id before opening.
 * HandleAfterOpenView then writes its name, level, description, icon and quality frame. Clicking
 * the mask closes the view.
 */
using UnityEngine;
using com.game.module.test;
using LitJson;
using com.game.data;
using com.game.manager;
public class MountSkillTipsView : BaseView<MountSkillTipsView>
{
    public override bool isDestroy
    {
        get { return true; }
    }
    public override string url
    {
        get { return "UI/Tips/MountTips/MountSkillTipsView.assetbundle"; }
    }
    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }
    private Button btn_close;
    byte pos = 1;
    UILabel skillname;
    UILabel grade;
    UILabel desc;
    UISprite touxiang;
    UISprite quality;
    SysSkillBaseVo skillbase;
    uint skillid;
    int[] goodsneeds;
    AdvancetipsView.Tipstype openType;
    public void OpenView(uint skillid)
    {
        this.skillid = skillid;
        // Loaded before base.OpenView because HandleAfterOpenView reads it.
        skillbase = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillid);
        base.OpenView();
    }
    protected override void Init()
    {

        FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e) { CloseView(); };
        skillname = FindInChild<UILabel>("touxiang/skillname");
        grade = FindInChild<UILabel>("touxiang/grade");
        touxiang = FindInChild<UISprite>("touxiang");
        desc = FindInChild<UILabel>("desc");
        quality = FindInChild<UISprite>("touxiang/bg");
    }

    protected override void HandleAfterOpenView()
    {
        skillname.text = skillbase.name;
        grade.text = skillbase.lvl.ToString();
        desc.text = skillbase.desc;
        touxiang.SetItemIcon(skillbase.icon);
        // The quality frame comes from the skill's color through the shared item border lookup.
        quality.SetCommon(com.game.Public.UICommon.UIUtils.getItemFrameBorder(skillbase.color));
    }
    void OnCloseClick(GameObject obj)
    {
        CloseView();
    }
}
