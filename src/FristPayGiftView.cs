/*
 * Shows the mall's first-recharge gift panel, with one page per day for three days, and handles
 * claiming each day's reward. After the view opens it sends a mall request, but the pages are
 * drawn only when MallMode raises UPDATE_INITAL_INFO. That event either closes the view once the
 * gift status is HASGET or selects the day MallMode reports as claimable. Choosing a day, by click
 * or from Show, stores curDay and rebuilds the page from that day's SysInitialCharge row: ad and
 * price textures, reward grid, preview model and get button state. The preview uses four owned
 * objects (model, effect, display, meDisplay), which are torn down before each new preview and on
 * close, while load callbacks clear the others so the latest preview wins.
 */
using System;
using Assets.Scripts.com.game.module.effect;
using UnityEngine;
using com.game.utils;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.effect;
using com.game.data;
using com.game.manager;
using com.game.vo;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.Mall;
using com.game.module.test;

/// <summary>
/// 商城首充礼包
/// </summary>
public class FristPayGiftView : BaseView<FristPayGiftView>
{
    private GameObject go_root;
    private Button btn_get;
    private Button btn_close;
    private UILabel lab_fristDayDesc;
    private UITexture tex_ad;
    private UITexture tex_gg;
    private GameObject go_price_bg;
    private UITexture tex_price;
    private SpinWithMouse spin_;

    private GameObject go_model_root;
    private UILabel lab_title;
    private UISprite sp_title;
    private UIGrid grid_item;
    private GameObject temp_item;
    private GameObject go_days;
    private Button btn_day_1;
    private Button btn_day_2;
    private Button btn_day_3;

    private GameObject go_geted;
    private UILabel lab_geted;
    private GameObject go_markRoot;
    private GameObject go_dayMark;

    /// <summary>
    /// Bobbing tween on the model root; ShowModel stills it by making from equal to, and only the
    /// weapon case restores the motion.
    /// </summary>
    private TweenPosition tw;
    /// <summary>
    /// Day whose page is shown and whose reward the get button claims; set from button names in
    /// OnDayBtnClick and reset to 1 on close.
    /// </summary>
    private byte curDay;

    /// <summary>
    /// Weapon model or title effect object parented under go_model_root; removed with
    /// DestroyImmediate.
    /// </summary>
    private GameObject model;
    /// <summary>
    /// Effect object loaded alongside a weapon in the weapon case of ShowModel.
    /// </summary>
    private GameObject effect;
    /// <summary>
    /// Display built for model types 1 to 5; released with Dispose rather than destroyed.
    /// </summary>
    private BaseDisplay display;
    /// <summary>
    /// Clone of the player's own role, shown together with a title.
    /// </summary>
    private RoleDisplay meDisplay;

    /// <summary>
    /// Day button caption format, filled with 1 to 3 in DisposeLangText.
    /// </summary>
    private string dayFromat = "第{0}天";

    #region override
    public override string url
    {
        get
        {
            return "UI/Mall/FristPayGiftView.assetbundle";
        }
    }

