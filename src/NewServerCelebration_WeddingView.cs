/*
 * Shows a wedding-celebration activity: a card for the title given as the activity reward, the
 * activity countdown, and a scrolling ranking of couples. Reward and rank data come from
 * NewServerActivityMode. ShowAward and ShowRankList draw them on open and again when dataUpdated
 * reports code 17, and on that refresh the list keeps its scroll position. The card's single
 * button either claims the reward through NewServerActivityControl or opens MarryView. ShowAward
 * sets the button's label and enabled state from the same ShowTip check the click handler uses.
 * When the title is drawn as an effect, the spawned object is held in go_effect, and ClearEff
 * removes it on close or when the title is drawn another way.
 */
using Assets.Scripts.com.game.module.effect;
using com.game.consts;
using com.game.data;
using com.game.Public.Rules;
using com.game.manager;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.module.marry;

public class NewServerCelebration_WeddingView : BaseView<NewServerCelebration_WeddingView>
{
    private UITexture tex_title;//标题
    private UILabel lab_endTime;//结束时间

    private GameObject go_card;//卡牌显示区域
    private Button btn_gotoMarry;//前往结婚按钮
    private UILabel lab_card_title;//称号描述
    private UILabel lab_card_num;//卡牌数量
    private UILabel lab_card_scroe;//卡牌积分

    private GameObject go_rank;//排行榜区域
    private UILabel lab_rank;//当前排名
    private UILabel lab_desc;//排行榜表头
    private UILabel lab_marryObj;//大婚对象

    private GameObject temp_rank;//排行榜子项
    private GameObject go_list;//列表
    private UIScrollView sv_rank;
    private UIGrid grid_rank;

    private UITexture tex_bg;
    private UILabel lab_title;
    private UISprite sp_title;

    private GameObject go_effPos;
    /// <summary>
    /// The spawned title effect, assigned only in the creation callback. ClearEff removes it and
    /// nulls it so that ShowAward can create a new one.
    /// </summary>
    private GameObject go_effect;

    public override int panelID { get { return (int)ViewName.CelebrationForWedding; } }

    protected override void Init()
    {
        base.Init();
        tex_title = FindInChild<UITexture>("tex_title");
        lab_endTime = FindInChild<UILabel>("time/lab_endTime");

        go_card = FindChild("go_card");
        btn_gotoMarry = FindInChild<Button>("go_card/btn_gotoMarry");
        btn_gotoMarry.onClick = OnMarryBtnClick;
        lab_card_title = FindInChild<UILabel>("go_card/lab_card_title");
        lab_card_num = FindInChild<UILabel>("go_card/lab_card_num");
        lab_card_scroe = FindInChild<UILabel>("go_card/lab_card_scroe");

        go_rank = FindChild("go_rank");
        lab_rank = FindInChild<UILabel>("go_rank/lab_rank");
        lab_desc = FindInChild<UILabel>("go_rank/lab_desc");
        lab_marryObj = FindInChild<UILabel>("go_rank/lab_marryObj");

        temp_rank = FindChild("go_rank/temp_rank");
        go_list = FindChild("go_rank/go_list");
        sv_rank = FindInChild<UIScrollView>("go_rank/go_list/sv_rank");
        grid_rank = FindInChild<UIGrid>("go_rank/go_list/sv_rank/grid_rank");

        lab_title = FindInChild<UILabel>("go_card/lab_title");
        sp_title = FindInChild<UISprite>("go_card/sp_title");
        go_effPos = FindChild("go_card/go_effect");
        tex_bg = FindInChild<UITexture>("go_card/tex_bg");

        // Dragging is turned off while every row fits inside the scroll view.
        sv_rank.disableDragIfFits = true;
    }

