/*
 * Drives a lucky-wheel purchase panel: it shows the activity countdown, a luck bar with its value,
 * and the award items read from NewServerActivityMode, and sends one-draw or ten-draw purchase
 * requests through NewServerActivityControl. On open it draws from the data already held by the
 * mode and then calls Request_29_137. Replies come back through the dataUpdated event: code 20
 * redraws the awards and the luck, and code 321 redraws the luck only. The handler is attached in
 * RegisterUpdateHandler and detached in CancelUpdateHandler, and Update rewrites the countdown
 * about once a second.
 */
using com.game.consts;
using com.game.Public.Confirm;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.utils;
using com.game.vo;
using com.game.Public.Rules;
using com.game.module.effect;
using Assets.Scripts.com.game.module.effect;

public class NewServerCelebration_TurntableView : BaseView<NewServerCelebration_TurntableView>
{
    private UILabel lab_endTime;
    private GameObject go_markRoot;
    private GameObject go_itemMark;

    private GameObject go_bg;

    private GameObject go_info;
    private UILabel lab_value;
    private UILabel lab_key;
    private UILabel lab_desc;

    private Button btn_buyOne;
    private UILabel lab_price_one;
    private Button btn_buyMore;
    private UILabel lab_price_more;
    private Button btn_help;

    private GameObject temp_list;

    private UISprite sp_slider;

    public override int panelID{get { return (int)ViewName.TurntableViewEnum; }}

