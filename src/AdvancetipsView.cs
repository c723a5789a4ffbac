/*
 * Shows an advancement result popup with the advanced thing's name, its fight value, up to two
 * reward slots and a spinning 3D model. OpenView(mode) stores the mode and creates a fresh slot
 * list before the base open, because Init adds the two reward objects to that list and
 * HandleAfterOpenView indexes it. The model loads asynchronously through the mode. It is disposed
 * on arrival if the view has already closed, and otherwise in HandleBeforeCloseView. The mask, the
 * use button or a 15-second timer claim the reward through the mode and close the view.
 */
using com.game.cmd;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display;
using System.Collections.Generic;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class AdvancetipsView : BaseView<AdvancetipsView>
{
    Button btn_use;

    UILabel zhanlizhi;
    UILabel name;
    GameObject jl1;
    GameObject jl2;
    SpinWithMouse modelSpin;
    GameObject modelContainer;
    uint m_DataId;
    List<GameObject> adjianglis;
    int nowwingid;
    AdvancetipsMode advancetipsMode;
    BaseDisplay display;
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Tells a tip which module it belongs to; the other tip views switch on it to pick the wing,
    /// mount or pet screen and request.
    /// </summary>
    public enum Tipstype
    {
        Wing,
        Mount,
        Trump
    }
    public override string url
    {
        get
        {
            return "UI/Tips/WingTips/AdvancetipsView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopLayer;
        }
    }
    GameObject objJiangli;
    public void OpenView(AdvancetipsMode advancetipsMode)
    {
        this.advancetipsMode = advancetipsMode;
        adjianglis = new List<GameObject>();
        OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = OnUseClick;
        btn_use = FindInChild<Button>("use");
        btn_use.onClick = OnUseClick;
        zhanlizhi = FindInChild<UILabel>("fightvalue");
        objJiangli = FindChild("jiangli");
        jl1 = FindChild("jiangli/1");
        jl2 = FindChild("jiangli/2");
        adjianglis.Add(jl1);
        adjianglis.Add(jl2);
        name = FindInChild<UILabel>("touxiang/name");
        modelSpin = FindInChild<SpinWithMouse>("touxiang");
        modelContainer = FindChild("modelContainer");
    }

    protected override void HandleAfterOpenView()
    {
        name.text = advancetipsMode.AdvanceName();
        zhanlizhi.text = advancetipsMode.GetZhanli().ToString();
        int[][] rewards = advancetipsMode.Rewards();
        objJiangli.SetActive(rewards.Length>0);
        // Each reward row is [item id, count], and rows map by index onto the two slots, so more
        // than two rewards would run past adjianglis.
        for (int i = 0; i < rewards.Length; i++)
        {
            int[] nums = rewards[i];
            ItemContainer ic = adjianglis[i].AddMissingComponent<ItemContainer>();
            ic.initContainer();
            ic.setGoods((uint)nums[0], 0);
            ic.labelNumber.text = nums[1].ToString();
            ic.SetBind(0);
            ic.updateGoodsSprite();
        }
        // Drops any model left from an earlier open before loading a new one, so two models never
        // share the container.
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
        advancetipsMode.LoadMode(LoadModelComplete);
        // After 15 seconds the reward is claimed and the view closed automatically, unless the
        // player already did it, so the reward is not requested twice.
        vp_Timer.In(15, delegate
        {
            if (!IsOK)
            {
                OnUseClick(null);
            }
        });
    }

    /// <summary>
    /// 加载模型完成
    /// </summary>
    /// <param name="go"></param>
    private void LoadModelComplete(BaseDisplay go)
    {
        // The load can finish after the view closed, so the model is disposed here because
        // HandleBeforeCloseView has already run.
        if (!IsOpened)
        {
            go.Dispose();
            return;
        }
        display = go;
        modelSpin.target = display.gameObject.transform;
        modelSpin.speed = 3f;
        // This second assignment replaces the first, so the spin acts on the model's first child.
        modelSpin.target = display.gameObject.transform.GetChild(0);
        modelSpin.speed = 3f;
        display.gameObject.transform.parent = modelContainer.transform;
        NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("TopUI"));
        Animation a = display.gameObject.GetComponentInChildren<Animation>();
        modelContainer.transform.localPosition = new Vector3(-113, -120, 0);
    }

    bool IsOK;
    void OnUseClick(GameObject obj)
    {
        advancetipsMode.GetReward();
        IsOK = true;
        CloseView();
    }

    protected override void HandleBeforeCloseView()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }
}
