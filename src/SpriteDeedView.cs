/*
 * Builds the deed screen once in Init and redraws its text from SpriteDeedDModel. Init looks up
 * the labels and buttons, then fills the offered card from the equipment table. Each open first
 * draws whatever the model already holds and then asks the server again. The reply reaches the
 * view through the model's dataUpdated event, which is registered only while the view is open.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;

/// <summary>
/// The sprite deed screen, opened by the main view's deed button: when the deed activity ends,
/// the growth card held and till when (or none), and the growth card on offer (the equipment of
/// type GoodsConst.EquipType.DeedSprite, worn in slot POS_DEED_SPRITE) with what it gives, and
/// its buy button (153_2). Opening asks for the deed info again (153_1).
/// </summary>
public class SpriteDeedView : BaseView<SpriteDeedView>
{
    private UILabel lab_actTime;
    private UILabel lab_card;
    private UILabel lab_name;
    private UILabel lab_desc;
    private ItemContainer item;
    private uint cardId;

    public override string url
    {
        get { return "UI/SpriteDeed/SpriteDeedView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    protected override void Init()
    {
        lab_actTime = FindInChild<UILabel>("lab_actTime");
        lab_card = FindInChild<UILabel>("lab_card");
        lab_name = FindInChild<UILabel>("card/lab_name");
        lab_desc = FindInChild<UILabel>("card/lab_desc");
        item = FindChild("card/item").AddMissingComponent<ItemContainer>().initContainer();
        // The lambda reads cardId at click time, so the buy request carries whatever id the loop
        // below assigned.
        FindInChild<Button>("btn_buy").onClick = go => Singleton<SpriteDeedControl>.Instance.Buy(cardId);
        FindInChild<Button>("btn_close").onClick = go => CloseView();
        // Only the first equipment row of the deed type, in the list's order, is shown and bought.
        // The break stops the scan there, so any later rows of that type are never offered.
        foreach (SysEquipVo vo in BaseDataMgr.instance.GetDataListByType<SysEquipVo>())
        {
            if (vo.type == (int)GoodsConst.EquipType.DeedSprite)
            {
                cardId = (uint)vo.id;
                lab_name.text = vo.name;
                lab_desc.text = vo.desc;
                item.setGoods(cardId);
                item.updateGoodsSprite();
                break;
            }
        }
    }

    protected override void HandleAfterOpenView()
    {
        // Drawing before requesting shows the last known state at once. The server reply then
        // redraws it through DataUpdated.
        ShowState();
        Singleton<SpriteDeedControl>.Instance.RequestInfo();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<SpriteDeedDModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<SpriteDeedDModel>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        // Any other update code from the model leaves the screen unchanged.
        if (code == SpriteDeedDModel.DATA_UPDATE)
        {
            ShowState();
        }
    }

    private void ShowState()
    {
        SpriteDeedDModel mode = Singleton<SpriteDeedDModel>.Instance;
        lab_actTime.text = string.Format(LanguageManager.GetWord("SpriteDeedView_100"), TimeUtil.GetTimeYyyymmdd(mode.activityEndTime));
        // A held card shows its name from GoodsConst.GetNameColor and the date it runs out.
        // Without one, a fixed text replaces both.
        if (mode.HasDeedSprite())
        {
            string name;
            UnityEngine.Color color;
            GoodsConst.GetNameColor(mode.DeedSpriteGoodsId, out name, out color);
            lab_card.text = string.Format(LanguageManager.GetWord("SpriteDeedView_200"), name, TimeUtil.GetTimeYyyymmdd(mode.GetSpriteOutTime()));
        }
        else
        {
            lab_card.text = LanguageManager.GetWord("SpriteDeedView_300");
        }
    }
}
