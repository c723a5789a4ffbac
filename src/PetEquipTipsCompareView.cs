/*
 * Declares a pet equipment compare view on the top UI layer, loaded from its own asset bundle.
 * Init pairs two PetEquipTipsView objects: the shared singleton instance goes in bagEquipTips, and
 * a newly constructed one goes in petEquipTips. The fields hold the bag item's data, an item ID, a
 * pet goods ID and trumpId.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using System.Runtime.CompilerServices;
using UnityEngine;

internal class PetEquipTipsCompareView : BaseView<PetEquipTipsCompareView>
{
    private PetEquipTipsView bagEquipTips;
    private PetEquipTipsView petEquipTips;
    private SysItemVo bagGood;
    private uint itemId;
    private uint petGoodsId;
    private uint trumpId;

    private void ClearAll()
    {
    }

    public void OpenView(SysItemVo _bagGood, uint itemId, PCustomDataType.PPet _curTrump)
    {
    }

    public override void Clear()
    {
    }

    protected override void HandleAfterOpenView()
    {
    }

    protected override void HandleBeforeCloseView()
    {
    }

    protected override void Init()
    {
        this.bagEquipTips = Singleton<PetEquipTipsView>.Instance;
        // Built with new instead of taken from Singleton, so petEquipTips is a separate object
        // from bagEquipTips.
        this.petEquipTips = new PetEquipTipsView();
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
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
            return "UI/Tips/PetEquipTips/PetEquipTipsCompareView.assetbundle";
        }
    }
}
