/*
 * Shows the player's progress toward the next VIP level as a list of chapter tasks, the privileges
 * and display model of a VIP level, and a per-level gift pack that can be claimed or bought. On
 * open, HandleAfterOpenView runs UpdateInfo for the task side and UpdateGiftTitleList for the gift
 * tabs. Selecting a tab sets curGiftVip, which then drives the buy button state, the gift contents
 * and the privilege text. The isTask flag decides which side is visible and ChangeOnClick flips
 * it. Data-updated events from the chapter, role, VIP and mall models redraw the matching side,
 * and activating a level plays an effect overlay that a mask click later dismisses.
 */
using com.game.consts;
using System;
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using com.game.utils;
using com.game.module.test;
using com.u3d.bases.debug;
using com.game.vo;
using com.game.module.Mall;
using com.game.manager;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.module.VIP;
using Assets.Scripts.com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.sound;
using com.game.module.Experience;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.GetTrumpEffectView;
using com.game.module.effect;
using Assets.Scripts.com.game.vo;
using Assets.Scripts.com.game.manager;
using Assets.Scripts.com.game.module.Trump;
using com.u3d.bases.display;
using Assets.Scripts.com.u3d.bases.display;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ChapterView : BaseView<ChapterView>
{
    private UISlider slider;
    private UIGrid gri_task;
    private UIGrid gri_vip;
    private UIGrid grid_giftTitle;
    private UIGrid grid_reward;
    private UIGrid grid_vipDesc;
    private UnityEngine.GameObject go_task;
    /// <summary>
    /// Rows are indexed by the player's VIP level, so chapterList[vip] is the row for the next
    /// level to reach.
    /// </summary>
    private List<SysChapterVo> chapterList;
    private List<SysChapterTargetVo> chapterTargetList;
    /// <summary>
    /// Targets from chapterTargetList whose chapter equals curChapter.chapter; filled in UpdateInfo
    /// and sorted in UpdateTaskInfo.
    /// </summary>
    private List<SysChapterTargetVo> curChapterTargetList;
    private SysChapterVo curChapter;

    private Button btn_get;
    private Button btn_buy;
    private Button btn_change;
    /// <summary>
    /// True while the task side is shown and false while the gift side is shown; it also gates the
    /// change button's red dot.
    /// </summary>
    private bool isTask = true;

    private UISprite sp_giftIcon;
    private UISprite sp_lvl;
    private UILabel lab_vip;
    private UILabel lab_desc;
    private UILabel lab_taskDesc;
    private UILabel lab_value;
    private UILabel lab_giftLvl;
    private UILabel lab_giftPrice;
    private UILabel lab_giftPriceNow;
    private UILabel lab_lvlDesc;
    private UILabel lab_effectVip;
    private UILabel lab_getLvl;
    private UILabel lab_name;
    private UnityEngine.GameObject go_qi;
    private UnityEngine.GameObject go_max;
    private UnityEngine.GameObject go_gift;
    private UnityEngine.GameObject go_giftPrice;
    private UnityEngine.GameObject goPoint;
    private UnityEngine.GameObject sc_gift;
    private UnityEngine.GameObject go_changeHhhd;
    private UnityEngine.GameObject go;
    private UnityEngine.GameObject go_effect;
    private UnityEngine.GameObject go_model;
    private UITextureLoader tl_tex;
    private UITextureLoader tl_effectDesc;

    private UIWidgetContainer wic_mask;

    /// <summary>
    /// One-based VIP level of the selected gift tab, set in OnStateChange from the toggle name plus
    /// one.
    /// </summary>
    private int curGiftVip = 1;
    /// <summary>
    /// Position i in this list maps to gift tab i, so an openId equal to entry i selects tab i; its
    /// twelve entries match the twelve tabs built in UpdateGiftTitleList.
    /// </summary>
    private List<int> paneIdList = new List<int>() { 535, 536, 537, 538, 539, 540, 541, 542, 543, 544, 554, 555 };
    /// <summary>
    /// Zero means the view was opened without a panel id; any other value opens the gift side on
    /// HandleAfterOpenView.
    /// </summary>
    private int openId = 0;
    /// <summary>
    /// False only once the activation overlay has been up for one second; the mask click handler
    /// acts only in that state.
    /// </summary>
    private bool isShowEffect = true;
    private UnityEngine.GameObject effect;
    private BaseDisplay m_model;
    /// <summary>
    /// Set by UpdateHHHD when any gift tab shows a red dot; ChangeOnClick reuses it for the change
    /// button.
    /// </summary>
    private bool showTips;
    public ChapterView() : base() { }

    public override string url
    {
        get
        {
            return "UI/Chapter/ChapterView.assetbundle";
        }
    }
    public override int panelID
    {
        get { return 450; }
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

    public override bool IsHideMainView
    {
        get
        {
            return true;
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
        FindInChild<Button>("go/btn_close").onClick = (obj) => { this.CloseView(); };
        // Target rows are reloaded on every Init, but chapter rows only when the list is still
        // null.
        chapterTargetList = BaseDataMgr.instance.GetDataListByType<SysChapterTargetVo>();
        if (chapterList == null)
        {
            chapterList = BaseDataMgr.instance.GetDataListByType<SysChapterVo>();
        }
        go_gift = FindChild("go/gift");
        lab_value = FindInChild<UILabel>("go/slider/value");
        btn_buy = FindInChild<Button>("go/gift/btn_buy");
        btn_buy.onClick = GetGift;
        slider = FindInChild<UISlider>("go/slider");
        gri_task = FindInChild<UIGrid>("go/task/scrollview/grid");
        gri_vip = FindInChild<UIGrid>("go/vip/scrollview/grid");
        grid_vipDesc = FindInChild<UIGrid>("go/vip/scrollview/grid");
        lab_desc = FindInChild<UILabel>("go/vip/scrollview/target");
        go_task = FindChild("go/task");
        grid_giftTitle = FindInChild<UIGrid>("go/gift/scrollview/scrollview/title");
        grid_reward = FindInChild<UIGrid>("go/gift/scrollview/reward");
        go_effect = FindChild("effect");
        tl_effectDesc = FindInChild<UITextureLoader>("effect/desc");
        lab_effectVip = FindInChild<UILabel>("effect/vip");
        btn_change = FindInChild<Button>("go/btn_change");
        go_changeHhhd = FindChild("go/btn_change/hhhd");
        btn_change.onClick = ChangeOnClick;
        sp_giftIcon = FindInChild<UISprite>("go/gift/price/icon");
        lab_giftPrice = FindInChild<UILabel>("go/gift/price/price");
        sc_gift = FindChild("go/gift/scrollview");
        tl_tex = FindInChild<UITextureLoader>("go/tex");
        sp_lvl = FindInChild<UISprite>("go/model/lvl");
        lab_name = FindInChild<UILabel>("go/model/name");
        go_giftPrice = FindChild("go/gift/price");
        lab_giftPriceNow = FindInChild<UILabel>("go/gift/price/now");
        lab_lvlDesc = FindInChild<UILabel>("go/lvlDesc");
        go_max = FindChild("go/task/max");
        lab_giftLvl = FindInChild<UILabel>("go/gift/vip");
        lab_vip = FindInChild<UILabel>("go/lvl");
        btn_get = FindInChild<Button>("go/task/btn_get");
        lab_taskDesc = FindInChild<UILabel>("go/desc");
        go_qi = FindChild("go/task/qi");
        go_model = FindChild("go/model");
        go = FindChild("go");
        lab_getLvl = FindInChild<UILabel>("go/getLvl");
        goPoint = FindChild("go/fightPoint");
        // The fight point stays hidden until LoadModel shows a guarder model.
        goPoint.SetActive(false);
        // Adds an EffectDepth to the button's effect child only if one is missing, then registers
        // the button label with it through AddLayer.
        NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(FindChild("go/task/btn_get/effect")).AddLayer(FindInChild<UILabel>("go/task/btn_get/label"), "NGUI", true, 1, false);
        wic_mask = FindInChild<UIWidgetContainer>("mask");
        // The activate button is shown only in UpdateInfo's branch where every target is done,
        // which is also where curChapter is set, so the byte sent is the level being activated.
        btn_get.onClick = (obj) =>
            {
                ShowEffect();
                Singleton<ChapterControl>.Instance.Request_150_6((byte)curChapter.chapter);
            };
        wic_mask.onClick = (obj) =>
        {
            // Clicks are ignored until ShowEffect's one-second timer clears this flag, and setting
            // it back to true makes the handler run once per overlay.
            if (!isShowEffect)
            {
                isShowEffect = true;
                // At VIP 1 with the panel still hidden, the view closes instead of coming back;
                // this is the same condition the ten-second timer in ShowEffect checks.
                if (MeVo.instance.vip == 1 && !go.activeSelf)
                {
                    CloseView();
                    return;
                }
                ExtendUtils.SetActive_EX(go, true);
                gri_task.Reposition();
                ExtendUtils.SetActive_EX(go_effect, false);
                if (effect)
                {
                    UnityEngine.Object.Destroy(effect);
                }
                // Gift row for the level just reached; its first reward item names the model to
                // present.
                SysVipGiftVo vo = BaseDataMgr.instance.GetDataById<SysVipGiftVo>(MeVo.instance.vip);
                if (vo.reward.Length > 0)
                {
                    SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.reward[0]);//（奖励物品为一个）是一个上阵模型  
                    // The model type comes from the previous level's gift row. For example, a gift
                    // of level 3 reads row 2's model_type. When pre is negative or row pre is
                    // missing, the default of 5 stays.
                    int pre = (int)vo.level - 1;
                    uint delfalseModel = 5;
                    if (pre >= 0)
                    {
                        SysVipGiftVo preVipGiftVo = BaseDataMgr.instance.GetDataById<SysVipGiftVo>((uint)pre);
                        if (preVipGiftVo != null)
                        {
                            delfalseModel = preVipGiftVo.model_type;
                        }
                    }
                    if (delfalseModel == (uint)GoodsType.GuardingBeast)//SysVipGiftVo.model_type //默认是宠物
                    {
                        // The item's other field is parsed as the id passed to the reward view;
                        // uint.Parse throws if it is not a plain number.
                        Singleton<CommonGetTreasureView>.Instance.ShowGuarder(uint.Parse(itemVo.other));
                    }
                    else if (delfalseModel == (uint)GoodsType.PET)
                    {
                        Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(uint.Parse(itemVo.other));
                    }
                }
                grid_vipDesc.Reposition();
            }
        };
    }

    /// <summary>
    /// Hides the main panel and starts two timers: after one second the overlay text appears and
    /// mask clicks are enabled; after ten seconds a VIP 1 player still on this view gets it closed.
    /// The UI effect loads in parallel.
    /// </summary>
    private void ShowEffect()
    {
        isShowEffect = true;
        go.SetActive(false);
        vp_Timer.In(1f, delegate()
        {
            // The Unity null check skips the step when the view's objects were destroyed before
            // the timer fired.
            if (go_effect)
            {
                isShowEffect = false;
                go_effect.SetActive(true);
            }
        });
        vp_Timer.In(10, delegate()
        {
            if (MeVo.instance.vip == 1 && IsOpened)
            {
                CloseView();
            }
        });
        EffectMgr.Instance.CreateUIEffect("10466", Vector3.zero, null, true, delegate(GameObject obj)
        {
            EffectControler e = obj.GetComponent<EffectControler>();
            if (e != null)
            {
                e.Clear(true);
            }
            effect = obj;
            obj.SetActive(true);
            obj.transform.position = go.transform.position;
            obj.transform.GetChild(0).transform.localScale = Vector3.one;
            // Reading materials gives each renderer its own material instances, so raising
            // renderQueue to 5000 affects only this effect. Together with the TopUI layer, this
            // draws it above the regular UI.
            MeshRenderer[] mrs = obj.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < mrs.Length; i++)
            {
                for (int j = 0; j < mrs[i].materials.Length; j++)
                {
                    mrs[i].materials[j].renderQueue = 5000;
                }
            }
            SoundMgr.Instance.PlayUIAudio("3031");
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        }, false, false, false, Priority.UIObj);
    }

    /// <summary>
    /// Shows the display model of a gift row: model[0] is the pet or guarder id and model[1] is the
    /// VIP level shown in lab_getLvl, which is hidden at VIP 12.
    /// </summary>
    private void LoadModel(SysVipGiftVo giftVo)
    {
        if (MeVo.instance.vip == 12)
        {
            ExtendUtils.SetActive_EX(lab_getLvl.gameObject, false);
        }
        else
        {
            ExtendUtils.SetActive_EX(lab_getLvl.gameObject, true);
            lab_getLvl.text = "VIP" + giftVo.model[1];
        }
        switch (giftVo.model_type)
        {
            case 5:
                goPoint.SetActive(false);
                // If the same pet is already displayed, the method returns before AddToUINode, so
                // the current model and its placement are kept rather than rebuilt.
                if (m_model != null)
                {
                    if (m_model is com.u3d.bases.display.character.PetDisplay)
                    {
                        if (m_model.petVo.PetId == giftVo.model[0])
                        {
                            return;
                        }
                    }
                }
                CreatePet(giftVo);
                break;
            case 6:
                // Only the guarder case shows the fight point; the pet case hides it.
                goPoint.SetActive(true);
                if (m_model != null)
                {
                    if (m_model is GuarderDisplay)
                    {
                        if ((m_model.GetVo() as Assets.Scripts.com.game.vo.GuarderVo).GuarderId == giftVo.model[0])
                        {
                            return;
                        }
                    }
                }
                CreateGuarder(giftVo);
                break;
            default:
                break;
        }
        // Places the model under go_model, raised by model_height and scaled by model_size, with
        // show_angle[1] as the angle. The last argument is 0 for guarders (type 6) and 345 for
        // every other type.
        m_model.AddToUINode(go_model.transform, Vector3.up * giftVo.model_height, giftVo.model_size, giftVo.show_angle[1], -1, null, giftVo.model_type == 6 ? 0 : 345);
    }

    private void CreateGuarder(SysVipGiftVo giftVo)
    {
        // The old model is disposed first; the rotation is reset to zero and the level sprite
        // cleared because a guarder has no pet type sprite.
        DisposeModel();
        go_model.transform.localRotation = Quaternion.Euler(0, 0, 0);
        uint id = giftVo.model[0];
        SysGuarder soul = BaseDataMgr.instance.GetDataById<SysGuarder>(id);
        lab_name.text = soul.name;
        sp_lvl.spriteName = string.Empty;
        m_model = com.u3d.bases.display.character.DisplayCreater.CreateGuarder(id, false);
    }
    private void CreatePet(SysVipGiftVo giftVo)
    {
        DisposeModel();
        SysPetBase spb = BaseDataMgr.instance.GetDataById<SysPetBase>(giftVo.model[0]);
        lab_name.text = spb.name;
        sp_lvl.SetCommon("dj_" + spb.type);
        // A fresh PetVo that carries only PetId is enough for DisplayCreater to build the display.
        PetVo magicWeapon = new PetVo();
        magicWeapon.PetId = giftVo.model[0];
        m_model = com.u3d.bases.display.character.DisplayCreater.CreatePet(magicWeapon, false);
    }
    private void DisposeModel()
    {
        if (m_model != null)
        {
            m_model.Dispose();
            // Clearing the reference keeps LoadModel's reuse check from comparing against a
            // disposed display.
            m_model = null;
        }
    }
    /// <summary>
    /// The GameObject parameter is unused, which lets HandleAfterOpenView call this with null. Each
    /// label names the action for switching to the other side.
    /// </summary>
    private void ChangeOnClick(GameObject go)
    {
        isTask = !isTask;
        if (isTask)
        {
            btn_change.label.text = "查看特权";
        }
        else
        {
            btn_change.label.text = "前往提升";
        }
        if (isTask)
        {
            // The task side describes the next level, vip + 1; UpdateVIpDescribe falls back to the
            // current level when that row does not exist.
            UpdateVIpDescribe(MeVo.instance.vip + 1u);
            go_changeHhhd.SetActive(showTips);
        }
        else
        {
            UpdateVIpDescribe((uint)curGiftVip);
            // The change button's red dot shows only on the task side, as in UpdateHHHD.
            go_changeHhhd.SetActive(false);
        }
        go_gift.SetActive(!isTask);
        go_task.SetActive(isTask);
    }
    /// <summary>
    /// Claims the selected gift when it is free, or sends a buy request for each mall goods on page
    /// 3, sale type 10, whose vipLimit equals the selected level. Other states do nothing, and
    /// UpdateCurVipAwardState disables the button for them.
    /// </summary>
    private void GetGift(GameObject go)
    {
        VIPRewardState state = Singleton<VIPModel>.Instance.GetVipRewardState(curGiftVip);
        if (state == VIPRewardState.canGet)
        {
            Singleton<VIPControl>.Instance.getReward((byte)curGiftVip);
        }
        else if (state == VIPRewardState.canBuy)
        {
            List<PLimitGoods> list = Singleton<MallMode>.Instance.GetMallGoodsByPageAndSaleType(3, 10);
            foreach (PLimitGoods pLimit in list)
            {
                if (pLimit.vipLimit == curGiftVip)
                {
                    Singleton<MallMode>.Instance.ApplyBuyGoods(3, pLimit.id, 1);
                }
            }
        }
    }

    private void UpdateInfo()
    {
        // Prepares the overlay text and texture for the current level; ShowEffect reveals them
        // later.
        lab_effectVip.text = "恭喜您激活了VIP" + MeVo.instance.vip.ToString();
        tl_effectDesc.Load("UI/Chapter/texture/ts_v" + MeVo.instance.vip);
        // Because chapterList is indexed by VIP level, a level equal to or above its count has no
        // next row. For example, with 12 rows, VIP 12 is max, while VIP 5 reads chapterList[5].
        bool isMax = MeVo.instance.vip >= chapterList.Count;
        UpdateHHHD();
        if (isMax)
        {
            go_qi.SetActive(true);
            go_max.SetActive(isTask);
            lab_taskDesc.text = "已升级到最高VIP等级";
            lab_lvlDesc.text = string.Format("至尊VIP{0}，获得所有特权", MeVo.instance.vip);
            // Asking for zero items empties the task grid.
            VoUtils.GetGameObjList(gri_task, 0);
            btn_get.SetActive(false);
            UpdateVIpDescribe(MeVo.instance.vip);
            lab_vip.text = MeVo.instance.vip.ToString();
            lab_value.text = "MAX";
            slider.value = 1;
        }
        else
        {
            // The next level's row; its chapter value is the level number shown in lab_vip and
            // lab_lvlDesc.
            curChapter = chapterList[MeVo.instance.vip];
            curChapterTargetList = chapterTargetList.FindAll(o => { return o.chapter == curChapter.chapter; });
            // All targets count as done when overNum equals the number of targets for this
            // chapter, which switches the task list to the activate button.
            bool isgetReward = Singleton<ChapterMode>.Instance.overNum == curChapterTargetList.Count;
            if (isgetReward)
            {
                btn_get.label.text = "激活";
                btn_get.SetActive(isTask);
                go_qi.SetActive(true);
                go_max.SetActive(false);
                go_task.SetActive(isTask);
                lab_taskDesc.text = "点击激活提升VIP等级";
                VoUtils.GetGameObjList(gri_task, 0);
            }
            else
            {
                go_task.SetActive(isTask);
                UpdateTaskInfo();
                btn_get.SetActive(false);
                go_qi.SetActive(false);
                go_max.SetActive(false);
                // Remaining count is the server list's size minus overNum; for example, 8 tasks
                // with 5 done shows 3.
                lab_taskDesc.text = "再完成[ff0000]" + (Singleton<ChapterMode>.Instance.info.list.Count - Singleton<ChapterMode>.Instance.overNum) + "[-]个任务后可进行提升";
            }
            UpdateVIpDescribe(curChapter.chapter);

            // The float cast avoids integer division: 5 of 8 puts the slider at 0.625.
            lab_value.text = Singleton<ChapterMode>.Instance.overNum + "/" + (float)Singleton<ChapterMode>.Instance.info.list.Count;
            slider.value = Singleton<ChapterMode>.Instance.overNum / (float)Singleton<ChapterMode>.Instance.info.list.Count;

            lab_vip.text = curChapter.chapter.ToString();

            lab_lvlDesc.text = string.Format("提升至VIP{0}，获得更多特权", curChapter.chapter);
        }
    }

    /// <summary>
    /// Fills the privilege text and level texture for the given VIP level and loads the gift model.
    /// If no info row exists for that level, the current VIP level is used instead.
    /// </summary>
    private void UpdateVIpDescribe(uint vip)
    {
        SysVipInfoVo vipInfoVo = BaseDataMgr.instance.GetDataById<SysVipInfoVo>(vip);
        if (vipInfoVo == null)
        {
            vipInfoVo = BaseDataMgr.instance.GetDataById<SysVipInfoVo>(MeVo.instance.vip);
            vip = MeVo.instance.vip;
        }
        SysVipGiftVo giftVo = null;
        // Gift tabs at or above the current level show their own model, while lower tabs show the
        // current level's model. For example, at VIP 4, tab 2 shows gift 4's model and tab 6 shows
        // gift 6's model.
        if (curGiftVip >= MeVo.instance.vip)
        {
            giftVo = BaseDataMgr.instance.GetDataById<SysVipGiftVo>((uint)curGiftVip);
        }
        else
        {
            giftVo = BaseDataMgr.instance.GetDataById<SysVipGiftVo>(MeVo.instance.vip);
        }

        LoadModel(giftVo);

        // Each '|'-separated part of describe gets its own label, and the grid is resized to the
        // number of parts.
        string[] desc = BaseDataMgr.instance.GetDataById<SysVipInfoVo>(vip).describe.Split('|');
        List<GameObject> objList = VoUtils.GetGameObjList(grid_vipDesc, desc.Length);
        for (int i = 0; i < objList.Count; i++)
        {

            NGUITools.FindInChild<UILabel>(objList[i]).text = desc[i];
        }
        grid_vipDesc.Reposition();

        tl_tex.Load("UI/Chapter/texture/z_VIP" + vip);
    }

    /// <summary>
    /// Builds twelve tabs labelled VIP1 to VIP12 and hooks each toggle to OnStateChange, then
    /// selects one tab on a zero-delay timer, which runs after this method returns.
    /// </summary>
    private void UpdateGiftTitleList()
    {
        List<GameObject> objList = VoUtils.GetGameObjList(grid_giftTitle, 12);
        for (int i = 0; i < objList.Count; i++)
        {
            NGUITools.FindInChild<UILabel>(objList[i], "hl/vip").text = "VIP" + (i + 1);
            NGUITools.FindInChild<UILabel>(objList[i], "bg/vip").text = "VIP" + (i + 1);
            NGUITools.FindInChild<UIToggle>(objList[i]).onStateChange = OnStateChange;
        }
        vp_Timer.In(0, delegate()
        {
            // Selects the tab whose position in paneIdList matches openId, or the first tab when
            // none matches. ForceSetValueTrue sets the toggle's value, and that change is what
            // leads to OnStateChange and curGiftVip.
            for (int i = 0; i < paneIdList.Count; i++)
            {
                if (paneIdList[i] == openId)
                {
                    NGUITools.FindInChild<UIToggle>(objList[i]).ForceSetValueTrue();
                    if (!ClickTitleList.Contains(objList[0]))
                    {
                        ClickTitleList.Add(objList[0]);
                    }
                    return;
                }
            }
            NGUITools.FindInChild<UIToggle>(objList[0]).ForceSetValueTrue();
            if (!ClickTitleList.Contains(objList[0]))
            {
                ClickTitleList.Add(objList[0]);
            }
        });
        grid_reward.Reposition();
    }
    /// <summary>
    /// Tabs the player has already viewed; UpdateHHHD no longer shows a red dot on such a tab when
    /// its gift is only buyable.
    /// </summary>
    private List<GameObject> ClickTitleList = new List<GameObject>();
    private void OnStateChange(bool b)
    {
        // Only the toggle that turns on reacts. Its GameObject name must parse as the zero-based
        // tab index; for example, "3" selects VIP 4.
        if (b)
        {
            curGiftVip = int.Parse(UIToggle.current.name) + 1;

            UpdateCurVipAwardState();
            // The red dots are refreshed only the first time a tab is viewed, since that is the
            // only time ClickTitleList changes.
            if (!ClickTitleList.Contains(UIToggle.current.gameObject))
            {
                ClickTitleList.Add(UIToggle.current.gameObject);
                UpdateHHHD();
            }
        }
    }
    private void UpdateGiftInfo(VIPRewardState state)
    {
        // Holds flat id,count pairs from the first matching goods, so the reward grid gets half as
        // many cells. For example, items (a,2) and (b,5) give [a,2,b,5] and 2 cells.
        List<int> cost = new List<int>();
        UpdateVIpDescribe((uint)curGiftVip);
        List<PLimitGoods> list = Singleton<MallMode>.Instance.GetMallGoodsByPageAndSaleType(3, 10);
        foreach (PLimitGoods pLimit in list)
        {
            if (pLimit.vipLimit == curGiftVip)
            {
                foreach (PGoodsSimple goods in pLimit.items)
                {
                    cost.Add((int)goods.id);
                    cost.Add((int)goods.count);
                }
                // The price block is filled only when a goods for this level is found; the break
                // keeps just the first match.
                go_giftPrice.SetActive(true);
                lab_giftPrice.text = pLimit.value.ToString();
                lab_giftPriceNow.text = pLimit.price.ToString();
                sp_giftIcon.SetItemIcon(VoUtils.GetMoneyIcon(pLimit.moneyType));
                break;
            }
        }
        lab_giftLvl.text = string.Format("VIP{0}特权礼包", curGiftVip);
        List<GameObject> objList = VoUtils.GetGameObjList(grid_reward, cost.Count / 2);
        for (int i = 0; i < objList.Count; i++)
        {
            ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(objList[i]).initContainer().setGoods((uint)cost[i * 2], 0);
            ic.setItemCount((uint)cost[i * 2 + 1]);
            ic.updateGoodsSprite();
        }
        grid_reward.Reposition();
    }
    /// <summary>
    /// Maps the selected tab's reward state to the buy button's text and enabled flag, then
    /// refreshes the red dots and the gift contents.
    /// </summary>
    private void UpdateCurVipAwardState()
    {
        VIPRewardState state = Singleton<VIPModel>.Instance.GetVipRewardState(curGiftVip);
        switch (state)
        {
            case VIPRewardState.cannotGet:
                btn_buy.label.text = "购买";
                btn_buy.isEnabled = false;
                break;
            case VIPRewardState.canGet:
                btn_buy.label.text = "领取";
                btn_buy.isEnabled = true;
                break;
            case VIPRewardState.canBuy:
                btn_buy.label.text = "购买";
                btn_buy.isEnabled = true;
                break;
            case VIPRewardState.cannotBuy:
                btn_buy.label.text = "已购买";
                btn_buy.isEnabled = false;
                break;
        }
        UpdateHHHD();
        UpdateGiftInfo(state);
    }

    /// <summary>
    /// Orders targets by GetSortNum ascending, using the server entry with the same id for each
    /// target.
    /// </summary>
    private int SortList(SysChapterTargetVo a, SysChapterTargetVo b)
    {
        PCustomDataType.PMainChapter pa = Singleton<ChapterMode>.Instance.info.list.Find(o => { return o.id == a.id; });
        PCustomDataType.PMainChapter pb = Singleton<ChapterMode>.Instance.info.list.Find(o => { return o.id == b.id; });
        return GetSortNum(pa, a) - GetSortNum(pb, b);
    }

    /// <summary>
    /// Adds a bucket offset to the configured sort value. Targets still locked by task_limit get
    /// +300, claimable entries (state 1) +0, state 0 above the player's level +200, other state 0
    /// +100, and any other state +400. For example, sort 3 in state 1 gives 3, ahead of sort 1 in
    /// state 2 at 401.
    /// </summary>
    private int GetSortNum(PCustomDataType.PMainChapter a, SysChapterTargetVo b)
    {
        // Compares the number of done plus claimable tasks against the length of the target's
        // task_limit array.
        if (Singleton<ChapterMode>.Instance.overNum + Singleton<ChapterMode>.Instance.canGetNum < b.task_limit.Length)
        {
            return (int)b.sort + 300;
        }
        else
        {
            if (a.state == 0)
            {

                if (b.lvl > MeVo.instance.Level)
                {
                    return (int)b.sort + 200;
                }
                else
                {
                    return (int)b.sort + 100;
                }
            }
            else if (a.state == 1)
            {
                return (int)b.sort;
            }
            else
            {
                return (int)b.sort + 400;
            }

        }
    }
    private void UpdateTaskInfo()
    {
        // The grid is resized before sorting, but rows are filled only after the sort, so row i
        // shows sorted target i.
        List<GameObject> objList = VoUtils.GetGameObjList(gri_task, curChapterTargetList.Count);
        curChapterTargetList.Sort(SortList);
        for (int i = 0; i < objList.Count; i++)
        {
            UILabel lab_target = NGUITools.FindInChild<UILabel>(objList[i], "target");
            lab_target.text = "[FFD551]" + curChapterTargetList[i].desc;
            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objList[i], "icon"), true);
            // goods[0][0] is the reward item id and goods[0][1] its count.
            NGUITools.FindInChild<UISprite>(objList[i], "icon").SetItemIcon(curChapterTargetList[i].goods[0][0]);

            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(curChapterTargetList[i].goods[0][0]);
            NGUITools.FindInChild<UILabel>(objList[i], "icon/reward").text = item.name + " X " + VoUtils.GetStringValue(curChapterTargetList[i].goods[0][1]);//奖励

            NGUITools.FindInChild<UILabel>(objList[i], "none").text = string.Empty;
            // Matches the configured target to its server entry by id, which supplies rate, max
            // and state.
            var gameMap = Singleton<ChapterMode>.Instance.info.list.Find(o => { return o.id == curChapterTargetList[i].id; });
            lab_target.text += "[7bd78f](" + gameMap.rate + "/" + gameMap.max + ")";
            Button btn = NGUITools.FindInChild<Button>(objList[i], "btn");
            UILabel lab_lvl = NGUITools.FindInChild<UILabel>(objList[i], "lvl");
            GameObject go_over = NGUITools.FindChild(objList[i], "over");
            GameObject go_hhhd = NGUITools.FindChild(objList[i], "btn/hhhd");
            go_hhhd.SetActive(false);
            ushort id = gameMap.id;

            // Branch order matters: the level lock wins, then the task_limit lock (which shows
            // vip_show text in place of the reward icon), then done (state 2), then claimable
            // (state 1), and finally the go-to button.
            if (MeVo.instance.Level < curChapterTargetList[i].lvl)
            {
                NGUITools.SetActive(lab_lvl, true);
                lab_lvl.text = "LV." + curChapterTargetList[i].lvl;
                btn.SetActive(false);
                go_over.SetActive(false);
            }
            else if (Singleton<ChapterMode>.Instance.overNum < curChapterTargetList[i].task_limit.Length)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(objList[i], "icon"), false);
                NGUITools.FindInChild<UILabel>(objList[i], "none").text = curChapterTargetList[i].vip_show;
                btn.SetActive(false);
                go_over.SetActive(false);
                NGUITools.SetActive(lab_lvl, false);
            }
            else if (gameMap.state == 2)
            {
                go_over.SetActive(true);
                btn.SetActive(false);
                NGUITools.SetActive(lab_lvl, false);
            }
            else if (gameMap.state == 1)
            {
                btn.SetActive(true);
                go_over.SetActive(false);
                NGUITools.SetActive(lab_lvl, false);
                go_hhhd.SetActive(true);
                btn.onClick = delegate(GameObject o)
                    {
                        // id is declared inside the loop body, so each button sends its own
                        // target's id.
                        Singleton<ChapterControl>.Instance.Request_150_2(id);
                    };
                btn.label.text = "领取";
                btn.background.SetCommon("anniu_VIP_2");
                btn.highLight.SetCommon("anniu_VIP_2");
            }
            else
            {
                btn.SetActive(true);
                btn.background.SetCommon("anniu_VIP_1");
                btn.highLight.SetCommon("anniu_VIP_1");
                go_over.SetActive(false);
                NGUITools.SetActive(lab_lvl, false);
                // A copy of i is needed because a for loop's variable is shared by all iterations,
                // and a delegate capturing it would see its final value when clicked.
                int index = i;
                btn.onClick = delegate(GameObject o)
                {
                    CloseView();
                    ViewManager.CheckOpenStateTaskImmediately();
                    // gotype[0] picks the destination kind and gotype[1] its parameter: experience
                    // dungeons go to ExperienceMode, and everything else to GoodsGuideToGetView.
                    if (curChapterTargetList[index].gotype[0] == (uint)GoGetType.Experience)//跳转经验副本
                    {
                        Singleton<ExperienceMode>.Instance.OpenExperieItem((int)curChapterTargetList[index].gotype[1]);
                    }
                    else
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(curChapterTargetList[index].gotype[1]);
                };
                btn.label.text = "[732D08]前往";
            }




        }

        gri_task.Reposition();
    }

    /// <summary>
    /// A non-zero panelId opens the view on the gift side and preselects the tab mapped to it in
    /// paneIdList.
    /// </summary>
    public void OpenTheView(int panelId)
    {
        openId = panelId;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        if (Singleton<FightVUpView>.Instance.IsOpened)
        {
            Singleton<FightVUpView>.Instance.CloseView();
        }
        // Resets the overlay state from any earlier activation, then fills the task side before
        // building the gift tabs.
        go_effect.SetActive(false);
        go.SetActive(true);
        UpdateInfo();
        UpdateGiftTitleList();
        go_gift.SetActive(false);
        go_task.SetActive(true);
        // ChangeOnClick toggles isTask rather than setting it, so the side it leads to depends on
        // the flag's value at this point.
        if (openId != 0)
        {
            ChangeOnClick(null);
        }
    }


    protected override void HandleBeforeCloseView()
    {
        // The first close sets the shared ChapterMode.isOpenView flag. From then on, UpdateHHHD
        // stops showing red dots for gifts that are only buyable.
        if (ChapterMode.isOpenView == false)
        {
            ChapterMode.isOpenView = true;
            Singleton<VIPModel>.Instance.SetShowHHHDState();
        }
        if (effect)
        {
            UnityEngine.Object.Destroy(effect);
        }
        DisposeModel();
    }


    /// <summary>
    /// Sets one red dot per VIP info row. Claimable gifts always get one; buyable gifts get one
    /// only before the view was first closed and only if their tab has not been viewed. showTips
    /// records whether any dot is on.
    /// </summary>
    private void UpdateHHHD()
    {
        List<SysVipInfoVo> list = BaseDataMgr.instance.GetDataListByType<SysVipInfoVo>();
        List<GameObject> objList = VoUtils.GetGameObjList(grid_giftTitle, list.Count);
        showTips = false;
        for (int i = 0; i < objList.Count; i++)
        {
            switch (Singleton<VIPModel>.Instance.GetVipRewardState(list[i].id))
            {
                case VIPRewardState.canGet:
                    NGUITools.FindChild(objList[i], "hhhd").SetActive(true);
                    showTips = true;
                    break;
                case VIPRewardState.canBuy:
                    NGUITools.FindChild(objList[i], "hhhd").SetActive(!ChapterMode.isOpenView && !ClickTitleList.Contains(objList[i]));
                    if (!showTips)
                    {
                        showTips = !ChapterMode.isOpenView && !ClickTitleList.Contains(objList[i]);
                    }
                    break;
                default:
                    NGUITools.FindChild(objList[i], "hhhd").SetActive(false);
                    break;
            }
        }
        // The change button's dot needs both a tab dot and the task side being shown.
        go_changeHhhd.SetActive(showTips && isTask);
    }


    /// <summary>
    /// Removes the same four subscriptions RegisterUpdateHandler adds; a new delegate over the same
    /// target and method compares equal, so -= finds them.
    /// </summary>
    public override void CancelUpdateHandler()
    {
        Singleton<ChapterMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateHandle);
        Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateHandle);
        Singleton<VIPModel>.Instance.dataUpdated -= new DataUpateHandler(UpdateHandle);
        Singleton<MallMode>.Instance.dataUpdated -= new DataUpateHandler(UpdateHandle);
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<ChapterMode>.Instance.dataUpdated += new DataUpateHandler(UpdateHandle);
        Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(UpdateHandle);
        Singleton<VIPModel>.Instance.dataUpdated += new DataUpateHandler(UpdateHandle);
        Singleton<MallMode>.Instance.dataUpdated += new DataUpateHandler(UpdateHandle);
    }

    /// <summary>
    /// The chapter model's codes 1 and 2 and the role upgrade code redraw the task side. The mall
    /// goods update and the VIP model's code 999 redraw the selected gift state.
    /// </summary>
    private void UpdateHandle(object sender, int code)
    {
        if (sender == Singleton<ChapterMode>.Instance)
        {
            if (code == 2)
            {
                UpdateInfo();
            }

            if (code == 1)
            {
                UpdateInfo();
            }
        }
        else if (sender == Singleton<RoleMode>.Instance)
        {
            if (code == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                UpdateInfo();
            }
        }
        else if (sender == Singleton<MallMode>.Instance)
        {
            if (code == Singleton<MallMode>.Instance.UPDATE_GOODSINFO)
            {
                UpdateCurVipAwardState();
            }
        }
        else if (sender == Singleton<VIPModel>.Instance)
        {
            if (code == 999)
            {
                UpdateCurVipAwardState();
            }
        }
    }
}
