/*
 * Shows the awakening level of the blood equipment in one slot: the current and next attribute
 * bonus, the required enhancement level, and the item cost. It also sends the awaken request.
 * Opening looks up the worn item for the slot, and the view closes itself when nothing is worn.
 * Show picks the next-level config and stores it in targetCfg, which the evolve button then checks
 * against the bag. A BloodMode update with code 4368 either redraws or closes the view once the
 * slot reports its maximum level.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

public class BloodEquipEvolveView : BaseView<BloodEquipEvolveView>
{
    private Button btn_close;
    private GameObject go_title;
    private UILabel lab_title;
    private GameObject go_attr;
    private UILabel lab_title_attr;
    private UILabel lab_curLv;
    private UILabel lab_nextLv;
    private UILabel lab_curAttr;
    private UILabel lab_nextAttr;
    private GameObject go_condition;
    private UILabel lab_title_condition;
    private UILabel lab_condition;
    private UILabel lab_constKey;
    private GameObject temp_const;
    private Button btn_evolve;

    /// <summary>
    /// Slot being awakened; cleared with goods and targetCfg on close.
    /// </summary>
    private byte pos;
    private PGoods goods;
    /// <summary>
    /// Config for the next awakening level, set by Show; null when no next level exists.
    /// </summary>
    private SysBloodEvolve targetCfg;

    public override string url
    {
        get
        {
            return "UI/Role/BloodEquipEvolveView.assetbundle";
        }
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
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        btn_close = FindInChild<Button>("btn_close");
        go_title = FindChild("root/go_title");
        lab_title = FindInChild<UILabel>("root/go_title/lab_title");
        go_attr = FindChild("root/go_attr");
        lab_title_attr = FindInChild<UILabel>("root/go_attr/lab_title_attr");
        lab_curLv = FindInChild<UILabel>("root/go_attr/lab_curLv");
        lab_nextLv = FindInChild<UILabel>("root/go_attr/lab_nextLv");
        lab_curAttr = FindInChild<UILabel>("root/go_attr/lab_curAttr");
        lab_nextAttr = FindInChild<UILabel>("root/go_attr/lab_nextAttr");
        go_condition = FindChild("root/go_condition");
        lab_title_condition = FindInChild<UILabel>("root/go_condition/lab_title_condition");
        lab_condition = FindInChild<UILabel>("root/go_condition/lab_condition");
        lab_constKey = FindInChild<UILabel>("root/go_condition/lab_constKey");
        temp_const = FindChild("root/go_condition/temp_const");
        btn_evolve = FindInChild<Button>("root/go_condition/btn_evolve");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnClickClose;
        btn_evolve.onClick = OnEvolveBtnClick;
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();

        lab_title.text = "[fff5df]觉醒";
        lab_title_attr.text = "属性提升";
        lab_title_condition.text = "觉醒条件";
        lab_constKey.text = "[fff5df]消耗道具:";
    }

    private PGoods Get(byte pos)
    {
        List<PGoods> list = Singleton<BloodMode>.Instance.equipList;
        if (list != null) return list.Find(x => x.pos == pos);
        return null;
    }

    public void OpenView(byte pos)
    {
        this.pos = pos;
        OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        goods = Get(pos);
        // Nothing is worn in the slot, so the view closes at once instead of drawing.
        if (goods != null) Show();
        else CloseView();
    }

    protected override void HandleBeforeCloseView()
    {
        targetCfg = null;
        pos = 0;
        goods = null;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // The matching -= in CancelUpdateHandler removes this subscription, because a delegate
        // over the same method and target compares equal.
        Singleton<BloodMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<BloodMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<BloodMode>.Instance && code == 4368)
        {
            // After an awaken result the view closes if the slot is at its maximum level, and
            // otherwise redraws for the new level.
            if (Singleton<BloodMode>.Instance.IsBloodEquipEvolveMaxLv(pos)) CloseView();
            else Show();
        }
    }

    private void OnEvolveBtnClick(GameObject go)
    {
        if (targetCfg != null)
        {
            // The bag must hold at least item[1] of item[0]. If it does, the request is sent; if
            // not, the where-to-get view opens for that item.
            int count = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(targetCfg.item[0]);
            if (count >= targetCfg.item[1])
            {
                Singleton<BloodControl>.Instance.Request_14_54(pos);
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(targetCfg.item[0]);
            }
        }
        else
        {
            // Without a next-level config the request is sent with no item check.
            Singleton<BloodControl>.Instance.Request_14_54(pos);
        }
    }

    private void Show()
    {
        // Cleared first so a config left over from an earlier draw cannot be used when no next
        // level exists.
        targetCfg = null;
        ushort lv = Singleton<BloodMode>.Instance.GetBloodEquipEvolveLv(goods.pos);
        var curEvolveCfg = BaseDataMgr.instance.GetItem<SysBloodEvolve>(x => x.pos == pos && x.lvl == lv);
        // Configs are matched on the slot and on the level and level + 1 read from BloodMode. A
        // missing entry shows the no-data text for that side.
        var nextEvolveCfg = BaseDataMgr.instance.GetItem<SysBloodEvolve>(x => x.pos == pos && x.lvl == lv + 1);
        lab_curLv.text = "[fff5df]觉醒Lv." + lv;
        lab_nextLv.text = "[fff5df]觉醒Lv." + (lv + 1);
        // The second attribute value is divided by 100 for display, so a value of 250 shows as
        // +2.5%.
        lab_curAttr.text = curEvolveCfg != null ? string.Format("[fff5df]{0}+{1}%", PlayerConst.getPropertyNameById((PropertyConst)curEvolveCfg.attribute[0][0]), (float)curEvolveCfg.attribute[0][1] / 100) : "[fff5df]暂无";
        lab_nextAttr.text = nextEvolveCfg != null ? string.Format("[fff5df]{0}+{1}%", PlayerConst.getPropertyNameById((PropertyConst)nextEvolveCfg.attribute[0][0]), (float)nextEvolveCfg.attribute[0][1] / 100) : "[fff5df]暂无";
        ushort strenLv = Singleton<BloodMode>.Instance.GetBloodEquipStrenLv(goods.pos);
        if (nextEvolveCfg != null)
        {
            targetCfg = nextEvolveCfg;

            // The button is enabled only when the slot's enhancement level reaches the next
            // config's condition. The progress text turns green in that case.
            bool enouth = strenLv >= nextEvolveCfg.condition;
            lab_condition.text = string.Format("[fff5df]装备强化等级达到{0}级([-][{1}]{2}/{3}[-][62432b])", nextEvolveCfg.condition, enouth ? "00ff00" : "fff5df", strenLv, nextEvolveCfg.condition);
            btn_evolve.isEnabled = enouth;

            ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(temp_const);

            container.initContainer();
            container.setGoods(nextEvolveCfg.item[0], 0, true);
            container.SetBind(0);
            container.updateGoodsSprite();
            container.setTipsActive(true);
            container.spriteIcon.depth = container.spriteEffectBackground.depth + 1;
            // The cost count printed on the item is the required amount item[1], not the amount
            // held.
            container.labelNumber.text = nextEvolveCfg.item[1].ToString();
            // Depths 1004 for the icon and 1003 for the frame keep the icon above its quality
            // frame, and the arrow sprite is hidden.
            container.FindInChild<UISprite>("icon").depth = 1000 + 4;

            var go = NGUITools.FindInChild<UISprite>(container.gameObject, "jiantou");
            go.gameObject.SetActive(false);
            UISprite pzk = container.FindInChild<UISprite>("pzk");
            pzk.depth = 1000 + 3;
            pzk.SetDimensions(70, 70);
            container.FindChild("refine").SetActive(false);
            container.isEnabled = true;
            if (container.IsBroken == false)
            {
                container.setMaskColor(Color.white);
            }
        }
        else
        {
            // At the last level there is no condition text and the button is disabled.
            lab_condition.text = string.Empty;
            btn_evolve.isEnabled = false;
        }
    }
}