    protected override void Init()
    {
        base.Init();
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");
        go_markRoot = FindChild("go_markRoot");
        go_itemMark = FindChild("go_markRoot/go_itemMark");

        go_bg          = FindChild("go_bg");

        go_info        = FindChild("go_info");
        lab_value      = FindInChild<UILabel>("go_info/lab_value");
        lab_key        = FindInChild<UILabel>("go_info/lab_key");
        lab_desc       = FindInChild<UILabel>("go_info/lab_desc");
        btn_buyOne     = FindInChild<Button>("go_info/btn_buyOne");
        btn_buyOne.onClick = OnBuyOnceBtnClick;
        lab_price_one  = FindInChild<UILabel>("go_info/btn_buyOne/lab_price_one");
        btn_buyMore    = FindInChild<Button>("go_info/btn_buyMore");
        btn_buyMore.onClick = OnBuyMorceBtnClick;
        lab_price_more = FindInChild<UILabel>("go_info/btn_buyMore/lab_price_more");
        btn_help       = FindInChild<Button>("go_info/btn_help");
        btn_help.onClick = OnHelpBtnClick;

        temp_list      = FindChild("temp_list");

        sp_slider = FindInChild<UISprite>("go_info/sp_slider");
    }


    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_key.text = LanguageManager.GetWord("NewServerCelebrationTurnableView_key");
        lab_desc.text = LanguageManager.GetWord("NewServerCelebrationTurnableView_value");
        // Both buy buttons share one format string. The draw count from the mode fills its
        // placeholder, and each price comes from its own getter.
        btn_buyOne.label.text = string.Format(LanguageManager.GetWord("NewServerCelebrationTurnableView_buyDesc"), Singleton<NewServerActivityMode>.Instance.GetTurntableOnceNum());
        lab_price_one.text = Singleton<NewServerActivityMode>.Instance.GetTurntableOncePrice()+"";
        btn_buyOne.FindInChild<UISprite>("Sprite").SetPrice(1);
        btn_buyMore.label.text = string.Format(LanguageManager.GetWord("NewServerCelebrationTurnableView_buyDesc"), Singleton<NewServerActivityMode>.Instance.GetTurntableMoreNum());
        lab_price_more.text = Singleton<NewServerActivityMode>.Instance.GetTurntableMorcePrice() + "";
        btn_buyMore.FindInChild<UISprite>("Sprite").SetPrice(1);
    }

    /// <summary>
    /// Real-time stamp of the last countdown refresh. Update compares against it, so the label is
    /// rewritten about once a second, unaffected by Time.timeScale.
    /// </summary>
    private float timer = 0;

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Stamping the time here keeps the first Update ticks from redrawing the countdown that
        // ShowCD writes next.
        timer = Time.realtimeSinceStartup;
        ShowCD();
        ShowInfo(true);
        // ShowInfo has just set the bar through ShowLucky. This empties it again, so it stays
        // empty until a code 20 or 321 update redraws it.
        sp_slider.fillAmount = 0;
        // Asks the server for fresh wheel data. The results are drawn when DataUpdated receives
        // codes 20 and 321.
        Singleton<NewServerActivityControl>.Instance.Request_29_137();
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewServerActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Other codes reach only the base handler.
        if (code == 20)
            ShowInfo(false);
        else if (code == 321)
            ShowLucky();
    }


    void ShowCD()
    {
        // The remaining time is looked up by this panel's ID.
        int cd = Singleton<NewServerActivityMode>.Instance.CD((uint)panelID);
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd);
    }

    public override void Update()
    {
        base.Update();
        // Subtracting 1 from now means the branch runs only once more than a second has passed
        // since the last refresh.
        if (Time.realtimeSinceStartup - 1 > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowCD();
        }
    }

    void OnHelpBtnClick(GameObject go)
    {
        RulesView.instance.ShowWindow(panelID, null);
    }

    void OnBuyOnceBtnClick(GameObject go)
    {
        // The argument is the number of draws, and the other button passes 10.
        Singleton<NewServerActivityControl>.Instance.Request_29_138(1);
    }
    void OnBuyMorceBtnClick(GameObject go)
    {
        Singleton<NewServerActivityControl>.Instance.Request_29_138(10);
    }

    void ShowLucky()
    {
        int num = Singleton<NewServerActivityMode>.Instance.GetTurntableLucky();
        string txt = num.ToString();
        int max_lucky = Singleton<NewServerActivityMode>.Instance.GetTurnableMaxLucky();
        // A non-positive maximum would divide by zero, so the bar is emptied instead. For example,
        // 30 luck of a 120 maximum gives a fill of 0.25.
        if (max_lucky > 0)
            sp_slider.fillAmount = 1.0f * num / max_lucky;
        else
            sp_slider.fillAmount = 0;
        string str = string.Empty;
        // Each decimal digit gets a "zl_" prefix, so a luck of 305 becomes "zl_3zl_0zl_5".
        foreach (char item in txt)
        {
            str += "zl_"+item;
        }
        lab_value.text = str;
    }

    /// <summary>
    /// Only children already under temp_list serve as award slots and none are created. Awards
    /// beyond the child count are skipped, but index still counts them.
    /// </summary>
    void ShowInfo(bool isNull)
    {
        ExtendUtils.SetActive_EX(temp_list, true);
        ShowLucky();
        var list = Singleton<NewServerActivityMode>.Instance.GetTurntableAwardList();
        int index = 0;
        if (list != null)
        {
            foreach (var goods in list)
            {
                Transform temp = null;
                if (index < temp_list.transform.childCount)
                {
                    temp = temp_list.transform.GetChild(index);
                    ExtendUtils.SetActive_EX(temp.gameObject, true);
                }
                index++;
                if (temp != null)
                {
                    var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(temp.Find("temp_goodsItem").gameObject);
                    itemContainer.initContainer();
                    itemContainer.setGoods(goods.id, 0, true);
                    // A count of one shows no number on the icon.
                    itemContainer.labelNumber.text = goods.count == 1 ? string.Empty : goods.count.ToString();
                    itemContainer.updateGoodsSprite();
                    itemContainer.setTipsActive(true);
                    itemContainer.SetActive(true);
                    string name = string.Empty;
                    Color color = new Color();
                    GoodsConst.GetNameColor(goods.id, out name, out color);
                    UILabel lab_name = NGUITools.FindInChild<UILabel>(temp.gameObject, "lab_name");
                    // ResizeFreely lets the label widen to fit the whole item name.
                    lab_name.overflowMethod = UILabel.Overflow.ResizeFreely;
                    lab_name.text = name;
                    lab_name.color = color;
                }

            }
        }
        // Unused slots are hidden from the last child back down to index. When there were more
        // awards than slots, index already exceeds end and nothing is hidden.
        int end = temp_list.transform.childCount;
        while (index < end)
        {
            ExtendUtils.SetActive_EX(temp_list.transform.GetChild(--end).gameObject, false);
        }
    }
}
