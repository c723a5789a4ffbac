/*
 * Shows the total score of the equipped gear from BloodMode and plays two UI effects around it.
 * Each open loads one effect under the score label (held in Effect), calls Show to refresh the
 * score, and creates a looping effect under go_effect (held in effect). Effect is destroyed on
 * every close. The looping effect is created only if none exists and is destroyed only when the
 * view itself is destroyed. While handlers are registered, a BloodMode update with code 11 runs
 * Show again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using Assets.Scripts.com.game.module.Blood;
using com.game.consts;
using Com.Game.Module.Role;


/// <summary>
///   <para>装备属性</para>
/// </summary>
public class BloodEquipAtrrView : BaseView<BloodEquipAtrrView>
{
    GameObject go_score;
    UILabel lab_score_title;
    /// <summary>
    /// A UILabel found at go_score/score_title. It is both the parent of the score effect and the
    /// widget handed to that effect's EffectDepth.
    /// </summary>
    UILabel sp_fightBg;

    GameObject go_attr;
    GameObject temp_AttrItem;
    UILabel lab_attr_title;
    UIGrid grid_attr;

    GameObject go_effect;
    UIWidget wid_eff;

    /// <summary>
    /// Score-label effect, created by LoadFightEffect and destroyed on each close.
    /// </summary>
    GameObject Effect;
    /// <summary>
    /// Looping effect under go_effect, created by LoadEffect and destroyed only in Destroy.
    /// </summary>
    GameObject effect;

    #region Private_Methods
    public override bool IsLazyUI { get { return true; } }

    protected override void Init()
    {
        base.Init();
        go_score = FindChild("go_score");
        lab_score_title = FindInChild<UILabel>("go_score/lab_score_title");

        go_attr = FindChild("go_attr");
        temp_AttrItem = FindChild("go_attr/temp_AttrItem");
        lab_attr_title = FindInChild<UILabel>("go_attr/lab_attr_title");
        grid_attr = FindInChild<UIGrid>("go_attr/grid_attr");

        go_effect = FindChild("go_effect");
        // Found under go_effect and later handed to EffectDepth for the looping effect.
        wid_eff = NGUITools.FindInChild<UIWidget>(go_effect, "sp_eff");
        sp_fightBg = FindInChild<UILabel>("go_score/score_title");

    }

    protected override void AfterInit()
    {
        base.AfterInit();
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        lab_attr_title.text = "[62432b]属性一览";
    }

    protected override void HandleAfterOpenView()
    {
        // Both effect loaders only make a request and attach their effect in a callback, so Show
        // does not wait for either of them.
        base.HandleAfterOpenView();
        LoadFightEffect();
        Show();
        LoadEffect();
    }

    protected override void HandleBeforeCloseView()
    {
        DisposeFightEffect();
        base.HandleBeforeCloseView();
    }

    private void LoadFightEffect()
    {
        // Unity's bool conversion makes this true when the field is null or its object has been
        // destroyed, and a new effect is requested in either case.
        if (Effect == false)
        {
            AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle",
              (GameObject obj) =>
              {
                  if (obj != null)
                  {
                      // The loaded instance is renamed, parented under sp_fightBg at unit scale,
                      // and given an EffectDepth component (added only if missing) that registers
                      // sp_fightBg.
                      obj.name = "effect";
                      Effect = NGUITools.AddChild(sp_fightBg.gameObject, obj);
                      Effect.transform.localScale = Vector3.one;

                      var ed = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(Effect);
                      ed.AddLayer(sp_fightBg, "NGUI", false, 1, false);

                  }
              });
        }

    }

    /// <summary>
    /// Called from HandleBeforeCloseView. Clearing the field lets the check in LoadFightEffect pass
    /// again, so the next open loads a fresh score effect.
    /// </summary>
    private void DisposeFightEffect()
    {
        if (Effect)
        {
            GameObject.Destroy(Effect);
            Effect = null;
        }
    }

    public override void Destroy()
    {
        // The looping effect outlives ordinary closes, so it is destroyed here before the base
        // teardown.
        DisposeEffect();
        base.Destroy();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();

        Singleton<BloodMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<BloodMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only code 11 sent by BloodMode triggers Show. Other senders and codes reach only the
        // base handler.
        if (sender == Singleton<BloodMode>.Instance)
        {
            if (code == 11)
            {
                Show();
            }
        }
    }

    #region 
    class SuitInfo
    {
        public int suitId;
        public int grade;
        public List<SysSuitAttVo> list;
        public SuitInfo(int suitId, int grade, List<SysSuitAttVo> list)
        {
            this.suitId = suitId;
            this.grade = grade;
            this.list = list;
        }
    }

    private void LoadEffect()
    {
        // Created once; later opens reuse the effect already parented under go_effect.
        if (effect == null)
        {
            EffectMgr.Instance.CreateUIEffect("10458", go_effect.transform.position, null, false, (child) =>
            {
                if (child != null)
                {
                    // If the view closed before the effect arrived, the instance is destroyed
                    // instead of kept.
                    if (IsOpened)
                    {
                        effect = child;
                        NGUITools.FindInChild<EffectControler>(child, null).SetLoop(true);
                        // Looping is switched on first. The effect is then attached under
                        // go_effect with Vector3.one * 1.5 and Vector3.up * 10 passed to
                        // UtilsHelper.AddChild, and EffectDepth is given wid_eff.
                        UtilsHelper.AddChild(go_effect.transform, child.transform, true, Vector3.one * 1.5f, Vector3.up * 10);

                        Assets.Scripts.com.game.module.effect.EffectDepth ed = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(child);
                        ed.AddLayer(wid_eff, "NGUI", true, 1, false);
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(child);
                    }
                }
            });
        }
    }

    private void DisposeEffect()
    {
        if (effect != null)
        {
            UnityEngine.Object.Destroy(effect);
            effect = null;
        }
    }
    #endregion
    private List<SysEquipVo> GetBloodSuit(uint suitId)
    {
        return BaseDataMgr.instance.GetDataListByType<SysEquipVo>().FindAll(o => o.suit_id == suitId);
    }

    /// <summary>
    /// Counts equipped items whose SysEquipVo, looked up by goodsId, matches both suit_id and
    /// grade. Items with no config row are skipped. For example, if two of three equipped items are
    /// suit 5 grade 2, GetSuitNum(5, 2) returns 2. A null equip list returns 0.
    /// </summary>
    public int GetSuitNum(int suit, int grade)
    {
        int count = 0;
        var dic = Singleton<BloodMode>.Instance.equipList;
        if (dic != null)
        {
            foreach (var kvp in dic)
            {
                var equip = kvp;
                var vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(equip.goodsId);
                if (vo == null)
                {
                    continue;
                }
                if (vo.suit_id == suit && vo.grade == grade)
                {
                    count++;
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Runs on every open and on each BloodMode code 11 update. It writes BloodMode's total
    /// equipment score to the score label and hides the attribute panel.
    /// </summary>
    private void Show()
    {
        var list = Singleton<BloodMode>.Instance.equipList;

        string val = Singleton<BloodMode>.Instance.GetAllEquipScore(false).ToString();
        // The score is written as plain text, with no colour tag, unlike the other labels in this
        // view.
        lab_score_title.text = val;

        List<PCustomDataType.PKeyValue> l_suit = new List<PCustomDataType.PKeyValue>();

        // 只有要穿戴装备时才有的效果-临时关闭
        go_attr.SetActive_EX(false);

        Dictionary<string, string> ui;
    }

    private void ShowAttr(Dictionary<string, string> dic)
    {
        int index = 0;
        if (dic != null)
        {
            foreach (var kvp in dic)
            {
                Transform item;
                if (index < grid_attr.transform.childCount)
                {
                    item = grid_attr.transform.GetChild(index);
                    item.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = Instantiate(temp_AttrItem);
                    item = go.transform;
                    UtilsHelper.AddChild(grid_attr.transform, item, true);
                }
                index++;

                item.Find("lab_k").GetComponent<UILabel>().text = "[62432b]" + kvp.Key;
                item.Find("lab_v").GetComponent<UILabel>().text = "[62432b]" + kvp.Value;

            }
        }
        int childCount = grid_attr.transform.childCount;
        while (index < childCount)
        {
            grid_attr.transform.GetChild(--childCount).gameObject.SetActive_EX(false);
        }
        grid_attr.Reposition();

        if (index > 0)
        {
            lab_attr_title.text = "[62432b]" + "属性一览";
        }
        else
        {
            lab_attr_title.text = "[62432b]" + "暂无属性";
        }
    }

    private uint GetAllEquipScore(List<PCustomDataType.PGoods> list)
    {
        uint score = 0;
        if (list != null)
        {
            foreach (var equip in list)
            {
                var dic = GoodsConst.GetEquipProperty(equip);
                score += GoodsConst.CalcFightPoint(dic);
            }
        }
        return score;
    }
    #endregion
}
