/*
 * Shows the pets that can be exchanged with lotto score and previews one at a time. Opening loads
 * the SysPetBase list, and the grid gets one icon per entry. Changing an icon's toggle calls
 * UpdateInfo for that pet. UpdateInfo loads the pet's star, awaken and level rows, rebuilds the 3D
 * model and computes a fight value. The cost label compares PetMode's lotto score with the pet's
 * exchange price and is refreshed when PetMode raises code 24. The buy and show buttons act on
 * whichever pet was selected last.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using UnityEngine;
using com.game.manager;
using com.u3d.bases.consts;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.data;
using com.game.Public.UICommon;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Pet;

public class PetLottoShowView : BaseView<PetLottoShowView>
{
    private UIGrid gri_pet;
    private UIGrid gri_other;
    private GameObject modelContainer;
    private UISprite spr_type;
    private UISprite spr_costIcon;
    private GameObject go_pet;
    private GameObject go_other;
    private UILabel lab_name;
    private UILabel lab_fight;
    private UILabel lab_cost;
    private SpinWithMouse spin;
    private Button btn_show;
    private Button btn_buy;

    private SysPetBase petInfo;
    private SysPetStar petStarInfo;
    private SysPetAwaken petawakenInfo;
    private SysPetLevelValue petLvlInfo;
    /// <summary>
    /// Replaced in OpenView before base.OpenView runs, so UpdatePetList builds the grid from the
    /// loaded list.
    /// </summary>
    private List<SysPetBase> petVoList = new List<SysPetBase>();
    /// <summary>
    /// The only model on screen; UpdateModel and HandleBeforeCloseView dispose it and null the
    /// reference before it is replaced or the view closes.
    /// </summary>
    private PetDisplay RoleModel;

    public override string url { get { return "UI/Pet/PetLottoShowView.assetbundle"; } }
    public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
    public override bool IsShowMoney { get { return false; } }
    public override int panelID { get { return 65; } }
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        modelContainer = FindChild("model/modelContainer");
        spin = FindInChild<SpinWithMouse>("model/roleBg");
        lab_name = FindInChild<UILabel>("name/name");
        lab_fight = FindInChild<UILabel>("fight");
        lab_cost = FindInChild<UILabel>("cost/value");
        gri_other = FindInChild<UIGrid>("scrollview/other/grid");
        gri_pet = FindInChild<UIGrid>("scrollview/pet/grid");
        go_pet = FindChild("scrollview/pet");
        go_other = FindChild("scrollview/other");
        spr_type = FindInChild<UISprite>("type");
        spr_costIcon = FindInChild<UISprite>("cost/icon");
        spr_costIcon.SetItemIcon(900042);

        // Both handlers read petInfo when clicked, so they depend on UpdateInfo having selected a
        // pet first.
        FindInChild<Button>("btn_show").onClick = (GameObject o) =>
        {
            Singleton<PetSpriteInfoView>.Instance.OpenTheView(petInfo.id);
        };
        FindInChild<Button>("btn_buy").onClick = (GameObject o) =>
        {
            Singleton<PetControl>.Instance.requset166_3(petInfo.id);
        };
    }

    public override void OpenView()
    {
        petVoList = BaseDataMgr.instance.GetDataListByType<SysPetBase>();
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        // Clearing the selection makes UpdatePetList force the first icon on again each time the
        // view opens.
        petInfo = null;
        UpdatePetList();
    }

    /// <summary>
    /// 更新伙伴信息
    /// </summary>
    private void UpdateInfo(uint petId)
    {
        petInfo = BaseDataMgr.instance.GetDataById<SysPetBase>(petId);
        // The star and awaken rows use the pet's star_max and awaken_max as second keys, so the
        // preview reflects a fully starred and awakened pet.
        petStarInfo = BaseDataMgr.instance.GetDataById<SysPetStar>(petId, petInfo.star_max);
        petawakenInfo = BaseDataMgr.instance.GetDataById<SysPetAwaken>(petId, petInfo.awaken_max);
        petLvlInfo = BaseDataMgr.instance.GetDataById<SysPetLevelValue>(petId, 60u);
        lab_name.text = petInfo.name;
        spr_type.spriteName = "dj_" + petInfo.type;
        // Shows owned score over the required price, for example score 120 and exchange 300 gives
        // "120/300"; the colour call receives the required amount first and the owned amount
        // second.
        lab_cost.text = Singleton<PetMode>.Instance.lottoInfo.score + "/" + petInfo.exchange;
        lab_cost.SetLabelColorByEnough((int)petInfo.exchange, Singleton<PetMode>.Instance.lottoInfo.score);
        // UpdateAttr reads the rows fetched above, so it must run after them.
        UpdateModel();
        UpdateAttr();
    }

    private void UpdatePetList()
    {
        List<GameObject> go = gri_pet.GetGameObjList(petVoList.Count);
        for (int i = 0; i < go.Count; i++)
        {
            NGUITools.FindInChild<UISprite>(go[i], "icon").SetItemIcon(petVoList[i].head_icon);

            // Copied into a per-iteration local so each toggle's lambda keeps its own pet id
            // instead of sharing the loop variable.
            uint uID = petVoList[i].id;
            NGUITools.FindInChild<UIToggle>(go[i], "icon").onStateChange = (o) =>
            {
                UpdateInfo(uID);
            };
            UISprite sprBG = NGUITools.FindInChild<UISprite>(go[i], "bg");
            sprBG.SetCommon(UIUtils.getItemFrameBorder((int)petVoList[i].quality));

            UISprite sprDiban = NGUITools.FindInChild<UISprite>(go[i], "diban");
            sprDiban.SetCommon(UIUtils.getItemFrameBg((int) petVoList[i].quality));

            NGUITools.FindInChild<UISprite>(go[i], "lvl").SetCommon("dj_" + petVoList[i].type);

            UIGrid gri_star = NGUITools.FindInChild<UIGrid>(go[i], "stars");
            // One star slot per star_max. Slot j is lit when star[0][0] >= j + 1. For example,
            // star[0][0] = 3 with star_max = 5 lights slots 0 to 2 as "star02" and leaves slots 3
            // and 4 as "star01".
            List<GameObject> star = gri_star.GetGameObjList((int)petVoList[i].star_max);
            for (int j = 0; j < star.Count; j++)
            {
                NGUITools.FindInChild<UISprite>(star[j], null).spriteName = petVoList[i].star[0][0] >= j + 1 ? "star02" : "star01";
            }
        }
        gri_pet.Reposition();

        // The first icon is forced on through a zero-delay vp_Timer rather than inline. The
        // resulting state change runs UpdateInfo for the first pet.
        if (petInfo == null)
            vp_Timer.In(0f, () => { NGUITools.FindInChild<UIToggle>(go[0], "icon").ForceSetValueTrue(); });
    }

    /// <summary>
    /// 更新3D模型
    /// </summary>
    private void UpdateModel()
    {
        if (null != RoleModel)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }
        // A fresh PetVo with only PetId set is enough for DisplayCreater to build the model;
        // vo.SysPet then supplies its height offset and scale.
        PetVo vo = new PetVo();
        vo.PetId = petInfo.id;
        RoleModel = DisplayCreater.CreatePet(vo, false);
        RoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
        // Passing spin lets the SpinWithMouse on roleBg rotate the model; the scale is the pet's
        // model_radio times 1.5.
        RoleModel.AddToUINode(modelContainer.transform, (Vector3.up * vo.SysPet.height), vo.SysPet.model_radio * 1.5f, 130, LayerMask.NameToLayer("Viewport"), spin, 345, 0);
    }

    /// <summary>
    /// 更新属性
    /// </summary>
    private void UpdateAttr()
    {
        // Merges three attribute lists into one dictionary keyed by PropertyConst, summing any
        // keys that repeat, then turns it into the fight label.
        uint talentV = 0;
        Dictionary<PropertyConst, int> proDic = new Dictionary<PropertyConst, int>();
        for (int i = 0; i < petawakenInfo.attribute.Length; i++)
        {
            //加成不计算入属性中
            if (petawakenInfo.attribute[i][0] == 329u) talentV = petawakenInfo.attribute[i][1];
            else if (proDic.ContainsKey((PropertyConst)petawakenInfo.attribute[i][0]))
            {
                proDic[(PropertyConst)petawakenInfo.attribute[i][0]] += (int)petawakenInfo.attribute[i][1];
            }
            else proDic.Add((PropertyConst)petawakenInfo.attribute[i][0], (int)petawakenInfo.attribute[i][1]);
        }

        for (int i = 0; i < petInfo.attribute.Length; i++)
        {
            if (proDic.ContainsKey((PropertyConst)petInfo.attribute[i][0]))
            {
                // Each base value is scaled by star/10000 and by 1 + talentV/10000, then truncated
                // to int. For example, base 1000, star 15000 and talentV 2000 give 1000 × 1.5 ×
                // 1.2 = 1800.
                proDic[(PropertyConst)petInfo.attribute[i][0]] += (int)((petInfo.attribute[i][1] * (petStarInfo.star / 10000f)) * ((talentV / 10000f) + 1));
            }
            else proDic.Add((PropertyConst)petInfo.attribute[i][0], (int)((petInfo.attribute[i][1] * (petStarInfo.star / 10000f)) * ((talentV / 10000f) + 1)));
        }

        // Level attributes are added unscaled.
        for (int i = 0; i < petLvlInfo.attribute.Length; i++)
        {
            if (proDic.ContainsKey((PropertyConst)petLvlInfo.attribute[i][0]))
            {
                proDic[(PropertyConst)petLvlInfo.attribute[i][0]] += (int)petLvlInfo.attribute[i][1];
            }
            else proDic.Add((PropertyConst)petLvlInfo.attribute[i][0], (int)petLvlInfo.attribute[i][1]);
        }
        lab_fight.text = GoodsConst.CalcFightPoint(proDic).ToString();
    }

    protected override void HandleBeforeCloseView()
    {
        // Disposes the model before the base close logic runs.
        if (null != RoleModel)
        {
            RoleModel.Dispose();
            RoleModel = null;
        }

        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        // Paired with CancelUpdateHandler so the PetMode event does not keep calling a closed
        // view.
        Singleton<PetMode>.Instance.dataUpdated += UpdateData;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<PetMode>.Instance.dataUpdated -= UpdateData;
    }

    private void UpdateData(object sender, int code)
    {
        // Only code 24 refreshes the cost, and it uses the currently selected petInfo.
        if (code == 24)
        {
            lab_cost.text = Singleton<PetMode>.Instance.lottoInfo.score + "/" + petInfo.exchange;
            lab_cost.SetLabelColorByEnough((int)petInfo.exchange, Singleton<PetMode>.Instance.lottoInfo.score);
        }
    }
}
