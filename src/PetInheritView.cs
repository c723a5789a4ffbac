/*
 * Shows one pet on the left with its level and a 3D model, a grid with an icon button for every
 * pet in PetMode.AllPets, and a right panel that stays hidden until a grid button is clicked and
 * then shows that pet's model. OpenView stores the left pet, calls Show, redraws the left side,
 * clears the right selection and rebuilds the grid. While registered, the view listens to
 * PetMode.dataUpdated and redraws all three parts when code 7 arrives.
 */
using com.game.module.test;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.u3d.bases.display.vo;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class PetInheritView : SimpleView
{
    public GameObject modelContainerLeft;
    public GameObject modelContainerRight;

    public com.game.vo.PetVo leftVo;
    public com.game.vo.PetVo rightVo;
    public SpinWithMouse spinLeft;
    public SpinWithMouse spinRight;

    UILabel lab_leftLvl;
    UILabel lab_rightLvl;
    GameObject rightGo;
    /// <summary>
    /// Six star sprites per side, found in Init from children named 0 to 5 under each side's stars
    /// node.
    /// </summary>
    UISprite[] spr_starLeft = new UISprite[6];
    UISprite[] spr_starRight = new UISprite[6];

    GameObject itemGo;
    UIGrid gri_items;

    protected PetDisplay RoleModelLeft;
    protected PetDisplay RoleModelRight;

    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { Hide(); };
        spinLeft = FindInChild<SpinWithMouse>("left/roleBg");
        modelContainerLeft = FindChild("left/modelContainer");
        spinRight = FindInChild<SpinWithMouse>("right/roleBg");
        modelContainerRight = FindChild("right/modelContainer");

        lab_rightLvl = FindInChild<UILabel>("right/lvlNext");
        lab_leftLvl = FindInChild<UILabel>("left/lvlNow");

        gri_items = FindInChild<UIGrid>("items/grid");
        // First grid child, passed to VoUtils.GetGameObjList as the template entry each time the
        // grid is rebuilt.
        itemGo = FindChild("items/grid/0");
        rightGo = FindChild("right");

        for (int i = 0; i < 6; i++)
        {
            spr_starLeft[i] = FindInChild<UISprite>("left/starsNow/" + i);
            spr_starRight[i] = FindInChild<UISprite>("right/starsNext/" + i);
        }
    }

    void UpdateLeftInfo()
    {
        lab_leftLvl.text = leftVo.pPet.level.ToString();

        UpdateModel(true);
    }

    public void OpenView(com.game.vo.PetVo vo)
    {
        this.leftVo = vo;
        Show();
        UpdateLeftInfo();
        this.rightVo = null;
        UpdateRightInfo();
        UpdateItems();
    }


    /// <summary>
    /// Each call disposes that side's current display before creating a new one from leftVo or
    /// rightVo, so repeated updates keep one model per container. The new model is placed at the
    /// container origin on the TopUI layer with the fixed arguments 150 and 130, and is handed that
    /// side's SpinWithMouse.
    /// </summary>
    protected void UpdateModel(bool isLeft)
    {
        if (isLeft)
        {
            if (RoleModelLeft != null)
            {
                RoleModelLeft.Dispose();
                RoleModelLeft = null;
            }
            RoleModelLeft = DisplayCreater.CreatePet(leftVo);
            RoleModelLeft.AddToUINode(modelContainerLeft.transform, Vector3.zero, 150f, 130
                , LayerMask.NameToLayer("TopUI"), spinLeft);
        }
        else
        {
            if (RoleModelRight != null)
            {
                RoleModelRight.Dispose();
                RoleModelRight = null;
            }
            RoleModelRight = DisplayCreater.CreatePet(rightVo);
            RoleModelRight.AddToUINode(modelContainerRight.transform, Vector3.zero, 150f, 130
                , LayerMask.NameToLayer("TopUI"), spinRight);
        }
    }

    /// <summary>
    /// A null rightVo only hides the right panel; the last right model is not disposed here.
    /// </summary>
    void UpdateRightInfo()
    {
        if (rightVo != null)
        {
            rightGo.SetActive(true);
            UpdateModel(false);
        }
        else
        {
            rightGo.SetActive(false);
        }
    }

    void UpdateItems()
    {
        List<GameObject> list = VoUtils.GetGameObjList(gri_items, itemGo, Singleton<Com.Game.Module.Pet.PetMode>.Instance.AllPets.Count);
        var datas = Singleton<Com.Game.Module.Pet.PetMode>.Instance.AllPets;
        // datas[i] is copied into a loop-local vo, so each button's handler selects its own pet
        // and not the loop's last one.
        for (int i = 0; i < list.Count; i++)
        {
            var vo = datas[i];
            list[i].FindInChild<Button>().onClick = delegate(GameObject o) { rightVo = vo; UpdateRightInfo(); };
            list[i].FindInChild<UISprite>("icon").SetItemIcon(datas[i].SysPet.head_icon);
        }
    }

    protected override void OnRegiest()
    {
        Singleton<Com.Game.Module.Pet.PetMode>.Instance.dataUpdated += UpdateHandler;
    }

    protected override void OnRemove()
    {
        Singleton<Com.Game.Module.Pet.PetMode>.Instance.dataUpdated -= UpdateHandler;
    }

    /// <summary>
    /// Only code 7 is handled; it drops the right selection, then redraws the left side and the
    /// grid from current data.
    /// </summary>
    void UpdateHandler(object sender, int code)
    {
        if (code == 7)
        {
            rightVo = null;
            UpdateRightInfo();
            UpdateLeftInfo();
            UpdateItems();
        }
    }
}
