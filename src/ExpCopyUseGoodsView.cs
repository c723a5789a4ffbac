/*
 * Shows two consumable goods as rows, each with an icon, a quality-coloured name, the number held
 * and a use button. Init builds both rows once and fills lab_exp1 and lab_exp2. DataUpdated later
 * rewrites only those two labels when GoodsMode reports UPDATE_GOODS, so Init must have run before
 * that handler fires. A use click reads the inventory again and first asks for confirmation if the
 * player has global buff 400100. It then uses the goods or opens the guide on how to get them.
 */
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;
using Com.Game.Module.Buff;
using Com.Game.Module.Role;
using PCustomDataType;
using System;
using System.Collections.Generic;
using UnityEngine;
class ExpCopyUseGoodsView : BaseView<ExpCopyUseGoodsView>
{
    private string str;
    private bool first = true;
    public override string url
    {
        get { return "UI/ExpCopy/ExpCopyUseGoodsView.assetbundle"; }
    }
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }
    //关闭时候是否销毁. true:销毁 false:隐藏
    public override bool isDestroy
    {
        get { return true; }
    }
    public override bool IsShowMoney
    {
        get { return true; }
    }
    private GameObject exp;

    /// <summary>
    /// Item ids of the two rows: goodsId_one fills item1 and goodsId_half fills item2. Every
    /// lookup, use and guide call for a row reads the same field, so changing an id moves the whole
    /// row to another item.
    /// </summary>
    uint goodsId_half = 100049;
    uint goodsId_one = 100050;
    ItemContainer ic1;
    ItemContainer ic2;
    UILabel lab_exp1;
    UILabel lab_exp2;
    public void OpenView(GuWuVO vo, string str)
    {
        this.str = str;
        OpenView();
    }
    protected override void Init()
    {
        FindInChild<Button>("btn_close").onClick = (p) =>
        {
            CloseView();
        };
        exp = FindChild("exp");
        // AddMissingComponent reuses an ItemContainer already on the icon node or adds one.
        // setGoods is given the id before updateGoodsSprite redraws the icon.
        ic1 = FindChild("exp/Grid/item1/ic").AddMissingComponent<ItemContainer>().initContainer();
        ic1.setGoods(goodsId_one, 0, true);
        ic1.updateGoodsSprite();
        UILabel name1 = FindInChild<UILabel>("exp/Grid/item1/name");
        SysItemVo itemCfg1 = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId_one);
        // ConvertColorFormat returns a format string with a {0} slot wrapped in the quality
        // colour, and string.Format puts the configured name into that slot.
        String qualityColor1 = com.game.consts.GoodsConst.ConvertColorFormat(itemCfg1.color, true);
        name1.text = string.Format(qualityColor1, itemCfg1.name);

        lab_exp1 = FindInChild<UILabel>("exp/Grid/item1/num");
        PGoods pGoods1 = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_one);
        // A missing PGoods counts as none held. The label reads the count over 1: 3 held gives 3/1
        // in one colour, and 0 gives 0/1 in another.
        int has1 = (pGoods1 != null) ? pGoods1.count : 0;
        if (has1 > 0)
        {
            lab_exp1.text = string.Format("[09C600]{0}[-][5b3818]/1[-]", has1);
        }
        else
        {
            lab_exp1.text = string.Format("[62432b]{0}[-][5b3818]/1[-]", has1);
        }
        FindInChild<Button>("exp/Grid/item1/btn_use").onClick = (u) =>
        {
            // Buffs are collected fresh on every click, so a buff gained or lost while the view is
            // open is taken into account.
            List<BuffData> buffs = MeVo.instance.FindtBuffAll(e => VoUtils.IsGlobalBuff(e.pBuff));
            BuffData buff3 = buffs.Find(o => o.id == 400100);
            // With buff 400100 present, the use step runs only from the OK callback of the
            // GoodsUseView_700 alert.
            if (buff3 != null)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsUseView_700"),
                    "OK_CANCEL",
                () =>
                {
                    // The count is read again inside the callback rather than taken from Init,
                    // because the inventory may have changed while the alert was open.
                    PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_one);
                    if (pGoods != null && pGoods.count > 0)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(pGoods.id, string.Empty);
                    }
                    else
                    {
                        // With nothing to use, the guide view for this id opens and no use request
                        // is sent.
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId_one);
                    }
                }, 0, NGUIText.Alignment.Automatic);
            }
            else
            {
                // The same use-or-guide step as the confirmed path, run at once when the buff is
                // absent.
                PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_one);
                if (pGoods != null && pGoods.count > 0)
                {
                    Singleton<GoodsControl>.Instance.UseGoods(pGoods.id, string.Empty);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId_one);
                }
            }
        };

        ic2 = FindChild("exp/Grid/item2/ic").AddMissingComponent<ItemContainer>().initContainer();
        ic2.setGoods(goodsId_half, 0, true);
        ic2.updateGoodsSprite();
        UILabel name2 = FindInChild<UILabel>("exp/Grid/item2/name");
        SysItemVo itemCfg2 = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId_half);
        String qualityColor2 = com.game.consts.GoodsConst.ConvertColorFormat(itemCfg2.color, true);
        name2.text = string.Format(qualityColor2, itemCfg2.name);

        lab_exp2 = FindInChild<UILabel>("exp/Grid/item2/num");
        PGoods pGoods2 = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_half);
        int has2 = (pGoods2 != null) ? pGoods2.count : 0;
        if (has2 > 0)
        {
            lab_exp2.text = string.Format("[09C600]{0}[-][5b3818]/1[-]", has2);
        }
        else
        {
            lab_exp2.text = string.Format("[FF001E]{0}[-][5b3818]/1[-]", has2);
        }
        // Mirrors the item1 handler for goodsId_half, including the buff 400100 confirmation.
        FindInChild<Button>("exp/Grid/item2/btn_use").onClick = (u) =>
        {
            List<BuffData> buffs = MeVo.instance.FindtBuffAll(e => VoUtils.IsGlobalBuff(e.pBuff));
            BuffData buff3 = buffs.Find(o => o.id == 400100);
            if (buff3 != null)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsUseView_700"),
                    "OK_CANCEL",
                () =>
                {
                    PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_half);
                    if (pGoods != null && pGoods.count > 0)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(pGoods.id, string.Empty);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId_half);
                    }
                }, 0, NGUIText.Alignment.Automatic);
            }
            else
            {
                PGoods pGoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_half);
                if (pGoods != null && pGoods.count > 0)
                {
                    Singleton<GoodsControl>.Instance.UseGoods(pGoods.id, string.Empty);
                }
                else
                {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId_half);
                }
            }
        };
    }
    protected override void HandleAfterOpenView()
    {

    }
    /// <summary>
    /// Subscribed here and removed in CancelUpdateHandler. Keep the two paired so DataUpdated is
    /// not left attached to the GoodsMode singleton after the view is destroyed.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
    }
    public override void CancelUpdateHandler()
    {
        Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
    }
    public override void DataUpdated(object sender, int code)
    {
        // Other senders and other codes are ignored. A goods update rewrites both count labels in
        // the count-over-1 format.
        if (sender == Singleton<GoodsMode>.Instance)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                PGoods pGoods1 = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_one);
                int has1 = (pGoods1 != null) ? pGoods1.count : 0;
                if (has1 > 0)
                {
                    lab_exp1.text = string.Format("[09C600]{0}[-][5b3818]/1[-]", has1);
                }
                else
                {
                    lab_exp1.text = string.Format("[FF001E]{0}[-][5b3818]/1[-]", has1);
                }
                PGoods pGoods2 = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(goodsId_half);
                int has2 = (pGoods2 != null) ? pGoods2.count : 0;
                if (has2 > 0)
                {
                    lab_exp2.text = string.Format("[09C600]{0}[-][5b3818]/1[-]", has2);
                }
                else
                {
                    lab_exp2.text = string.Format("[FF001E]{0}[-][5b3818]/1[-]", has2);
                }
            }
        }
    }
}
