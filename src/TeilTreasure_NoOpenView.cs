/*
 * Shows the treasure panel for the state the model reports as not opened: a role portrait, an
 * optional title with its capacity, an open button and a grid of possible rewards. The reward list
 * is built once in AfterInit from the goods id of every SysTeilTreasureReward row via
 * GetDropItemDic. Each open fills the grid from that list through a grid loader whose callback,
 * OnItemShowCB, looks entries up by position. The fight and title effects load asynchronously on
 * open and are destroyed on close. Their callbacks drop results that arrive after close or after
 * an instance already exists. The open button opens ChapterView or sends Request_165_2, depending
 * on the player's VIP level.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

public class TeilTreasure_NoOpenView : BaseView<TeilTreasure_NoOpenView>
{
    private UITexture tex_role;
    private GameObject go_title;
    private Button btn_open;
    private GameObject go_award;
    private UILabel lab_award;
    private UIScrollView sv_;
    private UIGrid grid_;
    private GameObject temp_;
    private GameObject go_fight;
    private UILabel lab_fight;
    /// <summary>
    /// Maps drop item id to count. It is built once in AfterInit and reused on every open; ShowInfo
    /// and OnItemShowCB treat null as an empty list.
    /// </summary>
    private Dictionary<uint, uint> dic;
    /// <summary>
    /// Live fight effect instance, or null when none exists. Only the ShowEffect callback sets it,
    /// and DestroyEffect clears it.
    /// </summary>
    private GameObject fightEffect;
    /// <summary>
    /// Live instance of an effect-type title (res_type 3). It is null before the first load and
    /// after DestroyTitle.
    /// </summary>
    private GameObject titleGo;
    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.tex_role = base.FindInChild<UITexture>("bg/tex_role");
        this.go_title = base.FindChild("go_title");
        this.btn_open = base.FindInChild<Button>("btn_open");
        this.go_award = base.FindChild("go_award");
        this.lab_award = base.FindInChild<UILabel>("go_award/lab_award");
        this.sv_ = base.FindInChild<UIScrollView>("go_award/list/sv_");
        this.grid_ = base.FindInChild<UIGrid>("go_award/list/sv_/grid_");
        this.temp_ = NGUITools.FindChild(this.go_award, "temp_");
        this.go_fight = NGUITools.FindChild(this.go_title, "go_fight");
        this.lab_fight = NGUITools.FindInChild<UILabel>(this.go_title, "lab_fight");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        this.btn_open.onClick = new UIWidgetContainer.VoidDelegate(this.OnOpenBtnClick);
        // Reward rows are read only here, so changes to SysTeilTreasureReward data after init do
        // not reach the grid.
        this.dic = this.GetDropList();
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        this.lab_award.text = "[efa657]泰尔宝藏开启后累计积分还可兑换惊喜奖励";
        // The capacity label falls back to "0" when the model's Title id has no SysTitleVo row.
        SysTitleVo dataById = BaseDataMgr.instance.GetDataById<SysTitleVo>(Singleton<TeilTreasureModel>.Instance.Title);
        if (dataById != null)
        {
            this.lab_fight.text = dataById.capacity.ToString();
        }
        else
        {
            this.lab_fight.text = "0";
        }
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // ShowInfo also refreshes the button, so the VIP check runs on each open and again on
        // every code 255 update.
        this.ShowInfo();
        this.ShowTitle();
        this.ShowEffect();
    }

    protected override void HandleBeforeCloseView()
    {
        // Effects are destroyed rather than hidden. ShowEffect and ShowTitle load only when their
        // field is null, so the next open loads fresh instances.
        this.DestroyEffect();
        this.DestroyTitle();
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<TeilTreasureModel>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
        Singleton<TeilTreasureModel>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (code == 255)
        {
            this.ShowBtn();
        }
    }

    private void ShowEffect()
    {
        // The load is asynchronous. The callback rechecks fightEffect and IsOpened because another
        // load may have finished, or the view may have closed, before it runs.
        if (this.fightEffect == null)
        {
            AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate (GameObject obj)
            {
                if (obj != null && this.fightEffect == null && this.IsOpened)
                {
                    obj.name = "effect";
                    this.fightEffect = UnityEngine.Object.Instantiate(obj);
                    // The instance is parented under go_fight. EffectDepth is added if missing and
                    // given tex_role through AddLayer.
                    this.go_fight.transform.AddChild(this.fightEffect.transform, true);
                    EffectDepth effect = NGUITools.AddMissingComponent<EffectDepth>(this.fightEffect);
                    effect.AddLayer(this.tex_role, "NGUI", true, 1, false);
                }
            }, null, true, true, Priority.defalt);
        }
    }

    private void DestroyEffect()
    {
        if (this.fightEffect != null)
        {
            UnityEngine.Object.Destroy(this.fightEffect);
        }
        this.fightEffect = null;
    }

    private void DestroyTitle()
    {
        if (this.titleGo != null)
        {
            UnityEngine.Object.Destroy(this.titleGo);
        }
        this.titleGo = null;
    }

    private void OnOpenBtnClick(GameObject go)
    {
        // Players below VipLimit are sent to ChapterView instead of the open request. ShowBtn uses
        // the same comparison to pick the button label.
        if (MeVo.instance.vip < Singleton<TeilTreasureModel>.Instance.VipLimit)
        {
            Singleton<ChapterView>.Instance.OpenView();
        }
        else
        {
            Singleton<TeilTreasureControl>.Instance.Request_165_2();
        }
    }

    private Dictionary<uint, uint> GetDropList()
    {
        // Collects the goods field of every reward row, duplicates included, and lets
        // GetDropItemDic turn those ids into item id and count pairs. With no rows it passes an
        // empty array.
        List<SysTeilTreasureReward> dataListByType = BaseDataMgr.instance.GetDataListByType<SysTeilTreasureReward>();
        List<uint> list = new List<uint>();
        if (dataListByType != null)
        {
            foreach (SysTeilTreasureReward sysTeilTreasureReward in dataListByType)
            {
                list.Add(sysTeilTreasureReward.goods);
            }
        }
        return BaseDataMgr.instance.GetDropItemDic(list.ToArray());
    }

    private void ShowTitle()
    {
        // Picks the title display by res_type: 1 shows the name text, 2 a sprite icon, 3 a loaded
        // effect. Any other res_type activates go_title without touching its children. With no
        // SysTitleVo for the id, the whole title is hidden.
        SysTitleVo dataById = BaseDataMgr.instance.GetDataById<SysTitleVo>(Singleton<TeilTreasureModel>.Instance.Title);
        if (dataById != null)
        {
            ExtendUtils.SetActive_EX(this.go_title, true);
            if (dataById.res_type == 1u)
            {
                this.go_title.FindInChild<UILabel>("lab").text = dataById.name;
                this.go_title.FindInChild<UISprite>("sp").spriteName = string.Empty;
                if (this.titleGo != null)
                {
                    ExtendUtils.SetActive_EX(this.titleGo, false);
                }
            }
            else
            {
                if (dataById.res_type == 2u)
                {
                    this.go_title.FindInChild<UILabel>("lab").text = string.Empty;
                    if (this.titleGo != null)
                    {
                        ExtendUtils.SetActive_EX(this.titleGo, false);
                    }
                    this.go_title.FindInChild<UISprite>("sp").SetTitleIcon((long)((ulong)dataById.res_id));
                    this.go_title.FindInChild<UISprite>("sp").MakePixelPerfect();
                    this.go_title.FindInChild<UISprite>("sp").depth = 50;
                    return;
                }
                if (dataById.res_type == 3u)
                {
                    this.go_title.FindInChild<UILabel>("lab").text = string.Empty;
                    this.go_title.FindInChild<UISprite>("sp").spriteName = string.Empty;
                    // An existing effect is only reactivated, because the res_type 1 and 2
                    // branches hide it rather than destroy it.
                    if (this.titleGo == null)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(string.Format("Effect/UI/{0}.assetbundle", dataById.res_id), delegate (GameObject obj)
                        {
                            if (obj != null)
                            {
                                if (this.IsOpened)
                                {
                                    // Another load may have created titleGo while this one was
                                    // pending; returning here keeps a single instance.
                                    if (this.titleGo != null)
                                    {
                                        return;
                                    }
                                    obj.name = "effect";
                                    this.titleGo = NGUITools.AddChild(this.go_title.gameObject, obj);
                                    this.titleGo.transform.localPosition = Vector3.zero;
                                    EffectDepth effect = NGUITools.AddMissingComponent<EffectDepth>(this.titleGo);
                                    effect.AddLayer(this.tex_role, "NGUI", true, 1, false);
                                    return;
                                }
                            }
                        }, null, true, true, Priority.defalt);
                        return;
                    }
                    ExtendUtils.SetActive_EX(this.titleGo, true);
                    return;
                }
            }
        }
        else
        {
            ExtendUtils.SetActive_EX(this.go_title, false);
        }
    }

    private void ShowInfo()
    {
        // The portrait path is built from the player's job; for example, job 2 loads
        // UI/Role/texture/jy_2.
        this.tex_role.GetComponent<UITextureLoader>().Load("UI/Role/texture/jy_" + MeVo.instance.job, null);
        this.ShowBtn();
        // The scroll view is reset before the grid is rebuilt, so each open starts from the same
        // scroll position.
        this.sv_._Reset_(new Vector3());
        // The grid gets one cell per dictionary entry, and none when dic is null.
        int maxCount = (this.dic != null) ? this.dic.Count : 0;
        this.grid_.gameObject.BuildGFLoader(this.temp_, 0, maxCount, 1, new Action<GameObject, int, int, bool>(this.OnItemShowCB), new Action(this.OnItemCreateOver)).Boot(false);
    }

    private void ShowBtn()
    {
        if (MeVo.instance.vip < Singleton<TeilTreasureModel>.Instance.VipLimit)
        {
            // With VipLimit 5, for example, the label reads VIP5 followed by the open text and the
            // hhhd child is hidden. Players who meet the limit get the click-to-open text and a
            // visible hhhd.
            this.btn_open.label.text = string.Format("VIP{0} 开启", Singleton<TeilTreasureModel>.Instance.VipLimit);
            ExtendUtils.SetActive_EX(this.btn_open.FindChild("hhhd"), false);
            return;
        }
        this.btn_open.label.text = "点击开启";
        ExtendUtils.SetActive_EX(this.btn_open.FindChild("hhhd"), true);
    }

    private uint[] Get(int _index)
    {
        // Returns the entry at position _index in the dictionary's enumeration order as {key,
        // value}, or null when _index is past the end. Each call walks from the start, so filling
        // n cells takes on the order of n² steps.
        int num = 0;
        using (Dictionary<uint, uint>.Enumerator enumerator = this.dic.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<uint, uint> keyValuePair = enumerator.Current;
                if (num == _index)
                {
                    return new uint[]
                    {
                        keyValuePair.Key,
                        keyValuePair.Value
                    };
                }
                num++;
            }
        }
        return null;
    }

    private void OnItemShowCB(GameObject go, int index, int fristIndex, bool reposition)
    {
        ItemContainer itemContainer = NGUITools.AddMissingComponent<ItemContainer>(go);
        itemContainer.initContainer();
        // Cells whose index has no entry are hidden instead of filled.
        if (this.dic != null && this.dic.Count > index)
        {
            uint[] array = this.Get(index);
            if (array != null)
            {
                itemContainer.setGoods(array[0], 0u, true);
                itemContainer.SetBind(0);
                itemContainer.updateGoodsSprite();
                itemContainer.setTipsActive(true);
                // A count of 1 gives an empty label and any other count shows its number, so a
                // count of 5 shows 5.
                itemContainer.labelNumber.text = ((array[1] == 1u) ? string.Empty : array[1].ToString());
            }
            else
            {
                ExtendUtils.SetActive_EX(go, false);
            }
        }
        else
        {
            ExtendUtils.SetActive_EX(go, false);
        }
        if (reposition)
        {
            this.grid_.Reposition();
        }
        // The cell is renamed to its index, such as "3", whether or not it was filled.
        go.name = index.ToString();
    }

    private void OnItemCreateOver()
    {
    }
}
