/*
 * Shows a post-fight damage comparison between the local player and an opponent, then quits the
 * copy through CopyMode.ApplyQuitCopy when the close button is pressed or a ten-second countdown
 * runs out. A caller passes the opponent and the result to OpenView(DisplayVo, bool), which stores
 * them before opening. HandleAfterOpenView then sets the result sprite, fills both grids and
 * starts the timer that Update counts down. UpdateValue adds each side's pet Att and Def to its
 * own, and SetPlayer shows each row's share of its own side's totals. Closing clears the local
 * player's SoloMapPetList.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;

public class DamageinfoView : BaseView<DamageinfoView>
{
    private Button btn_close;

    private UIGrid gri_left;
    private UIGrid gri_right;
    private UISprite sp_rest;
    public override string url
    {
        get
        {
            return "UI/Settlement/DamageinfoView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    public override bool IsCloseCantrol
    {
        get
        {
            return false;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    protected override void Init()
    {
        base.Init();

        // Child paths must match the prefab loaded from url.
        btn_close = FindInChild<Button>("btn_close");
        gri_left = FindInChild<UIGrid>("Left/list");
        gri_right = FindInChild<UIGrid>("Right/list");

        sp_rest = FindInChild<UISprite>("bg/sp_rest");
        // lab_cd is written only by ShowCD, so the countdown label keeps its prefab text until the
        // first tick.
        lab_cd = FindInChild<UILabel>("lab_cd");
    }


    protected override void AfterInit()
    {
        base.AfterInit();

        btn_close.onClick = OnCloseBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // ShowRest and UpdateValue read isWin and vsPlayerAttr, so OpenView(DisplayVo, bool) must
        // have set them before this runs.
        ShowRest();
        UpdateValue();
        // Starting timer here puts the first tick one second after opening. num counts the seconds
        // left, so the label first reads 9 and the view closes itself on the tenth tick.
        timer=Time.realtimeSinceStartup;
        num=10;
    }

    protected override void HandleBeforeCloseView()
    {
        // UpdateValue counted this pet list in the local totals; clearing it means a later opening
        // only counts pets added after this close.
        MeVo.instance.SoloMapPetList.Clear();
        base.HandleBeforeCloseView();
    }
    #region 注册更新
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
    }
    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }
    #endregion

    #region 本类函数
    /// <summary>
    /// Opponent and result for the current opening; set only through OpenView(DisplayVo, bool).
    /// </summary>
    DisplayVo vsPlayerAttr;
    bool isWin;
    public void OpenView(DisplayVo vsPlayerAttr,bool isWin)
    {
        this.vsPlayerAttr = vsPlayerAttr;
        this.isWin = isWin;
        OpenView();
    }
    /// <summary>
    /// Totals are per side. For example, a player with Att 300 and one pet with Att 100 gives meAtt
    /// 400, which SetPlayer then treats as the 100% mark for that side's rows.
    /// </summary>
    private void UpdateValue()
    {
        double meAtt = MeVo.instance.CacheDamageVo.Att;
        double meDef = MeVo.instance.CacheDamageVo.Def;
        double vsAtt = vsPlayerAttr.CacheDamageVo.Att;
        double vsDef = vsPlayerAttr.CacheDamageVo.Def;

        // A null list is replaced by an empty one so the loop here and the Count in SetPlayer can
        // run.
        if (MeVo.instance.SoloMapPetList == null)
        {
            MeVo.instance.SoloMapPetList = new List<PetVo>();
        }
        for (int i = 0; i < MeVo.instance.SoloMapPetList.Count; i++)
		{
            PetVo pet = MeVo.instance.SoloMapPetList[i];
            meAtt += pet.CacheDamageVo.Att;
            meDef += pet.CacheDamageVo.Def;
		}

        // Only a PlayerVo opponent carries pets; any other DisplayVo, such as a MonsterVo, is
        // totalled from its own CacheDamageVo alone.
        if (vsPlayerAttr is PlayerVo)
        {
            if ((vsPlayerAttr as PlayerVo).SoloMapPetList == null)
            {
                (vsPlayerAttr as PlayerVo).SoloMapPetList = new List<PetVo>();
            }
            for (int i = 0; i < (vsPlayerAttr as PlayerVo).SoloMapPetList.Count; i++)
            {
                PetVo pet = (vsPlayerAttr as PlayerVo).SoloMapPetList[i];
                vsAtt += pet.CacheDamageVo.Att;
                vsDef += pet.CacheDamageVo.Def;
            }
        }
        SetPlayer(meAtt, meDef, MeVo.instance, gri_left);
        SetPlayer(vsAtt, vsDef, DamageinfoView.Instance.vsPlayerAttr, gri_right);
    }

    private void SetPlayer(double maxAtt,double maxDef,DisplayVo vo, UIGrid grid)
    {
        // One grid item per pet plus one for the owner, so a non-player side gets a single row.
        // Item 0 is the owner and item i is pet i - 1.
        List<GameObject> goList = VoUtils.GetGameObjList(grid, (vo is PlayerVo ? (vo as PlayerVo).SoloMapPetList.Count : 0) + 1);
        for (int i = 0; i < goList.Count; i++)
        {
            if (i == 0)
            {
                // The owner's icon comes from head-icon data for a player or from the
                // MonsterHeadAtlas atlas for a monster; any other DisplayVo keeps the icon the
                // item already had.
                if (vo is PlayerVo)
                {
                    UISprite sp = NGUITools.FindInChild<UISprite>(goList[i], "icon");
                    sp.SetHeadIcon((vo as PlayerVo).custom_icon, vo.job, (vo as PlayerVo).sex, (vo as PlayerVo)._changJobLevel, true);
                }
                else if (vo is MonsterVo)
                {
                    MonsterVo monsterVo = vo as MonsterVo;
                    UISprite sp = NGUITools.FindInChild<UISprite>(goList[i], "icon");
                    sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                    sp.spriteName = monsterVo.SysMonsterVO.icon.ToString();
                }
                
                NGUITools.FindInChild<UILabel>(goList[i], "name").text = vo.Name;
                // The owner row compares its own stats with its side's totals, not with the
                // opponent.
                UpdateValue(goList[i], vo.CacheDamageVo.Att, maxAtt, vo.CacheDamageVo.Def, maxDef);

            }
            else if (vo is PlayerVo)
            {
                NGUITools.FindInChild<UILabel>(goList[i], "name").text = (vo as PlayerVo).SoloMapPetList[i - 1].SysPet.name;
                NGUITools.FindInChild<UISprite>(goList[i], "icon").SetItemIcon((vo as PlayerVo).SoloMapPetList[i - 1].SysPet.head_icon);
                NGUITools.FindInChild<UISprite>(goList[i], "iconBg").SetBg((int)(vo as PlayerVo).SoloMapPetList[i - 1].SysPet.quality);
                UpdateValue(goList[i], (vo as PlayerVo).SoloMapPetList[i - 1].CacheDamageVo.Att, maxAtt, (vo as PlayerVo).SoloMapPetList[i - 1].CacheDamageVo.Def, maxDef);
            }
        }
    }

    /// <summary>
    /// Each bar is value divided by the side total, and the label truncates to two decimals. Att
    /// 300 of maxAtt 400 gives slider 0.75 and text 75%, while 1 of 3 gives (int)3333.33 / 100 =
    /// 33.33%. A zero total shows 0 instead of dividing.
    /// </summary>
    private void UpdateValue(GameObject obj, double att, double maxAtt, double def, double maxDef)
    {
        NGUITools.FindInChild<UISlider>(obj, "att").value = maxAtt == 0 ? 0 : (float)(att / maxAtt);
        NGUITools.FindInChild<UISlider>(obj, "def").value = maxDef == 0 ? 0 : (float)(def / maxDef);
        NGUITools.FindInChild<UILabel>(obj, "att/value").text = (maxAtt == 0 ? 0 : (int)(att / maxAtt * 10000) / 100f) + "%";
        NGUITools.FindInChild<UILabel>(obj, "def/value").text = (maxDef == 0 ? 0 : (int)(def / maxDef * 10000) / 100f) + "%";

        // The raw values appear beside the percentages, formatted by double.ToString.
        NGUITools.FindInChild<UILabel>(obj, "att/num").text = att.ToString();
        NGUITools.FindInChild<UILabel>(obj, "def/num").text = def.ToString();
    }

    //显示结果框
    public void ShowRest()
    {

        // Picks one of two sprite names for sp_rest by result; isWin must be set before this runs.
        if (isWin)
        {
            sp_rest.spriteName = "tu_sjsl";
        }else{
            sp_rest.spriteName = "tu_sjsb";
        }
    }
    #endregion

    #region 事件

    private void OnCloseBtnClick(GameObject go)
    {
        // The quit request is sent before CloseView. The countdown in Update also reaches here,
        // passing a null GameObject.
        Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
        CloseView();
    }

    float timer;
    int num;
    //倒计时
    public override void Update()
    {
        base.Update();
        // Real time is used, so the countdown keeps its pace whatever Time.timeScale is.
        if (Time.realtimeSinceStartup - timer >= 1f)
        {
            timer = Time.realtimeSinceStartup;
            num--;
            ShowCD();
            // When num reaches zero the view takes the same path as pressing the close button.
            if (num <= 0)
            {
                OnCloseBtnClick(null);
            }
        }

    }

    UILabel lab_cd;

    private void ShowCD()
    {
        // NGUI colour markup wraps only the number: [ff0000] starts red and [-] ends it, and the
        // rest is fixed suffix text.
        lab_cd.text = string.Format("{0}{1}[-]秒后自动退出", "[ff0000]",num);
    }
    #endregion
}
