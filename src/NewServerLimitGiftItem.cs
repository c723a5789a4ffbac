/*
 * Fills one gift panel of a new-server limited-gift screen from a SysGiftVo config row and keeps
 * its countdown label ticking. Awake caches child widgets by path and wires the buy button.
 * SetData must then be called: it picks one of three layouts from show_icon[0], loads textures,
 * fills a goods list through ShowItemList or ShowEquipList, and can show a model or UI effect
 * through ShowModel. Update refreshes the countdown about once a second. The config stored by
 * SetData is what the buy button sends, and display and effect hold the shown model until
 * destroyModel releases them, either in the next ShowModel call or through Destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using XLua;
using com.game.manager;
using com.game.data;
using Assets.Scripts.com.game.consts;
using Com.Game;
using com.game.vo;
using Proto;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.consts;
using Assets.Scripts.com.game.module.effect;

[Hotfix(HotfixFlag.Stateless)]
class NewServerLimitGiftItem : MonoBehaviour
{
    private UITextureLoader tex_bg_loader;
    private UITextureLoader tex_title_loader;
    private UITextureLoader tex_ad_1_loader;
    private UITextureLoader tex_ad_2_loader;
    private UITextureLoader tex_item_loader;
    private Button btn_get;
    private UILabel lab_time;

    private GameObject go_taizi;
    private GameObject go_modelPos;

    private GameObject go_list_1;
    private UIScrollView sv_1;
    private UIGrid grid_1;
    private UISprite sp_bg_1;

    private GameObject go_list_2;
    private UIScrollView sv_2;
    private UIGrid grid_2;
    private UISprite sp_bg_2;

    /// <summary>
    /// Template row that ShowEquipList clones; in layout "1" its UISprite is also restyled from
    /// show_icon[6].
    /// </summary>
    private GameObject temp_;
    /// <summary>
    /// Rotation handle handed to the model code in ShowModel; Awake hides its object at start.
    /// </summary>
    private SpinWithMouse spin_;

    /// <summary>
    /// Config from the last SetData call; while it is null the buy button does nothing.
    /// </summary>
    private SysGiftVo cfg;

    /// <summary>
    /// realtimeSinceStartup of the last countdown refresh, compared against in Update.
    /// </summary>
    private float timer = 0f;

    /// <summary>
    /// Model created by ShowModel for types 1, 2 and 3 and released by destroyModel.
    /// </summary>
    BaseDisplay display;
    /// <summary>
    /// UI effect object from ShowModel type 9; it is set only once the asynchronous load has
    /// finished.
    /// </summary>
    GameObject effect;

    /// <summary>
    /// Lookups go by fixed child paths, so renaming a node in the prefab leaves the matching field
    /// null and later calls on it throw. The two lists share the inner names sv_, grid_ and sp_bg
    /// and are told apart only by searching under go_list_1 or go_list_2.
    /// </summary>
    void Awake()
    {
        temp_ = NGUITools.FindChild(this.gameObject, "temp_");
        tex_bg_loader = NGUITools.FindInChild<UITextureLoader>(this.gameObject, "tex_bg");
        tex_title_loader = NGUITools.FindInChild<UITextureLoader>(this.gameObject, "tex_title");
        tex_ad_1_loader = NGUITools.FindInChild<UITextureLoader>(this.gameObject, "tex_ad_1");
        tex_ad_2_loader = NGUITools.FindInChild<UITextureLoader>(this.gameObject, "tex_ad_2");
        tex_item_loader = NGUITools.FindInChild<UITextureLoader>(this.gameObject, "tex_item");
        btn_get = NGUITools.FindInChild<Button>(this.gameObject, "btn_get");
        btn_get.onClick = OnGetBtnClick;
        lab_time = NGUITools.FindInChild <UILabel>(this.gameObject, "go_time/lab_time");

        go_taizi = NGUITools.FindChild(this.gameObject, "go_taizi");
        go_modelPos = NGUITools.FindChild(go_taizi, "go_modelPos");

        go_list_1 = NGUITools.FindChild(this.gameObject, "go_list_1");
        sv_1 = NGUITools.FindInChild<UIScrollView>(go_list_1, "sv_");
        grid_1 = NGUITools.FindInChild<UIGrid>(sv_1.gameObject, "grid_");
        sp_bg_1 = NGUITools.FindInChild<UISprite>(go_list_1, "sp_bg");

        go_list_2 = NGUITools.FindChild(this.gameObject, "go_list_2");
        sv_2 = NGUITools.FindInChild<UIScrollView>(go_list_2, "sv_");
        grid_2 = NGUITools.FindInChild<UIGrid>(sv_2.gameObject, "grid_");
        sp_bg_2 = NGUITools.FindInChild<UISprite>(go_list_2, "sp_bg");

        spin_ = NGUITools.FindInChild<SpinWithMouse>(this.gameObject, "go_taizi/spin_");
        spin_.gameObject.SetActive_EX(false);
    }

    void Update()
    {
        // Refreshes once more than one second has passed since the last refresh: with timer 10.0,
        // at 11.2 the test is 10.2 > 10.0 and the label updates, at 10.9 it does not. Real time is
        // used, so the game's time scale has no effect.
        if (Time.realtimeSinceStartup - 1f > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowCD();
        }
    }

    private void ShowCD()
    {
        // Seconds left come from the activity model for the fixed id 501 and are formatted by
        // GetTimeDdHhmmss.
        int cd = Singleton<NewServerActivityMode>.Instance.CD(501);
        lab_time.text = com.game.utils.TimeUtil.GetTimeDdHhmmss(cd);
    }

    private void OnGetBtnClick(GameObject go)
    {
        // Without a config from SetData the click is ignored; otherwise the gift type, narrowed to
        // a byte, is sent as the purchase request, and the result is handled by the control and
        // model code.
        if (cfg != null)
        {
            Singleton<NewServerActivityControl>.Instance.Request_29_140((byte)cfg.type);
        }
    }

    /// <summary>
    /// Public teardown for the owner to call; it releases only the model and effect, the widgets
    /// stay.
    /// </summary>
    public void Destroy()
    {
        destroyModel();
    }

    /// <summary>
    /// restSV resets the scroll view before refilling, and goodsItem is the template cloned for
    /// layouts "2" and "3". Resetting timer and calling ShowCD first shows the countdown at once
    /// and delays the next Update refresh by a full second.
    /// </summary>
    public void SetData(SysGiftVo cfg, GameObject goodsItem, bool restSV)
    {
        timer = Time.realtimeSinceStartup;
        ShowCD();

        this.cfg = cfg;

        // cfg.price points to a price row; when that row is missing, the price text and icon are
        // blanked rather than left from a previous gift. Only diam[0] is shown.
        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(cfg.price);
        if (priceVo != null)
        {
            btn_get.FindInChild<UILabel>("lab_price").text = priceVo.diam[0].ToString();
            btn_get.FindInChild<UISprite>("sp_").SetItemIcon(VoUtils.GetMoneyIcon((uint)priceVo.money));
        }
        else
        {
            btn_get.FindInChild<UILabel>("lab_price").text = string.Empty;
            btn_get.FindInChild<UISprite>("sp_").spriteName = string.Empty;
        }

        // The button is disabled once the activity model reports this gift type as bought, and its
        // final text comes from the language table key for that state.
        bool isBuyed = Singleton<NewServerActivityMode>.Instance.IsBuyedWithGiftType((byte)cfg.type);
        btn_get.isEnabled = !isBuyed;
        btn_get.label.text = isBuyed ? "已购买" : "立即购买";
        btn_get.label.text = LanguageManager.GetWord(isBuyed ? "NewServerLimitGiftView_GetBtnKey_state0" : "NewServerLimitGiftView_GetBtnKey_state1");

        // show_icon layout: [0] picks the layout, [1] background, [2] title, [3] first ad texture,
        // and from [4] on the meaning depends on the layout. Each index is read only if the array
        // is long enough, and an empty array skips everything including the list, so the panel
        // keeps what it showed before.
        string url = "UI/Activity/texture/{0}";
        if (cfg.show_icon.Length > 0)
        {
            if (cfg.show_icon.Length > 1)
            {
                tex_bg_loader.Load(string.Format(url, cfg.show_icon[1]));
            }

            if (cfg.show_icon.Length > 2)
            {
                tex_title_loader.Load(string.Format(url, cfg.show_icon[2]));
            }
            if (cfg.show_icon.Length > 3)
            {
                tex_ad_1_loader.Load(string.Format(url, cfg.show_icon[3]));
            }

            // Each case sets the visibility and position of the blocks it uses, so the same item
            // can switch layouts on a later call; a value other than "1", "2" or "3" changes no
            // layout and fills no list. Offsets are multiplied by 1.5.
            switch (cfg.show_icon[0])
            {
                // Layout "1": one large item texture from [4], list 2 with per-entry descriptions
                // from cfg.words, list background [5] and template sprite [6]; the model stand is
                // hidden.
                case "1":
                    tex_item_loader.gameObject.SetActive_EX(true);
                    tex_ad_1_loader.transform.localPosition = new Vector3(-40, 168) * 1.5f;
                    tex_ad_2_loader.gameObject.SetActive_EX(false);
                    go_list_1.SetActive_EX(false);
                    go_list_2.SetActive_EX(true);
                    go_taizi.SetActive_EX(false);

                    if (cfg.show_icon.Length > 4)
                    {
                        tex_item_loader.Load(string.Format(url, cfg.show_icon[4]));
                    }
                    if (cfg.show_icon.Length > 5)
                    {
                        sp_bg_2.spriteName = cfg.show_icon[5];
                    }
                    if (cfg.show_icon.Length > 6)
                    {
                        temp_.GetComponent<UISprite>().spriteName = cfg.show_icon[6];
                    }
                    ShowEquipList(sv_2, restSV, grid_2, cfg.goods, cfg.words);

                    break;
                // Layout "2": model stand with list 1 below it and a second ad texture from [4].
                case "2":
                    tex_item_loader.gameObject.SetActive_EX(false);
                    tex_ad_1_loader.transform.localPosition = Vector3.up * 168f * 1.5f;
                    tex_ad_2_loader.gameObject.SetActive_EX(true);
                    go_list_1.SetActive_EX(true);
                    go_list_1.transform.localPosition = new Vector3(0, -60) * 1.5f;
                    go_taizi.transform.localPosition = Vector3.up * 4f * 1.5f;
                    go_list_2.SetActive_EX(false);
                    go_taizi.SetActive_EX(true);

                    if (cfg.show_icon.Length > 4)
                    {
                        tex_ad_2_loader.Load(string.Format(url, cfg.show_icon[4]));
                    }

                    sp_bg_1.spriteName = "";

                    // List 1 is filled by cloning the goodsItem template passed into SetData.
                    ShowItemList(sv_1, restSV, grid_1, cfg.goods, goodsItem, cfg.type == 3);
                    // The model is only rebuilt when model ids are configured, because
                    // destroyModel runs inside ShowModel; with no ids, an earlier model is left as
                    // it was.
                    if (cfg.model != null && cfg.model.Length > 0)
                    {
                        ShowModel(cfg.mode_type, cfg.model, cfg.model_ratio, cfg.show_angle, cfg.model_hight);
                    }
                    break;
                // Layout "3": like layout "2" but without the second ad, and with the list and
                // stand placed lower.
                case "3":
                    tex_item_loader.gameObject.SetActive_EX(false);
                    tex_ad_1_loader.transform.localPosition = Vector3.up * 168f * 1.5f;
                    tex_ad_2_loader.gameObject.SetActive_EX(false);
                    go_list_1.SetActive_EX(true);
                    go_taizi.SetActive_EX(true);
                    go_list_1.transform.localPosition = new Vector3(0, -105) * 1.5f;
                    go_taizi.transform.localPosition = Vector3.up * -30f * 1.5f;
                    go_list_2.SetActive_EX(false);
                    ShowItemList(sv_1, restSV, grid_1, cfg.goods, goodsItem, cfg.type == 3);
                    if (cfg.model != null && cfg.model.Length > 0)
                    {
                        ShowModel(cfg.mode_type, cfg.model, cfg.model_ratio, cfg.show_angle, cfg.model_hight);
                    }
                    sp_bg_1.spriteName = "";
                    break;
            }


        }
    }

    /// <summary>
    /// items is indexed [job row][entry][0 = goods id, 1 = count]; only the row at index job − 1 of
    /// the player is shown, so a job of 0 or past the last row shows nothing. Grid children are
    /// reused in order and only the shortfall is cloned from temp, so repeated calls do not grow
    /// the grid.
    /// </summary>
    private void ShowItemList(UIScrollView sv, bool restSV, UIGrid grid, uint[][][] items, GameObject temp, bool isJobItem)
    {
        if (restSV)
        {
            sv._Reset_();
        }

        int j = 0;

        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (i != MeVo.instance.job - 1)
                    continue;

                for (int k = 0; k < items[i].Length; k++)
                {
                    Transform trans;
                    if (j < grid.transform.childCount)
                    {
                        trans = grid.transform.GetChild(j);
                        trans.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(temp);
                        trans = go.transform;
                        UtilsHelper.AddChild(grid.transform, trans, true);
                    }

                    // j counts the filled slots and is also the index of the next child to reuse.
                    j++;
                    // AddMissingComponent keeps one ItemContainer per reused slot, and
                    // initContainer runs each time before the goods id and count are set.
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(trans.gameObject);
                    item.initContainer();
                    item.setGoods(items[i][k][0], 0, true);
                    item.setItemCount(items[i][k][1], true, false, false, 1);
                    item.updateGoodsSprite();
                    item.setTipsActive(true);
                    item.SetActive(true);
                }
            }
        }

        // Children past the filled count are hidden from the last one down: with 5 children and j
        // = 3, children 4 and then 3 are hidden. Reposition then lays out the active ones, and the
        // grid goes back to the scroll origin.
        int count = grid.transform.childCount;
        while (j < count)
        {
            grid.transform.GetChild(--count).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
        grid.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Same job-row selection and slot reuse as ShowItemList, but rows are cloned from the temp_
    /// field, the icon sits on the child temp_goodsItem, and each row also gets a name, a
    /// description and a fight-score string. descA is indexed by the entry index k, not by the job
    /// row.
    /// </summary>
    private void ShowEquipList(UIScrollView sv, bool restSV, UIGrid grid, uint[][][] items, string[][] descA)
    {
        if (restSV)
        {
            sv._Reset_();
        }

        int j = 0;

        if (items != null)
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (i != MeVo.instance.job - 1)
                    continue;

                for (int k = 0; k < items[i].Length; k++)
                {
                    Transform trans;
                    if (j < grid.transform.childCount)
                    {
                        trans = grid.transform.GetChild(j);
                        trans.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(temp_);
                        trans = go.transform;
                        UtilsHelper.AddChild(grid.transform, trans, true);
                    }

                    j++;
                    ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(trans.Find("temp_goodsItem").gameObject);
                    item.initContainer();
                    item.setGoods(items[i][k][0], 0, true);
                    item.setItemCount(items[i][k][1], true, false, false, 1);
                    item.updateGoodsSprite();
                    item.setTipsActive(true);
                    item.SetActive(true);

                    NGUITools.FindInChild<UILabel>(trans.gameObject, "lab_name").text = "[bed173]" + GoodsConst.GetGoodsName(items[i][k][0]);
                    uint fight = 0;
                    // Equipment takes its description from descA[k][0] and its fight score from
                    // GoodsConst; other goods take the desc of their item row and keep fight at 0.
                    if (GoodsConst.IsEquip(items[i][k][0]))
                    {
                        SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(items[i][k][0]);
                        NGUITools.FindInChild<UILabel>(trans.gameObject, "lab_desc").text = string.Format("{0}{1}", "[d2b075]", descA[k][0]);

                        Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
                        for (int l = 0; l < vo.attribute.Length; l++)
                        {
                            dic.Add((PropertyConst)vo.attribute[l][0], (int)vo.attribute[l][1]);
                        }
                        fight = GoodsConst.CalcEquipFightPoint(items[i][k][0]);
                    }
                    else
                    {
                        SysItemVo Vo = BaseDataMgr.instance.getGoodsVo(items[i][k][0]);
                        NGUITools.FindInChild<UILabel>(trans.gameObject, "lab_desc").text = "[d2b075]" + Vo.desc;
                    }


                    // Each digit of the fight score becomes a token with the djs_ prefix, so 1203
                    // gives djs_1djs_2djs_0djs_3, and goods that are not equipment show djs_0.
                    string num = string.Empty;
                    foreach (char c in fight.ToString())
                    {
                        num += "djs_" + c;
                    }
                    NGUITools.FindInChild<UILabel>(trans.gameObject, "lab_pingfeng").text = num;
                }
            }
        }

        int count = grid.transform.childCount;
        while (j < count)
        {
            grid.transform.GetChild(--count).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
        grid.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Releases whatever ShowModel created and clears both fields, so a second call does nothing.
    /// The effect is destroyed immediately rather than at the end of the frame.
    /// </summary>
    private void destroyModel()
    {
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
        if (effect != null)
        {
            UnityEngine.Object.DestroyImmediate(effect);
            effect = null;
        }
    }

    /// <summary>
    /// type picks the source: 1 pet, 2 mount, 3 wing, 5 a clone of the player, 9 a UI effect. For
    /// any other value the old model is removed and nothing new is shown.
    /// </summary>
    private void ShowModel(uint type, uint[] modelId, float scale, uint[] angle, float offsetY)
    {
        destroyModel();

        // angle gives the x, y and z rotation in that order, and missing entries count as 0: {0,
        // 180} gives defX 0, defY 180 and defZ 0.
        int defX = (int)(angle != null && angle.Length > 0 ? angle[0] : 0);
        int defY = (int)(angle != null && angle.Length > 1 ? angle[1] : 0);
        int defZ = (int)(angle != null && angle.Length > 2 ? angle[2] : 0);
        switch (type)
        {
            case 1:
                display = DisplayCreater.CreatePet(modelId[0], false);
                break;
            case 2:
                display = DisplayCreater.CreatMount(modelId[0]);
                break;
            case 3:
                display = DisplayCreater.CreatWing(modelId[0], null);
                break;
            // Case 5 picks the model id for the player's job (index job − 1) and places the clone
            // itself, so it returns before the shared AddToUINode step; scale is truncated to an
            // int here.
            case 5:
                display = DisplayCreater.CloneMe(
                    modelId[MeVo.instance.job - 1],
                    go_modelPos.transform,
                    Vector3.zero, true, spin_, (int)scale, defY, -1, defX, defZ);
                return;
            case 9:
                // The effect loads asynchronously. The callback drops the result if the gift view
                // has been closed in the meantime; otherwise it loops the effect, parents it under
                // the model anchor with scale and height times 1.5, and layers it against the
                // taizi widget.
                if (modelId != null && modelId.Length > 0)
                {
                    EffectMgr.Instance.CreateUIEffect(modelId[0].ToString(), go_modelPos.transform.position, null, false, (GameObject child) =>
                    {
                        if (child != null)
                        {
                            if (!Singleton<NewServerLimitGiftView>.Instance.IsOpened)
                            {
                                UnityEngine.Object.Destroy(child);
                                return;
                            }
                            NGUITools.FindInChild<EffectControler>(child, null).SetLoop(true);
                            effect = child;
                            effect.name = modelId[0].ToString();
                            child.transform.parent = go_modelPos.transform;
                            child.transform.localScale = Vector3.one * scale * 1.5f;
                            child.transform.localPosition = Vector3.up * offsetY * 1.5f;
                            EffectDepth depth = child.AddMissingComponent<EffectDepth>();
                            depth.AddLayer(NGUITools.FindChild(go_taizi, "taizi").GetComponent<UIWidget>(), "NGUI", true, 1, false);
                        }
                    }, false, false, false, Priority.UIObj);
                }
                break;
        }
        // Pet, mount and wing displays are attached here, raised by offsetY × 1.5 and given spin_
        // for rotation.
        if (display != null)
        {
            display.AddToUINode(go_modelPos.transform, Vector3.up * offsetY * 1.5f, scale, defY, -1, spin_, defX, defZ);
        }
    }
}