    public override bool IsHideMainView
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    public override bool isDestroy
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
            return 43;
        }
    }

    protected override void Init()
    {
        base.Init();
        // Every path is relative to the view root and must match its prefab hierarchy.
        go_root = FindChild("go_root");
        btn_get = FindInChild<Button>("go_root/btn_get");
        btn_close = FindInChild<Button>("go_root/btn_close");
        lab_fristDayDesc = FindInChild<UILabel>("go_root/lab_fristDayDesc");
        tex_ad = FindInChild<UITexture>("go_root/tex_ad");
        tex_gg = FindInChild<UITexture>("go_root/tex_gg");
        go_price_bg = FindChild("go_root/go_price_bg");
        tex_price = FindInChild<UITexture>("go_root/tex_price");
        spin_ = FindInChild<SpinWithMouse>("go_root/spin_");

        go_model_root = FindChild("go_root/go_model_root");
        lab_title = FindInChild<UILabel>("go_root/go_model_root/lab_title");
        sp_title = FindInChild<UISprite>("go_root/go_model_root/sp_title");
        grid_item = FindInChild<UIGrid>("go_root/grid_item");
        temp_item = FindChild("go_root/temp_item");
        go_days = FindChild("go_root/go_days");
        btn_day_1 = FindInChild<Button>("go_root/go_days/btn_day_1");
        btn_day_2 = FindInChild<Button>("go_root/go_days/btn_day_2");
        btn_day_3 = FindInChild<Button>("go_root/go_days/btn_day_3");

        go_geted = FindChild("go_root/go_geted");
        lab_geted = FindInChild<UILabel>("go_root/go_geted/lab_geted");
        go_markRoot = FindChild("go_root/go_markRoot");
        go_dayMark = FindChild("go_root/go_markRoot/go_dayMark");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        // Hides the flag child of the first day button. All three day buttons share one click
        // handler, which tells them apart by their object names.
        ExtendUtils.SetActive_EX(btn_day_1.FindChild("flag"), false);
        tw = go_model_root.AddMissingComponent<TweenPosition>();
        // The model root moves between y -135 and -140, each scaled by 1.5, i.e. from (-337.5,
        // -202.5, 0) to (-337.5, -210, 0), ping-ponging over one second.
        tw.to = new Vector3(-225, -140, 0) * (1.5f);
        tw.from = new Vector3(-225, -135, 0) * (1.5f);
        tw.duration = 1;
        tw.style = UITweener.Style.PingPong;
        this.grid_item.cellWidth = 105;
        this.btn_close.onClick = OnClickClose;
        this.btn_get.onClick = this.OnGetBtnClick;
        this.btn_day_1.onClick = btn_day_2.onClick = btn_day_3.onClick = this.OnDayBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        // Hint text, shown only on days whose config has no price icon; the day buttons read Day 1
        // to Day 3.
        lab_fristDayDesc.text = "建议30分钟内充值，获取150级前最强武器";
        btn_day_1.label.text = string.Format(dayFromat, 1);
        btn_day_2.label.text = string.Format(dayFromat, 2);
        btn_day_3.label.text = string.Format(dayFromat, 3);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Nothing is drawn here; the page is filled later from DataUpdated.
        MallControl.Instance.Send29_76();
    }

    protected override void HandleBeforeCloseView()
    {
        // Releases every preview object, goes back to day 1 and returns the day marker to its
        // holder node, so the next opening starts from a clean state.
        DestroyAll();
        curDay = 1;
        UtilsHelper.AddChild(go_markRoot.transform, go_dayMark.transform, false);
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Must stay paired with the removal in CancelUpdateHandler so a closed view stops reacting
        // to mall updates.
        MallMode.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        MallMode.Instance.dataUpdated -= DataUpdated;
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only MallMode's initial-info event matters: once the gift is fully claimed (HASGET) the
        // view closes, otherwise it jumps to the claimable day.
        if (sender == MallMode.Instance && code == MallMode.Instance.UPDATE_INITAL_INFO)
        {
            if (MallMode.Instance.firstPayStatus == MallMode.FirstPayStatus.HASGET)
            {
                CloseView();
            }
            else
            {
                Show();
            }
        }
    }
    #endregion

    #region 事件处理
    private void OnGetBtnClick(GameObject go)
    {
        // Before a first recharge, the button opens the mall shop page (4, 0) and closes this
        // view. After one, the per-day record from GetFristPayGiftKV decides: type 1 sends the
        // claim for curDay, any other type is reported as already claimed, and no record means
        // that day has not come yet.
        if (MallMode.Instance.HasFristPay())
        {
            var kv = MallMode.Instance.GetFristPayGiftKV(curDay);
            if (kv != null)
            {
                if (kv.type == 1)
                {
                    MallControl.Instance.Send29_77(1, curDay);
                }
                else
                {
                    MessageManager.Show("已经领取过，无法重复领取", MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                MessageManager.Show(string.Format("首充第{0}天才可领取", curDay), MessageManager.ShowType.NORMAL);
            }
        }
        else
        {
            //跳转
            MallShopView.Instance.InitOpenView(4, 0);
            CloseView();
        }
    }

    private void OnDayBtnClick(GameObject go)
    {
        byte day = 1;
        // The day number comes from the button name, e.g. btn_day_2 gives 2; a name that does not
        // parse is ignored and nothing changes.
        if (byte.TryParse(go.name.Replace("btn_day_", string.Empty), out day))
        {
            // Moves the shared day marker under the clicked button before the page is rebuilt.
            UtilsHelper.AddChild(go.transform, go_dayMark.transform, true);
            curDay = day;
            ShowDayInfo(day);
        }
    }
    #endregion

    private void Show()
    {
        // curDay keeps MallMode's claimable day even when no btn_day_ child matches it; in that
        // case the page is not refreshed.
        curDay = MallMode.Instance.CanGetFristPayDay();
        Transform dayButton = go_days.transform.Find("btn_day_" + curDay);
        if (dayButton != null)
        {
            OnDayBtnClick(dayButton.gameObject);
        }
    }

    /// <summary>
    /// Grid children are reused by position, and new ones are cloned from temp_item only when drops
    /// outnumber them. Each entry is read as {goods id, count}, and a count of 1 leaves the number
    /// label blank.
    /// </summary>
    private void ShowAwardItems(uint[][] drops)
    {
        int index = 0;
        if (drops != null)
        {
            for (index = 0; index < drops.Length; index++)
            {
                uint[] item = drops[index];
                Transform child_t = null;
                if (index < grid_item.transform.childCount)
                {
                    child_t = grid_item.transform.GetChild(index);
                    ExtendUtils.SetActive_EX(child_t.gameObject, true);
                }
                else
                {
                    GameObject child_go = GameObject.Instantiate(temp_item);
                    child_t = child_go.transform;
                    UtilsHelper.AddChild(grid_item.transform, child_t, true);
                }
                var itc = NGUITools.AddMissingComponent<ItemContainer>(child_t.gameObject);
                itc.initContainer();
                itc.setGoods(item[0]);
                itc.SetBind(0);
                itc.updateGoodsSprite();
                itc.setTipsActive(true);
                itc.labelNumber.text = item[1] == 1 ? string.Empty : item[1].ToString();
            }
        }
        // Hides surplus children from the end back to index. With 5 children and 3 drops, children
        // 4 and 3 are hidden; a null drops array hides all of them.
        int count = grid_item.transform.childCount;
        while (index < count)
        {
            ExtendUtils.SetActive_EX(grid_item.transform.GetChild(--count).gameObject, false);
        }
        // Lays the active cells out at the 105 cell width set in AfterInit.
        grid_item.Reposition();
    }

    private void ShowDayInfo(byte day)
    {
        // Looks up the row with id 1 for the chosen day; without one the view shows an error and
        // closes.
        var data = BaseDataMgr.instance.GetItem<SysInitialCharge>(x => x.id == 1 && x.day == day);
        if (data != null)
        {
            tex_ad.GetComponent<UITextureLoader>().Load(string.Format("UI/Mall/texture/{0}", data.show_icon[0]));
            // show_icon[0] names the ad texture and show_icon[1] the price texture. A price of "0"
            // or empty means none, and the hint label is shown instead.
            if (data.show_icon[1] == "0" || data.show_icon[1] == string.Empty)
            {
                ExtendUtils.SetActive_EX(go_price_bg, false);
                tex_price.mainTexture = null;
                ExtendUtils.SetActive_EX(lab_fristDayDesc.gameObject, true);
            }
            else
            {
                ExtendUtils.SetActive_EX(go_price_bg, true);
                tex_price.GetComponent<UITextureLoader>().Load(string.Format("UI/Mall/texture/{0}", data.show_icon[1]));
                ExtendUtils.SetActive_EX(lab_fristDayDesc.gameObject, false);
            }

            // Rewards come from the drop table of goods[0].
            uint[][] items = BaseDataMgr.instance.GetDropItems(data.goods[0]);
            ShowAwardItems(items);

            ShowModel(data);

            // Before paying, the button reads go to recharge. After paying, record type 1 shows
            // claim, type 2 hides the button and shows the claimed marker, and no record reads
            // time not reached. Any other type leaves the button as it was.
            if (MallMode.Instance.HasFristPay())
            {
                var kv = MallMode.Instance.GetFristPayGiftKV(day);
                if (kv != null)
                {
                    if (kv.type == 1)
                    {
                        ExtendUtils.SetActive_EX(btn_get.gameObject, true);
                        btn_get.label.text = "领取奖励";
                        ExtendUtils.SetActive_EX(go_geted, false);
                    }
                    else if (kv.type == 2)
                    {
                        ExtendUtils.SetActive_EX(btn_get.gameObject, false);
                        ExtendUtils.SetActive_EX(go_geted, true);
                    }
                }
                else
                {
                    ExtendUtils.SetActive_EX(go_geted, false);
                    ExtendUtils.SetActive_EX(btn_get.gameObject, true);
                    btn_get.label.text = "时间未到";
                }
            }
            else
            {
                ExtendUtils.SetActive_EX(go_geted, false);
                ExtendUtils.SetActive_EX(btn_get.gameObject, true);
                btn_get.label.text = "前往充值";
            }
        }
        else
        {
            MessageManager.ShowError("数据异常");
            CloseView();
        }

    }

    #region Model
    /// <summary>
    /// Each helper nulls its field after releasing it, so repeated calls do nothing more.
    /// </summary>
    private void DestroyAll()
    {
        DestroyModel();
        DestroyDisply();
        DestroyEffect();
        DestroyMe();
    }
    private void DestroyDisply()
    {
        if (display != null)
        {
            display.Dispose();
        }
        display = null;
    }
    private void DestroyModel()
    {
        if (model != null)
        {
            GameObject.DestroyImmediate(model);
        }
        model = null;
    }
    private void DestroyEffect()
    {
        if (effect != null)
        {
            GameObject.DestroyImmediate(effect);
        }
        effect = null;
    }
    private void DestroyMe()
    {
        if (meDisplay != null)
        {
            meDisplay.Dispose();
        }
        meDisplay = null;
    }

    /// <summary>
    /// The title's res_type picks its form: 1 puts the name in the label, 2 shows a sprite icon at
    /// offset times 1.5 (e.g. (10, 20, 0) becomes (15, 30, 0)), and 3 loads a UI effect into model.
    /// A missing title config clears the label and the sprite name.
    /// </summary>
    private void ShowTitle(int titleId, float scale, int[] offset)
    {
        var cfg = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint)titleId);
        if (cfg != null)
        {
            if (cfg.res_type == 1)
            {
                lab_title.text = cfg.name;
                ExtendUtils.SetActive_EX(sp_title.gameObject, false);
            }
            else if (cfg.res_type == 2)
            {
                lab_title.text = string.Empty;
                ExtendUtils.SetActive_EX(sp_title.gameObject, true);
                sp_title.SetTitleIcon(cfg.res_id);
                sp_title.transform.localPosition = new Vector3(offset[0], offset[1], offset[2]) * 1.5f;
            }
            else if (cfg.res_type == 3)
            {
                lab_title.text = string.Empty;
                ExtendUtils.SetActive_EX(sp_title.gameObject, false);
                // The effect loads asynchronously. The callback clears earlier displays first and
                // adds a copy of the loaded object only while the view is still open.
                AssetManager.Instance.LoadAsset<GameObject>(string.Format("Effect/UI/{0}.assetbundle", cfg.res_id), (obj) =>
                {
                    if (obj != null)
                    {
                        DestroyModel();
                        DestroyEffect();
                        DestroyDisply();
                        if (IsOpened)
                        {
                            obj.name = "effect";
                            model = NGUITools.AddChild(go_model_root.gameObject, obj);
                            model.transform.localPosition = Vector3.zero;
                            var customEffectDepth = model.AddMissingComponent<EffectDepth>();
                            customEffectDepth.AddLayer(tex_gg.GetComponent<UIWidget>(), "NGUI");
                        }
                    }
                });
            }
        }
        else
        {
            lab_title.text = string.Empty;
            sp_title.spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Model type of the page last shown; weapon load callbacks check it to drop results once the
    /// page no longer shows a weapon.
    /// </summary>
    private int curShowType;
    private void ShowModel(SysInitialCharge cfg)
    {
        // Because from equals to, the model root sits still at (-337.5, -210, 0); only the weapon
        // case restores the bob.
        tw.to = new Vector3(-225, -140, 0) * (1.5f);
        tw.from = new Vector3(-225, -140, 0) * (1.5f);
        // The previous preview is released before anything new is created.
        DestroyAll();
        curShowType = cfg.model1_type;
        if (cfg.title1 != 0)
        {
            // Per-job arrays are indexed by job - 1, e.g. job 2 reads mode_offset[1] and
            // model1_id[1]. With a title, the player's own clone is shown and the model-type
            // switch below is skipped.
            ShowTitle(cfg.title1, cfg.model1_ratio[0] / 100f, cfg.mode_offset[MeVo.instance.job - 1]);
            // When the clone finishes, any effect or display left from an earlier day is
            // cleared; the title effect held in model is kept.
            meDisplay = DisplayCreater.CloneMe(go_model_root.transform, Vector3.zero, spin_,
                150, 125, -1, 345, finish =>
                {
                    DestroyEffect();
                    DestroyDisply();
                });
            meDisplay.PlayShowAnimation();
            return;
        }
        else
        {
            lab_title.text = string.Empty;
            ExtendUtils.SetActive_EX(sp_title.gameObject, false);
        }
        // Types 1 to 4 build a display whose finish callback clears the model, effect and own
        // clone; the display is placed at the end of the method. Type 5 clones the role straight
        // into the model root and returns early. Types 6, 9 and any other value show nothing.
        switch (cfg.model1_type)
        {
            case 1: //宠物
                display = DisplayCreater.CreatePet(cfg.model1_id[MeVo.instance.job - 1][0], false, null, (finish) =>
                {
                    DestroyModel();
                    DestroyEffect();
                    DestroyMe();
                });
                break;
            case 2: //骑乘
                display = DisplayCreater.CreatMountByModelId(cfg.model1_id[MeVo.instance.job - 1][0], finish =>
                {
                    DestroyModel();
                    DestroyEffect();
                    DestroyMe();
                });
                break;
            case 3: //翅膀
                display = DisplayCreater.CreatWing(cfg.model1_id[MeVo.instance.job - 1][0], finish =>
                {
                    DestroyModel();
                    DestroyEffect();
                    DestroyMe();
                });
                break;
            case 4: //法印
                display = DisplayCreater.CreatDeedSprite(cfg.model1_id[MeVo.instance.job - 1][0], finish =>
                {
                    DestroyModel();
                    DestroyEffect();
                    DestroyMe();
                });
                break;
            case 5: //角色
                display = DisplayCreater.CloneMe(cfg.model1_id[MeVo.instance.job - 1][0], go_model_root.transform, Vector3.zero, true, spin_,
                                    (int)cfg.model1_ratio[0], (int)cfg.show_angle1[1], -1, (int)cfg.show_angle1[0], (int)cfg.show_angle1[2]);
                return;
            case 6:
                break;
            case 8: //武器
                // Weapons restore the bob. The model and effect load separately: each callback
                // first removes its own previous object, discards the result if the page has since
                // switched to a non-weapon type, and keeps it only while the view is open.
                tw.to = new Vector3(-225, -140, 0) * (1.5f);
                tw.from = new Vector3(-225, -135, 0) * (1.5f);
                BatchLoader.LoadUnit(string.Format("Model/Weapon/{0}.assetbundle", cfg.model1_id[MeVo.instance.job - 1][0]), null, (obj, texture, repTexture) =>
                {
                    DestroyModel();
                    if (curShowType == 8)
                    {
                        DestroyDisply();
                        DestroyMe();
                    }
                    else if (obj != null)
                    {
                        UnityEngine.Object.Destroy(obj);
                        return;
                    }
                    if (obj != null)
                    {
                        if (!IsOpened || model != null)
                        {
                            UnityEngine.Object.Destroy(obj);
                            return;
                        }
                        go_model_root.transform.localEulerAngles = Vector3.zero;
                        obj.name = "model";
                        model = obj;
                        SetMode(obj, cfg.show_angle1, cfg.mode_offset[MeVo.instance.job - 1]);
                        // Scale is model1_ratio[0] times 1.5, e.g. a ratio of 2 gives (3, 3, 3).
                        obj.transform.localScale = Vector3.one * cfg.model1_ratio[0] * 1.5f;
                    }
                }, Priority.UIObj);
                if (effect == null)
                {
                    BatchLoader.LoadUnit(string.Format("Effect/UI/{0}.assetbundle", cfg.model1_id[MeVo.instance.job - 1][1]), null, (obj, texture, repTexture) =>
                    {
                        DestroyEffect();
                        if (curShowType == 8)
                        {
                            DestroyDisply();
                            DestroyMe();
                        }
                        else if (obj != null)
                        {
                            UnityEngine.Object.Destroy(obj);
                            return;
                        }
                        if (obj != null)
                        {
                            if (!IsOpened || effect != null)
                            {
                                UnityEngine.Object.Destroy(obj);
                                return;
                            }
                            go_model_root.transform.localEulerAngles = Vector3.zero;
                            obj.name = "effect";
                            effect = obj;
                            SetMode(obj, cfg.show_angle1, cfg.mode_offset[MeVo.instance.job - 1]);
                            // The weapon effect keeps a fixed scale of 1.5, whatever the model
                            // ratio.
                            obj.transform.localScale = Vector3.one * 1.5f;
                        }
                    }, Priority.UIObj);
                }
                break;
            case 9:
                break;
            default:
                break;
        }

        if (display != null)
        {
            // Types 1 to 4 end here: the display is attached at the per-job offset with the
            // config's ratio and show angles.
            display.AddToUINode(go_model_root.transform, new Vector3(cfg.mode_offset[MeVo.instance.job - 1][0],
                cfg.mode_offset[MeVo.instance.job - 1][1], cfg.mode_offset[MeVo.instance.job - 1][2]), (int)cfg.model1_ratio[0],
                (int)cfg.show_angle1[1], -1, spin_,
                (int)cfg.show_angle1[0], (int)cfg.show_angle1[2]);
        }
    }
    /// <summary>
    /// Moves obj to the Mode layer under go_model_root, rotates it by the three config angles in
    /// degrees, and places it at the offset times 1.5, e.g. (0, -20, 0) becomes (0, -30, 0).
    /// </summary>
    private void SetMode(GameObject obj, uint[] angle, int[] posOffset = null)
    {
        NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
        obj.transform.parent = go_model_root.transform;
        obj.transform.localRotation = Quaternion.Euler(new Vector3(angle[0], angle[1], angle[2]));
        obj.transform.localPosition = new Vector3(posOffset[0], posOffset[1], posOffset[2]) * 1.5f;
    }
    #endregion
}
