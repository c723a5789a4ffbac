/*
 * Shows two pet models for the player to choose between. When one is picked, that model flies
 * toward the pet node of MainTopLeftView and the choice is sent through PetControl. A UI effect
 * then plays on the model, and the model is destroyed. Init builds both models and wires the
 * buttons, and ShowEffect runs the timed sequence after the view hides itself.
 */
using Com.Game.Module.Pet;
using Assets.Scripts.com.game.module.effect;
using com.game.Public.Message;
using com.game.module.main;
using com.game.module.test;
using com.game.module.effect;
using com.game.manager;
using com.u3d.bases.display.character;
using com.game.vo;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class PetGetView : BaseView<PetGetView>
{
    /// <summary>
    /// Destination for the chosen model, taken from MainTopLeftView, so the model ends up outside
    /// this view's hierarchy.
    /// </summary>
    private GameObject target;
    private GameObject right;
    private GameObject left;
    public override string url
    {
        get
        {
            return "UI/Pet/PetGetView.assetbundle";
        }
    }

    public override int panelID
    {
        get
        {
            return 440;
        }
    }

    public override bool IsShowMoney
    {
        get
        {
            return false;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        right = FindChild("bg/dan1");
        left = FindChild("bg/dan2");
        target = MainTopLeftView.Instance.go_pet;
        // Each model gets the SpinWithMouse found under its own node, so dragging rotates that
        // model; the right model sits 56 units lower than the left.
        SpinWithMouse spin = NGUITools.FindInChild<SpinWithMouse>(left);
        PetDisplay RoleModel = DisplayCreater.CreatePet(1000010);
        RoleModel.AddToUINode(left.transform, Vector3.zero, 100, 125, -1, spin,345);
        spin = NGUITools.FindInChild<SpinWithMouse>(right);
        RoleModel = DisplayCreater.CreatePet(1000026);
        RoleModel.AddToUINode(right.transform, Vector3.down * 56, 100, 125, -1, spin,345);
        FindInChild<Button>("btn_left").onClick = (go) =>
          {
              ShowEffect(left, 1);
          };
        FindInChild<Button>("btn_right").onClick = (go) =>
        {
            ShowEffect(right, 2);
        };
    }

    private void ShowEffect(GameObject go,byte id)
    {
        // Reparenting comes first so that hiding and closing this view below do not take the model
        // with them; the off/on toggle makes components that react to being enabled run again.
        go.transform.SetParent(target.transform);
        go.SetActive(false);
        go.SetActive(true);
        vp_Timer.In(0, () =>
        {
            gameObject.SetActive(false);
        });
        TweenPosition.Begin(go, 0.8f, new Vector3(-84, -15, 0));
        TweenScale.Begin(go, 0.8f, Vector3.one * 0.3f);
        // The 0.9 s delay lets the 0.8 s tweens finish before the request is sent and the view is
        // closed. The destroy is scheduled one second after the load callback, whether or not the
        // effect loaded.
        vp_Timer.In(0.9f, () =>
        {
            PetControl.Instance.requset17(id);
            CloseView();
            BatchLoader.LoadUnit("Effect/UI/" + 10032 + ".assetbundle", null, (obj, texture, repTexture) =>
            {
                if (obj)
                {
                    EffectMgr.Instance.SetRenderQ(obj, 5000);
                    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
                    obj.transform.parent = go.transform;
                    obj.transform.localPosition = Vector3.up * 45;
                    obj.transform.localScale = Vector3.one;
                }
                vp_Timer.In(1, () =>
                {
                    GameObject.Destroy(go);
                });
            }, Priority.UIObj);
        });
    }
}