    private float timer = 0;

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        timer = Time.realtimeSinceStartup;
        ShowCD();
        ShowAward();
        ShowRankList();
    }

    protected override void HandleBeforeCloseView()
    {
        // The title effect is removed on every close, and ShowAward spawns it again on the next
        // open.
        ClearEff();
        timer = 0;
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
        // Code 17 refreshes both the card and the ranks. Passing false leaves the list where the
        // player scrolled it.
        if (code == 17)
        {
            ShowAward();
            ShowRankList(false);
        }
    }

    void ShowCD()
    {
        int cd = Singleton<NewServerActivityMode>.Instance.CD((uint)panelID);
        lab_endTime.text = TimeUtil.GetTimeDdHhmmss(cd);
    }

    public override void Update()
    {
        base.Update();
        if (Time.realtimeSinceStartup - 1 > timer)
        {
            timer = Time.realtimeSinceStartup;
            ShowCD();
        }
    }

    void OnMarryBtnClick(GameObject go)
    {
        // When ShowTip holds, ShowAward labels the button as a reward claim and this click sends
        // Request_29_130. Otherwise an unmarried player is sent to MarryView, and a married player
        // gets nothing, which matches the disabled states set in ShowAward.
        if (Singleton<NewServerActivityMode>.Instance.ShowTip((uint)panelID))
            Singleton<NewServerActivityControl>.Instance.Request_29_130();
        else if (!MeVo.instance.IsMarry)
            Singleton<MarryView>.Instance.OpenView();
    }

    void ClearEff()
    {
        if (go_effect != null)
        {
            // The effect is removed by its object name.
            EffectMgr.Instance.RemoveEffect(go_effect.name, true);
            go_effect = null;
        }
    }

    void ShowAward()
    {
        // The title comes from the reward goods. Only an item whose type and subtype mark it as a
        // title item is used, and its other field must parse as a title ID. Any other case leaves
        // tvo null and blanks the card.
        PCustomDataType.PGoodsSimple goods = Singleton<NewServerActivityMode>.Instance.GetMarryAward();
        SysTitleVo tvo = null;
        if (goods != null)
        {
            SysItemVo itemvo = BaseDataMgr.instance.getGoodsVo(goods.id);
            if (itemvo != null && itemvo.type == (byte)eGoodsType.ItemType && itemvo.subtype == (byte)eGoodsSubType.TitleItemType)
            {
                uint titleID = 0;
                if (uint.TryParse(itemvo.other, out titleID))
                    tvo = BaseDataMgr.instance.GetDataById<SysTitleVo>(titleID);
            }
        }
        if (tvo != null)
        {
            // The bracketed hex prefixes are NGUI colour codes for the label text.
            lab_card_title.text = "[96612d]" + tvo.name;
            lab_card_scroe.text = "[62432D]" + tvo.desc;
            lab_card_num.text = string.Empty;
            // res_type chooses how the title is drawn: 1 as coloured text, 2 as a TitleIcon-atlas
            // sprite named by res_id, and any other value as a UI effect named by res_id.
            if (tvo.res_type == 1)
            {
                lab_title.text = tvo.name;
                // The first three entries of the colour array are used as red, green and blue,
                // with full alpha.
                lab_title.color = new Color32((byte)tvo.color[0],(byte)tvo.color[1],(byte)tvo.color[2],255);
                sp_title.spriteName = string.Empty;
                ClearEff();
            }
            else if (tvo.res_type == 2)
            {
                lab_title.text = string.Empty;
                sp_title.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("TitleIcon");
                sp_title.spriteName = tvo.res_id.ToString();
                ClearEff();
            }
            else
            {
                lab_title.text = string.Empty;
                sp_title.spriteName = string.Empty;
                // An effect already on screen is kept rather than spawned again.
                if (go_effect == null)
                {
                    // Creation completes in a callback. The callback parents the effect under
                    // go_effPos, resets its scale and offset, sets it to loop, and adds an
                    // EffectDepth layered against tex_bg so that it draws in order with the card
                    // background.
                    EffectMgr.Instance.CreateUIEffect(tvo.res_id.ToString(), go_effPos.transform.position, null, false, (GameObject child) =>
                    {
                        if (child != null)
                        {
                            NGUITools.FindInChild<EffectControler>(child).SetLoop(true);
                            go_effect = child;
                            child.transform.parent = go_effPos.transform;
                            child.transform.localScale = Vector3.one;
                            child.transform.localPosition = Vector3.zero;
                            Assets.Scripts.com.game.module.effect.EffectDepth eff = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(child);
                            eff.AddLayer(tex_bg.GetComponent<UIWidget>(), "NGUI", true, 1);
                        }
                    });
                }
            }
        }
        else
        {
            lab_card_title.text = string.Empty;
            lab_card_scroe.text = string.Empty;
            lab_card_num.text = string.Empty;
            lab_title.text = string.Empty;
            sp_title.spriteName = string.Empty;
            ClearEff();
        }

        // Button states, in order: a claimable reward enables a claim label; status 2 disables the
        // button as already claimed; otherwise a married player sees a disabled "not reached"
        // label and an unmarried player an enabled "go to marry" label.
        if (Singleton<NewServerActivityMode>.Instance.ShowTip((uint)panelID))
        {
            btn_gotoMarry.isEnabled = true;
            btn_gotoMarry.label.text = "[fff6c7]领取奖励";
        }
        else
        {
            int status = Singleton<NewServerActivityMode>.Instance.GetMarryAwardState();
            if (status == 2)
            {
                btn_gotoMarry.isEnabled = false;
                btn_gotoMarry.label.text = "[fff6c7]已领取";
            }
            else
            {
                if (MeVo.instance.IsMarry)
                {
                    btn_gotoMarry.isEnabled = false;
                    btn_gotoMarry.label.text = "[fff6c7]未达成";
                }
                else
                {
                    btn_gotoMarry.isEnabled = true;
                    btn_gotoMarry.label.text = "[fff6c7]前往结婚";
                }
            }
        }
    }

    void ShowRankList(bool restSV = true)
    {
        // A full redraw snaps the list back to its start, and data refreshes skip this step.
        if (restSV)
            ExtendUtils._Reset_(sv_rank, Vector3.zero);
        int index = 0;

        List<PCustomDataType.PActMarryRank> list = Singleton<NewServerActivityMode>.Instance.GetMarryRankList();
        if (list != null)
        {
            int oddEven = 0;
            foreach (var item in list)
            {
                Transform temp;
                // Existing rows are reused in order. New ones are cloned from temp_rank only when
                // the grid has fewer children than entries.
                if (index < grid_rank.transform.childCount)
                {
                    temp = grid_rank.transform.GetChild(index);
                    ExtendUtils.SetActive_EX(temp.gameObject, true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_rank);
                    temp = go.transform;
                    UtilsHelper.AddChild(grid_rank.transform, temp, true);
                }
                index++;
                // oddEven is 1 for the first row, so backgrounds alternate starting with
                // "wmhl_diban_3", then "wmhl_diban_4".
                oddEven++;

                // Ranks 1 to 3 show a medal sprite with empty rank text. Other positions show no
                // sprite and their number, both chosen by the two helpers below.
                NGUITools.FindInChild<UISprite>(temp.gameObject, "sp_rank").spriteName = GetRankSpName(item.pos);
                NGUITools.FindInChild<UILabel>(temp.gameObject, "lab_rank").text = "[73230e]" + GetRank(item.pos);
                NGUITools.FindInChild<UILabel>(temp.gameObject, "lab_name").text = string.Format("[73230e]{0}&{1}", item.nameA, item.nameB);
                temp.GetComponent<UISprite>().spriteName =  oddEven % 2 == 0 ? "wmhl_diban_4" : "wmhl_diban_3";
            }
        }
        // With no entries, the header shows a placeholder saying the place is still open.
        lab_desc.text = index > 0 ? string.Empty : "[73230e]虚位以待";
        // Rows left over from an earlier, longer list are hidden from the end down, and then the
        // grid is laid out again.
        int end = grid_rank.transform.childCount;
        while (index < end)
        {
            ExtendUtils.SetActive_EX(grid_rank.transform.GetChild(--end).gameObject, false);
        }
        grid_rank.Reposition();
    }

    string GetRankSpName(int rank)
    {
        switch (rank)
        {
            case 1:
                return "icon_LVone";
            case 2:
                return "icon_LVtwo";
            case 3:
                return "icon_LVthree";
            default:
                return string.Empty;
        }
    }
    string GetRank(int rank)
    {
        switch (rank)
        {
            case 1:
            case 2:
            case 3:
                return string.Empty;
            default:
                return rank + "";
        }
    }
}
