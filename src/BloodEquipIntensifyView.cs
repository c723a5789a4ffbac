/*
 * Shows the strengthen and awaken panel for one blood-equipment slot, held in curPos. Show first
 * checks whether the slot is unlocked. If it is, the panel shows the worn item, its strengthen
 * level, the current and next attribute, the cost, and the awaken block. If it is not, the "none"
 * panel is shown instead. Show stores the next level's config in targetCfg, and the strengthen
 * click handler uses it for its cost check. The panel redraws when BloodMode raises code 4368, and
 * Update toggles the hd marker every frame.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.Role.Goods;

public class BloodEquipIntensifyView : BaseView<BloodEquipIntensifyView>
{
    GameObject go_root;
    GameObject temp_equip;
    UILabel lab_equipName;
    UILabel lab_equipIntenLv;
    GameObject go_can;
    GameObject go_attr;
    UILabel lab_attrCur;
    UILabel lab_attrNext;
    GameObject go_attrMax;
    UILabel lab_attrMax;
    Button btn_Intensify;
    GameObject go_evolve;
    UILabel lab_evolveLv;
    Button btn_evolve;
    UILabel lab_evolveAttr;
    GameObject go_const;
    UILabel lab_constNum;
    UISprite sp_constIcon;
    GameObject go_none;
    UILabel lab_none;
    GameObject temp_none;
    UILabel lab_pos;
    /// <summary>
    /// Child "hhhd" of the strengthen button. It is hidden in Init and driven by Update.
    /// </summary>
    GameObject hd;

    byte curPos;

    /// <summary>
    /// Next strengthen level's config. Show sets it only when a next level exists and resets it on
    /// every call; closing the view clears it.
    /// </summary>
    SysBloodEnhance targetCfg;

    public override bool IsLazyUI { get { return true; } }


    protected override void Init()
    {
        base.Init();
        go_root = FindChild("go_root");
        temp_equip = FindChild("go_root/temp_equip");
        lab_equipName = FindInChild<UILabel>("go_root/lab_equipName");
        lab_equipIntenLv = FindInChild<UILabel>("go_root/lab_equipIntenLv");
        go_can = FindChild("go_root/go_can");
        go_attr = FindChild("go_root/go_can/go_attr");
        lab_attrCur = FindInChild<UILabel>("go_root/go_can/go_attr/lab_attrCur");
        lab_attrNext = FindInChild<UILabel>("go_root/go_can/go_attr/lab_attrNext");
        go_attrMax = FindChild("go_root/go_can/go_attrMax");
        lab_attrMax = FindInChild<UILabel>("go_root/go_can/go_attrMax/lab_attrMax");
        btn_Intensify = FindInChild<Button>("go_root/go_can/btn_Intensify");
        hd = btn_Intensify.FindChild("hhhd");
        hd.SetActive_EX(false);
        go_evolve = FindChild("go_root/go_can/go_evolve");
        lab_evolveLv = FindInChild<UILabel>("go_root/go_can/go_evolve/lab_evolveLv");
        btn_evolve = FindInChild<Button>("go_root/go_can/go_evolve/btn_evolve");
        lab_evolveAttr = FindInChild<UILabel>("go_root/go_can/go_evolve/lab_evolveAttr");
        go_const = FindChild("go_root/go_can/go_const");
        lab_constNum = FindInChild<UILabel>("go_root/go_can/go_const/Sprite/lab_constNum");
        sp_constIcon = FindInChild<UISprite>("go_root/go_can/go_const/Sprite/sp_constIcon");
        go_none = FindChild("go_none");
        lab_none = go_none.FindInChild<UILabel>("lab_none");
        temp_none = go_none.FindChild("temp_none");
        lab_pos = go_none.FindInChild<UILabel>("lab_pos");
    }
    protected override void AfterInit()
    {
        base.AfterInit();
        btn_Intensify.onClick = OnIntensifyBtnClick;
        btn_evolve.onClick = OnVeolveBtnClick;
    }
    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        // Default text for lab_none; Show overwrites it whenever the locked panel is displayed.
        lab_none.text = "[ffffff]该部位暂未开启";
    }
    public void OpenView(byte pos)
    {
        curPos = pos;
        OpenView();
    }
    public void UpdatePos(byte pos)
    {
        curPos = pos;
        Show(curPos);
    }
    /// <summary>
    /// Returns the first equipped goods whose pos matches, or null when the list is null or has no
    /// match.
    /// </summary>
    PCustomDataType.PGoods Get(byte pos)
    {
        var list = BloodMode.Instance.equipList;
        if (list != null)
        {
            return list.Find(x => x.pos == pos);
        }
        return null;
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show(curPos);
    }
    public override void Update()
    {
        // curPos is 0 after close, so the marker shows only for an open slot where BloodMode
        // reports that strengthening is possible.
        hd.SetActive_EX(curPos > 0 && BloodMode.Instance.CanStenByPos(curPos));
    }
    protected override void HandleBeforeCloseView()
    {
        // Clearing both values stops a later Update or click from acting on the slot that was just
        // closed.
        targetCfg = null;
        curPos = 0;
        base.HandleBeforeCloseView();
    }
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        BloodMode.Instance.dataUpdated += DataUpdated;
    }
    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        BloodMode.Instance.dataUpdated -= DataUpdated;
    }
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == BloodMode.Instance && code == 4368)
        {
            Show(curPos);
        }
    }
    void OnIntensifyBtnClick(GameObject go)
    {
        // When there is no next-level config, the request is sent with no bag check.
        if (targetCfg != null)
        {
            if (GoodsMode.Instance.getGoodsCountInBag(targetCfg.item) >= targetCfg.num)
            {
                BloodControl.Instance.Request_14_53(curPos);
            }
            else
            {
                GoodsGuideToGetView.Instance.OpenTheView(targetCfg.item);
            }
        } else
        {
            BloodControl.Instance.Request_14_53(curPos);
        }
    }
    void OnVeolveBtnClick(GameObject go)
    {
        // The evolve view opens only below the maximum awaken level; at the maximum an error
        // message is shown instead.
        if (!BloodMode.Instance.IsBloodEquipEvolveMaxLv(curPos))
        {
            BloodEquipEvolveView.Instance.OpenView(curPos);
        }
        else
        {
            com.game.Public.Message.MessageManager.ShowError("已经觉醒到最大等级，无需进化");
        }
    }
    /// <summary>
    /// Looks up the activation config keyed by slot and asks BloodRuinMode whether its id is
    /// passed. A missing config counts as not passed.
    /// </summary>
    bool IsPassed(byte pos)
    {
        var temp = BaseDataMgr.instance.GetDataById<SysBloodActivate>(pos);
        return temp != null ? Assets.Scripts.com.game.module.BloodRuin.BloodRuinMode.Instance.IsPassed(temp.id) : false;
    }
    void Show(byte pos)
    {
        // Reset first so a config left from another slot or level is never used by the click
        // handler.
        targetCfg = null;
        if (IsPassed(pos))
        {
            go_root.SetActive_EX(true);
            go_none.SetActive_EX(false);
            var goods = Get(pos);
            ShowEquipInfo(goods);
            NGUITools.FindInChild<UISprite>(temp_equip, "pos").spriteName = VoUtils.GetEquipPosIcon(pos);
            lab_equipName.text = GoodsConst.GetEquipNameByPos(pos);
            lab_equipIntenLv.text = "[129f31]+" + BloodMode.Instance.GetBloodEquipStrenLv(pos);
            var isMaxLv = BloodMode.Instance.IsBloodEquipIntensifyMaxLv(pos);
            // At maximum level, the next-attribute row, cost and button are hidden, and the first
            // attribute of the current config is shown instead.
            if (isMaxLv)
            {
                go_attr.SetActive_EX(false);
                go_attrMax.SetActive_EX(true);
                go_const.SetActive_EX(false);
                btn_Intensify.gameObject.SetActive_EX(false);
                var temp = BloodMode.Instance.GetBloodEquipIntensifyCfg(pos);
                lab_attrMax.text = temp != null ? string.Format("[fff5df]{0}:{1}", PlayerConst.getPropertyNameById((PropertyConst)temp.attribute[0][0]), temp.attribute[0][1]) : string.Empty;
            }
            else
            {
                go_attr.SetActive_EX(true);
                go_attrMax.SetActive_EX(false);
                // The cost and the button appear only when something is worn in the slot.
                go_const.SetActive_EX(goods != null);
                btn_Intensify.gameObject.SetActive_EX(goods != null);
                var lv = BloodMode.Instance.GetBloodEquipStrenLv(pos);
                // Level lv gives the current row and lv + 1 gives the next. For example, level 3
                // looks up levels 3 and 4, and a missing row shows the placeholder text.
                var curCfg = BaseDataMgr.instance.GetItem<SysBloodEnhance>(x => x.lvl == lv && x.pos == pos);
                var nextCfg = BaseDataMgr.instance.GetItem<SysBloodEnhance>(x => x.lvl == lv + 1 && x.pos == pos);
                lab_attrCur.text = curCfg != null ? string.Format("[d1834f]{0} [ffdb79]{1}", PlayerConst.getPropertyNameById((PropertyConst)curCfg.attribute[0][0]), curCfg.attribute[0][1]) : "[fff5df]暂无";
                lab_attrNext.text = nextCfg != null ? string.Format("[d1834f]{0} [ffdb79]{1}", PlayerConst.getPropertyNameById((PropertyConst)nextCfg.attribute[0][0]), nextCfg.attribute[0][1]) : "[fff5df]暂无";
                if (nextCfg != null)
                {
                    var sysItem = BaseDataMgr.instance.GetDataById<SysItemVo>(nextCfg.item);
                    sp_constIcon.SetItemIcon(sysItem != null ? sysItem.icon : 0);
                    targetCfg = nextCfg;
                    var ownedCount = GoodsMode.Instance.GetGoodsNum(nextCfg.item);
                    // The cost turns red when the amount owned is below the amount required. For
                    // example, 2 owned against 5 needed gives "[ff0000]2/5".
                    lab_constNum.text = string.Format("{0}{1}/{2}", ownedCount >= nextCfg.num ? "[fff5df]" : "[ff0000]", ownedCount, nextCfg.num);
                }
                else
                {
                    sp_constIcon.spriteName = null;
                    lab_constNum.text = string.Empty;
                }
            }
            var evolveLv = BloodMode.Instance.GetBloodEquipEvolveLv(pos);
            // Before any awakening, the block shows only when a level-1 awaken config exists, the
            // strengthen level has reached its condition, and goods are worn. After awakening, it
            // shows whenever goods are worn.
            if (evolveLv <= 0)
            {
                var strenLv = BloodMode.Instance.GetBloodEquipStrenLv(pos);
                var evolveCfg = BaseDataMgr.instance.GetItem<SysBloodEvolve>(x => x.pos == pos && x.lvl == 1);
                if (evolveCfg != null && strenLv >= evolveCfg.condition)
                {
                    go_evolve.SetActive_EX(goods != null);
                }
                else
                {
                    go_evolve.SetActive_EX(false);
                }
            } else
            {
                go_evolve.SetActive_EX(goods != null);
            }
            // Level 0 is raised to 1 so an unawakened slot previews the level-1 awaken config and
            // its label reads Lv.1.
            evolveLv = (ushort)(evolveLv <= 0 ? 1 : evolveLv);
            var cfg = BaseDataMgr.instance.GetItem<SysBloodEvolve>(x => x.pos == pos && x.lvl == evolveLv);
            if (cfg != null)
            {
                lab_evolveLv.text = "[402d27]觉醒\nLv." + evolveLv;
                // The configured value is divided by 100 to show a percentage. For example, 250 is
                // shown as +2.5%.
                lab_evolveAttr.text = string.Format("[fff5df]{0}+{1}%", PlayerConst.getPropertyNameById((PropertyConst)cfg.attribute[0][0]), cfg.attribute[0][1]/100f);
            }
            else
            {
                lab_evolveLv.text = "[402d27]觉醒\nLv." + evolveLv;
                lab_evolveAttr.text = string.Empty;
            }
        }
        else
        {
            lab_none.text = IsPassed(pos) ? "[fff5df]暂未佩戴" : "[fff5df]该部位暂未开启";
            lab_pos.text = "[fff5df]" + GoodsConst.GetEquipNameByPos(pos);
            // Swaps in the "none" panel, showing the slot's name and position icon.
            go_root.SetActive_EX(false);
            go_none.SetActive_EX(true);
            NGUITools.FindInChild<UISprite>(temp_none, "pos").spriteName = VoUtils.GetEquipPosIcon(pos);
        }
    }
    /// <summary>
    /// With goods, the container shows that goods id and instance. Without goods, it is set to
    /// goods id 1 with instance 0 and GoodsInfo is cleared. The icon depth is then fixed at 1004,
    /// and the mask is reset to white unless the item is broken.
    /// </summary>
    void ShowEquipInfo(PCustomDataType.PGoods goods)
    {
        var item = temp_equip.AddMissingComponent<ItemContainer>();
        item.initContainer();
        if (goods != null)
        {
            item.setGoods(goods.goodsId, goods.id, true);
            item.GoodsInfo = goods;
        }
        else
        {
            item.setGoods(1, 0, true);
            item.GoodsInfo = null;
        }
        item.SetBind(0);
        item.updateGoodsSprite();
        item.FindInChild<UISprite>("icon").depth = 1004;
        if (!item.IsBroken) item.setMaskColor(Color.white);
    }
}
