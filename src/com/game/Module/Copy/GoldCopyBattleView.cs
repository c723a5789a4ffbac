/*
 * Drives the in-battle panel for the gold dungeon, showing wave progress, a two-star rating and
 * the collected amount. DailyDungeonMode events carrying a DailyDungeonProcessVo update the wave
 * and star state, and UpdateInfo refreshes the money count. The battle view opens the panel
 * through TryOpen, which activates the panel object after OpenView; HandleAfterOpenView hides the
 * object and resets the labels and both stars.
 */
namespace Com.Game.Module.Copy
{
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game;
using com.game.consts;
using com.game.module.test;
using com.game.module.main;

public class GoldCopyBattleView : BaseView<GoldCopyBattleView> , BattleViewNode, IView
{
    private UISlider sli_runNum;

    private UILabel lab_runNum;
    private UILabel lab_wave;
    private UILabel lab_wipe;
    private UILabel lab_money;

    private UISprite spr_gx;

    private Button btnLeft;
    private GameObject container;
    private GameObject mainContainer;

    private List<UISprite> sprStars = new List<UISprite>();

    private bool isOpen = true;

    public GoldCopyBattleView()
    {

    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        mainContainer = FindChild("container");
        btnLeft = FindInChild<Button>("container/btnLeft");
        btnLeft.onClick = (GameObject o) =>
        {
            FunctionMenuSwitch(container, ref isOpen, btnLeft);
        };

        container = FindChild("container/container");

        // Exactly two star sprites are collected, named 0 and 1 under the stars node.
        for (int i = 0; i < 2; i++)
        {
            sprStars.Add(FindInChild<UISprite>("container/container/stars/" + i));
        }

        lab_runNum = FindInChild<UILabel>("container/container/time");
        lab_runNum.text=string.Empty;
        lab_wave = FindInChild<UILabel>("container/container/wave/wave");
        lab_wipe = FindInChild<UILabel>("container/container/wipe/label");
        lab_money = FindInChild<UILabel>("container/container/award/icon/money");
        spr_gx = FindInChild<UISprite>("container/container/wipe");
        sli_runNum = FindInChild<UISlider>("container/container/runNum/slider");

        FindInChild<UISprite>("container/container/award/icon").SetItemIcon(900003);
    }

    protected override void HandleAfterOpenView()
    {
        // The panel starts hidden with both stars unlit; TryOpen activates it again after
        // OpenView.
        gameObject.SetActive(false);
        lab_runNum.text = string.Empty;
        lab_money.text = "X0";
        lab_wave.text = string.Empty;
        lab_wipe.color = com.game.consts.ColorConst.GREEN_COLOR;
        spr_gx.spriteName = "g";
        sprStars[1].spriteName = "star02";
        sprStars[0].spriteName = "star02";
    }

    private void ClearData()
    {
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    private void DataUpdatedWithParam(object sender, int code,object param)
    {
        // Reacts only to code 1 from the DailyDungeonMode singleton.
        if(sender == Singleton<DailyDungeonMode>.Instance)
        {
           if(code == 1)
           {
                updateDailyDungeonInfo(param as DailyDungeonProcessVo);
           }
        }
    }

    private void updateDailyDungeonInfo(DailyDungeonProcessVo vo)
    {
        // Only process type 21 is handled. An extraParam of 10 or more lights both stars. A value
        // from 1 to 9 lights one star and turns the wipe marker red with sprite "x". A value of 0
        // or less leaves the stars unlit.
        if (vo.type == 21)
        {
            lab_wave.text = vo.wave + "/" + vo.waveSum;
            if (vo.extraParam >= 10)
            {
                lab_runNum.text = LanguageManager.GetWord("MaterialsCopyBattleView_200");
                sprStars[1].spriteName = "star01";
                sprStars[0].spriteName = "star01";
            }
            else if (vo.extraParam > 0)
            {
                lab_runNum.text = string.Format(LanguageManager.GetWord("GoldCopyBattleView_100"), vo.extraParam, 10, 1);
                sprStars[0].spriteName = "star01";
                lab_wipe.color = com.game.consts.ColorConst.red;
                spr_gx.spriteName = "x";
            }
            else
            {
                lab_runNum.text = string.Format(LanguageManager.GetWord("GoldCopyBattleView_100"), vo.extraParam, 1, 2);
            }
        }
    }

    public void UpdateInfo(int num)
    {
        // The money count changes only on a gold-dungeon map, and each update pops the label.
        if (MapParser.Instance.IsGoldCopy)
        {
            lab_money.text = "X" + num;
            PlayTween(lab_money.gameObject);
        }
    }

    private void PlayTween(GameObject go)
    {
        go.transform.localScale = Vector3.one;
        TweenScale.Begin(go, 0.2f, new Vector3(1.5f,1.5f));
        vp_Timer.In(0.3f, () =>
        {
            go.transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// On a gold dungeon it hides the battle top view, shows the exit button, opens and activates
    /// this view, and returns true; otherwise it returns false.
    /// </summary>
    public bool TryOpen(com.game.module.battle.BattleView battle)
    {
        if (MapParser.Instance.IsGoldCopy)
        {
            battle.CloseTopView(false);
            Singleton<MainTopRightView>.Instance.SetShowExit(true);
            OpenView();
            this.gameObject.SetActive(true);
            return true;
        }
        return false;
        
    }

    public void SetActive(bool active)
    {
        // Does nothing until Init has run. Once initialised, it slides mainContainer between x =
        // -250 and 0 over 0.5 s.
        if (this.isInited)
        {
            if (active)
            {
                Vector3 pos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-250, pos.y, pos.z), new Vector3(0, pos.y, pos.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                Vector3 pos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0, pos.y, pos.z), new Vector3(-250, pos.y, pos.z), 0.5f, true, UITweener.Method.EaseIn);
            }
        }
    }
}

}
