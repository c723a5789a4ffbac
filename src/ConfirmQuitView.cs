/*
 * A quit confirmation popup, loaded from an asset bundle onto the top UI layer. OpenView(desc,
 * callback) stores its arguments, Init wires the buttons, and HandleAfterOpenView fills the labels
 * each time the view opens. Confirming first uses goods 100242 useItem times when useItem is not
 * 0, then runs the callback. Close and cancel only close the view.
 */
using com.game.module.chat;
using com.game.module.test;
using Com.Game.Module.Role;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ConfirmQuitView : BaseView<ConfirmQuitView>
{
    private UILabel lab_desc;


    private UILabel lab_live;
    private UILabel lab_onHook;
    private string desc;

    private int maxUse = 0;

    private int useItem = 0;
    private Button btn_quit;
    private Button btn_cancel;
    private Button btn_close;

    public override string url
    {
        get
        {
            return "UI/Confirm/ConfirmQuitView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    protected override void Init()
    {



        lab_desc = FindInChild<UILabel>("tanchuang1/tip");
        lab_live = FindInChild<UILabel>("tanchuang1/tip1");
        lab_onHook = FindInChild<UILabel>("tanchuang1/tip2");

        btn_quit = FindInChild<Button>("tanchuang1/btn_queding");
        // The callback runs whether or not goods are used, and this handler does not close the
        // view itself.
        btn_quit.onClick = (o) =>
        {
            if (useItem != 0)
            {
                PCustomDataType.PGoods goodItemInBag = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(100242);
                Singleton<GoodsControl>.Instance.UseGoodsMany(goodItemInBag.id, (ushort)useItem);

            }
            callback();

        };

        // A chained assignment gives both buttons one lambda, which closes the view without
        // calling the callback.
        FindInChild<Button>("tanchuang1/btn_close").onClick = FindInChild<Button>("tanchuang1/btn_quxiao").onClick = (o) =>
        {
            CloseView();
        };
    }

    private Callback callback;

    protected override void HandleAfterOpenView()
    {
        uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100242);

        maxUse = (int)Singleton<Com.Game.Module.OffHook.OffHookMode>.Instance.GetMaxUseCount();
        // useItem is set equal to maxUse here, so with a max count of 3 the label ends in 3/3.
        useItem = maxUse;
        lab_desc.text = desc;
        lab_live.text = LanguageManager.GetWord("ConfirmQuit_100") + Singleton<com.game.module.Experience.ExperienceMode>.Instance.CurLivenessValue;
        lab_onHook.text= LanguageManager.GetWord("ConfirmQuit_200")+ maxUse+"/"+ useItem;
    }

    public void OpenView(string desc, Callback callback)
    {
        // Both arguments are stored first, because HandleAfterOpenView reads desc and the quit
        // button reads callback.
        this.callback = callback;

        this.desc = desc;
        OpenView();
    }



}
