/*
 * Shows the embattled pets in five fixed slots on a top-layer panel and lets the player choose
 * which one leads. UpdateInfo rebuilds every slot from PetMode.EmbattlePets. It runs when the view
 * opens and again whenever PetMode raises the embattle-change event. Slot 0 is marked as leader.
 * The other filled slots get a change button that sends a request with that pet's Id.
 * RegisterUpdateHandler and CancelUpdateHandler add and remove the same handler, so they are meant
 * to be called as a pair.
 */
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Pet;
using com.game.manager;
using com.game.data;
using com.game.Public.UICommon;
using Com.Game;
using com.game;
using UnityEngine;

public class PetChangeLeaderView : BaseView<PetChangeLeaderView>
{
    #region 成员属性

    public override string url
    {
        get
        {
            return "UI/Pet/PetChangeLeaderView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return false;
        }
    }

    public override bool IsFullUI
    {
        get
        {
            return false;
        }
    }

    public override int panelID
    {
        get
        {
            return PanelConst.PetChangeLeader;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    #endregion

    #region 界面组件
    UIGrid gri_petList;
    #endregion

    #region 接口
    protected override void Init()
    {
        // The grid must be cached here before UpdateInfo runs, because UpdateInfo fills this
        // grid's children.
        gri_petList = FindInChild<UIGrid>("grid");
    }
    protected override void HandleAfterOpenView()
    {
        UpdateInfo();

    }
    /// <summary>
    /// Requests five slot objects from the grid and fills slot i from EmbattlePets[i]; indexes past
    /// the list's end or holding null take the empty branch. For example, with two embattled pets,
    /// slots 0 and 1 are filled, slot 0 gets the leader mark and no button, and slots 2 to 4 are
    /// blanked.
    /// </summary>
    void UpdateInfo()
    {
        var objs = VoUtils.GetGameObjList(gri_petList, 5);
        var sourceList = Singleton<PetMode>.Instance.EmbattlePets;

        for (int i = 0; i < objs.Count; i++)
        {
            if (i < sourceList.Count && sourceList[i] != null)
            {
                var petVo = sourceList[i];
                objs[i].FindChild("none").SetActive(false);
                objs[i].FindChild("hav").SetActive(true);
                objs[i].FindInChild<UILabel>("name").text = petVo.pPet.name;
                objs[i].FindInChild<UILabel>("lvl").text = "Lv " + petVo.pPet.level.ToString();
                objs[i].FindInChild<UISprite>("icon").SetItemIcon(petVo.SysPet.head_icon);
                objs[i].FindInChild<UISprite>("icon/bg").SetCommon(UIUtils.getItemFrameBorder((int)petVo.SysPet.quality));
                objs[i].FindInChild<UISprite>("diban").SetCommon(UIUtils.getItemFrameBg((int)petVo.SysPet.quality));
                objs[i].FindInChild<UISprite>("bg").spriteName = "diban15";
                var btn = objs[i].FindInChild<Button>("btn_change");
                // The leader slot never shows a change button, so only slots 1 to 4 can be
                // promoted.
                btn.SetActive(i != 0);
                // petVo is declared inside the loop body, so each button's delegate captures its
                // own slot's pet rather than the last one.
                btn.onClick = delegate (UnityEngine.GameObject o)
                {
                    Singleton<PetControl>.Instance.requset2(petVo.Id, 2);
                };
                objs[i].FindChild("leader").SetActive(i == 0);
                // skill1 always shows the first entry of the pet's base skill list, so that list
                // needs at least one entry.
                SetSkillItem(objs[i].FindChild("skill1"), petVo.SysPet.skill[0]);
                // Awaken data is looked up by PetId and 5; skill2 is shown only when that record
                // lists a skill, and then uses its first one.
                var vo = BaseDataMgr.instance.GetDataById<SysPetAwaken>(petVo.PetId, 5);

                if (vo.skill.Length > 0)
                {
                    objs[i].FindChild("skill2").SetActive(true);
                    SetSkillItem(objs[i].FindChild("skill2"), vo.skill[0]);
                }
                else
                {
                    objs[i].FindChild("skill2").SetActive(false);

                }
            }
            else
            {
                // The empty branch clears texts and sprites and hides both skills and the button,
                // so a slot that held a pet on an earlier refresh does not keep stale content.
                objs[i].FindChild("none").SetActive(true);
                objs[i].FindChild("hav").SetActive(false);
                objs[i].FindInChild<UILabel>("name").text = string.Empty;
                objs[i].FindInChild<UILabel>("lvl").text = string.Empty;
                objs[i].FindInChild<UISprite>("icon").spriteName = string.Empty;
                objs[i].FindInChild<UISprite>("icon/bg").spriteName = string.Empty;
                objs[i].FindInChild<UISprite>("bg").spriteName = "diban14";
                objs[i].FindChild("leader").SetActive(false);
                var btn = objs[i].FindInChild<Button>("btn_change");
                objs[i].FindChild("skill2").SetActive(false);
                objs[i].FindChild("skill1").SetActive(false);
                btn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Looks up the skill record by skillId and copies its icon and description into the row's icon
    /// and desc children.
    /// </summary>
    void SetSkillItem(GameObject go, uint skillId)
    {
        var vo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skillId);
        go.FindInChild<UISprite>("icon").SetSkillIcon(vo.icon);
        go.FindInChild<UILabel>("desc").text = vo.desc;
    }
    #endregion

    #region 事件绑定
    public override void RegisterUpdateHandler()
    {
        Singleton<PetMode>.Instance.dataUpdated += UpdateDated;
    }
    public override void CancelUpdateHandler()
    {
        Singleton<PetMode>.Instance.dataUpdated -= UpdateDated;
    }
    private void UpdateDated(object sender, int code)
    {
        // Only the embattle-change code triggers a redraw; other PetMode events are ignored.
        if (code == (int)PetModeEvent.Event_EmbattlePetsChange)
        {
            UpdateInfo();
        }
    }
    #endregion

}
