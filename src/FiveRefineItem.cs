/*
 * Drives one stage card in the refine trial list. Init caches the card's widgets and hooks its
 * buttons once. SetInfo is then called with the server record to set the name, wave slider, stars,
 * and which entry buttons are visible, enabled or locked. Entering stores the wave progress in
 * FiveRefineMode and switches scene to the stage map, while sweeping asks for confirmation,
 * compares a bag item count with the configured price and requests a fast fight. A boss model can
 * be held in display; Update shows it only while the card is near the horizontal centre of the UI
 * camera, and Destroy releases it.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.vo;

using com.game.Public.Message;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module;
using Com.Game.Module.Copy;
using Com.Game.Module.FiveRefine;
using com.game.module.Role;

using Com.Game.Module.Role;
using com.game.sound;
using Proto;
using Com.Game.Module.Waiting;
using UnityEngine;

using cpTrialInfo = PCustomDataType.PTrialInfo;
using Assets.Scripts.com.game.consts;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FiveRefineItem : MonoBehaviour
{
    /// <summary>
    /// Boss model for this card: created by InitMonster or attached by LoadMonsterCallback, and
    /// released by Destroy.
    /// </summary>
    public BaseDisplay display;
    private Camera uiCamera;
    private MonsterContainer Monster;

    /// <summary>
    /// Position of this stage in FiveRefineMode's per-stage arrays, e.g. RefineMonsterScales in
    /// LoadMonsterCallback.
    /// </summary>
    public int RefineIndex;
    GameObject modelBg;
    UISlider sldWave;
    UILabel labWave;
    public cpTrialInfo RefineVo
    {
        get; set;
    }
    UILabel lab_name;
    Button btnEnter;
    Button btnSweep;
    Button btnEnter1;
    GameObject starList;
    GameObject btnGrp;
    UILabel lab_desc;
    UILabel lab_cost;
    /// <summary>
    /// Sweep price, read once in Init from price record 4903. It is shown on the sweep button and
    /// compared with the bag count before a sweep.
    /// </summary>
    uint sdPrice;

    public bool IsFightMap
    {
        get;
        set;
    }

    public static int OnCenterIndex
    {
        get;
        set;
    }

    public bool IsOpen
    {
        get;
        set;
    }
    ItemAsynCreater rewardList; 

    /// <summary>
    /// Must run before SetInfo or any click handler, since it caches every widget they use. Below
    /// level 50 the sweep button is hidden and the enter button is moved to x = 0, keeping its y.
    /// </summary>
    public void Init(int index)
    {
        RefineIndex = index;
        sdPrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4903).diam[0];
        uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;
        modelBg = NGUITools.FindChild(gameObject, "juesebg");
        labWave = NGUITools.FindInChild<UILabel>(gameObject, "sldWave/wave");
        sldWave = NGUITools.FindInChild<UISlider>(gameObject, "sldWave");
        btnGrp = NGUITools.FindChild(gameObject, "btnGrp");
        btnEnter = NGUITools.FindInChild<Button>(gameObject, "btnGrp/btn_enter");
        btnSweep = NGUITools.FindInChild<Button>(gameObject, "btnGrp/btn_sd");
        btnEnter1 = NGUITools.FindInChild<Button>(gameObject, "btn_enter1");
        btnGrp.SetActive(false);
        lab_desc = NGUITools.FindInChild<UILabel>(gameObject, "lab_desc");
        NGUITools.SetActive(lab_desc, false);
        lab_cost = btnSweep.FindInChild<UILabel>("lab_cost");
        lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
        starList = NGUITools.FindChild(gameObject, "starList");
        Monster = NGUITools.AddMissingComponent<MonsterContainer>(NGUITools.FindChild(gameObject, "head")).Init(true);
        rewardList = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "itemGrid"));
        rewardList.itemTemplete = NGUITools.FindChild(rewardList.gameObject, "1");
        if (MeVo.instance.Level >= 50)
        {
            btnSweep.SetActive(true);
        }
        else
        {
            btnSweep.SetActive(false);
            btnEnter.transform.localPosition = new Vector3(0, btnEnter.transform.localPosition.y, 0);
        }

        // Resets every star to the empty sprite until SetInfo supplies a grade.
        SetStar(0);
        IsOpen = false;

        btnEnter.onClick = EnterOnClick;
        btnEnter1.onClick = EnterOnClick;
        btnSweep.onClick = SweepOnClick;
    }

    private void EnterOnClick(GameObject obj)
    {
        // When CheckShowQuitTips returns true, the same two steps are handed to it as a callback
        // and nothing more runs here; otherwise they run at once below. A wave of 0 is sent as 1,
        // so a fresh stage starts on wave 1.
        if (ExperienceMode.CheckShowQuitTips(() =>
        {
            Singleton<FiveRefineMode>.Instance.UpdateWaveInfo((ushort)(RefineVo.wave == 0 ? 1 : RefineVo.wave), RefineVo.waveSum);
            Singleton<MapMode>.Instance.changeScene(RefineVo.mapid, false, 5, 1.8f);
        }))
        {
            return;
        }
        Singleton<FiveRefineMode>.Instance.UpdateWaveInfo((ushort)(RefineVo.wave == 0 ? 1 : RefineVo.wave), RefineVo.waveSum);
        Singleton<MapMode>.Instance.changeScene(RefineVo.mapid, false, 5, 1.8f);
    }

    /// <summary>
    /// A null vo only resets the card to the single enter button and returns, leaving the previous
    /// name, slider and stars in place. Otherwise the lock rule picks a branch: with preInfoList,
    /// exactly two listed stages must have a grade above 0; with only preInfo, that one stage must;
    /// with neither, the stage is open. Open stages with grade 3 or more show the enter-and-sweep
    /// group, and lower grades show the single enter button. Locked stages hide both and name the
    /// prerequisites.
    /// </summary>
    public void SetInfo(cpTrialInfo vo, cpTrialInfo preInfo = null, List<cpTrialInfo> preInfoList = null)
    {
        RefineVo = vo;
        btnGrp.SetActive(false);
        btnEnter1.SetActive(true);
        if (RefineVo == null)
            return;
        SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(RefineVo.mapid);
        lab_name.text = "[5B3818]" + map.name + "[-]";
        // Fraction of waves done, e.g. wave 2 of waveSum 5 gives 0.4. Multiplying by 1.0f avoids
        // integer division.
        sldWave.value = RefineVo.wave * 1.0f / RefineVo.waveSum;

        SetStar(vo.grade);

        if (preInfoList != null)//要组合通关
        {
            int total = 0;
            foreach (cpTrialInfo item in preInfoList)
            {
                if (item.grade > 0)
                    total++;
            }
            if (total == 2)//要通关的前置关卡都已通关 (因为只有2关所以这里写死2)
            {
                NGUITools.SetActive(lab_desc, false);
                if (RefineVo.grade >= 3)
                {
                    btnGrp.SetActive(RefineVo.grade >= 3);
                    btnEnter.SetActive(true);
                    btnEnter1.SetActive(false);
                }
                else
                {
                    btnGrp.SetActive(RefineVo.grade >= 3);
                    btnEnter.SetActive(false);
                    btnEnter1.SetActive(true);
                }
            }
            else
            {
                // The text holds the second-to-last name, a line break, the joining word and the
                // last name. For the list [A, B] it becomes A, a newline, the word and B.
                string lockStr = string.Empty;
                for (int i = 0; i < preInfoList.Count; i++)
                {
                    SysMapVo preMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(preInfoList[i].mapid);
                    if (i == preInfoList.Count - 1)
                    {
                        lockStr += "\n和" + preMapVo.name;
                    }
                    else
                    {
                        lockStr = preMapVo.name;
                    }
                }
                NGUITools.SetActive(lab_desc, true);
                btnGrp.SetActive(false);
                btnEnter1.SetActive(false);
                lab_desc.text = ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_400")) + ColorConst.Color1Text(lockStr) + ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_500"));
            }
            lab_cost.text = LanguageManager.GetWord("FiveRefineItem_300") + sdPrice;
        }
        else if (preInfo == null || preInfo.grade > 0)       //没有前置关卡或前置关卡通关了                                      
        {
            NGUITools.SetActive(lab_desc, false);
            if (RefineVo.grade >= 3)
            {
                btnGrp.SetActive(RefineVo.grade >= 3);
                btnEnter.SetActive(true);
                btnEnter1.SetActive(false);
            }
            else
            {
                btnGrp.SetActive(RefineVo.grade >= 3);
                btnEnter.SetActive(false);
                btnEnter1.SetActive(true);
            }

            lab_cost.text = LanguageManager.GetWord("FiveRefineItem_300")  + sdPrice;
        }
        else
        {
            SysMapVo preMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(preInfo.mapid);
            NGUITools.SetActive(lab_desc, true);
            btnGrp.SetActive(false);
            btnEnter1.SetActive(false);
            lab_desc.text = ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_400")) + ColorConst.Color1Text(preMapVo.name) + ColorConst.Color4Text(LanguageManager.GetWord("FiveRefineItem_500"));
        }
        // This runs after the visibility branches, so the enabled state applies to whichever
        // buttons they left visible. Once wave reaches waveSum, every entry and sweep button is
        // disabled and the label shows the finished text instead of the count.
        if (RefineVo.wave >= RefineVo.waveSum)
        {
            labWave.text = LanguageManager.GetWord("FiveRefineItem_100"); 
            btnEnter.isEnabled = false;
            btnEnter1.isEnabled = false;
            btnSweep.isEnabled = false;      
        }
        else
        {
            labWave.text = LanguageManager.GetWord("FiveRefineItem_200") + RefineVo.wave + "/" + RefineVo.waveSum;
            btnEnter.isEnabled = true;
            btnEnter1.isEnabled = true;
            btnSweep.isEnabled = true;
        }
    }

    /// <summary>
    /// Adds one reward slot per call until the list already holds Itemcount items; later calls are
    /// ignored. Each slot is drawn at 0.7 scale.
    /// </summary>
    private void initItem(uint count,uint Id, int Itemcount)
    {
        if (rewardList.itemList.Count >= Itemcount)
            return;
        ItemContainer item = rewardList.Add<ItemContainer>().initContainer();
        item.setGoods(Id, 0, true);
        item.setItemCount(count, true);
        item.updateGoodsSprite();
        item.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
    }

    public void InitMonstHead(uint monsterId)
    {
        Monster.setMonster(monsterId, ViewLayer.TopUILabyer, false, true);
        // The head is tinted gray only when wave exceeds waveSum, and white otherwise. Its
        // collider is then turned off so the head takes no clicks.
        if (RefineVo.waveSum < RefineVo.wave)
        {
            ModelEffectManager.ShowSpriteColorEffect(Monster.gameObject, Color.gray);
        }
        else
        {
            ModelEffectManager.ShowSpriteColorEffect(Monster.gameObject, Color.white);
        }
        Monster.gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Creates the model only once. While display exists, calls with another monsterId are ignored
    /// until Destroy clears it.
    /// </summary>
    public void InitMonster(uint monsterId)
    {
        if (display == null)
        {
            var vo = new MonsterVo();
            vo.Type = 400;
            vo.monsterId = monsterId;
            vo.Name = "monster";
            vo.CurHp = 100000;
            display = DisplayCreater.CreateMonster(vo, true, null);
            display.gameObject.transform.parent = modelBg.transform;
        }
    }
    /// <summary>
    /// Lights the first star children. For example, with star 2 and three children, children 0 and
    /// 1 get star02 and child 2 gets star01. A grade above the child count lights them all.
    /// </summary>
    private void SetStar(int star)
    {
        int size = starList.transform.childCount;
        for (int i = 0; i < size; i++)
        {
            UISprite sp = starList.transform.GetChild(i).GetComponent<UISprite>();
            if (i < star)
            {
                sp.spriteName = "star02";
            }
            else
            {
                sp.spriteName = "star01";
            }

        }
    }

    public void Destroy()
    {
        //模型清理
        if (display != null)
        {
            display.Dispose();
            display = null;
        }
    }

    /// <summary>
    /// creatModeNum is incremented before the open check, so discarded loads are counted too. If
    /// FiveRefineView is no longer open, the loaded model is disposed and the field cleared instead
    /// of attaching it.
    /// </summary>
    void LoadMonsterCallback(BaseDisplay display, int model_radio)
    {
        Singleton<FiveRefineView>.Instance.creatModeNum++;
        if (!Singleton<FiveRefineView>.Instance.IsOpened)
        {
            //已经关闭的时候取消下载
            display.Dispose();
            this.display = null;
            return;
        }
        display.gameObject.transform.parent = NGUITools.FindChild(this.gameObject,"modelContainer").transform;
        NGUITools.SetLayer(display.gameObject,LayerMask.NameToLayer("Mode"));
        display.gameObject.transform.localPosition = Vector3.zero;
        float baseScale = Singleton<FiveRefineMode>.Instance.RefineMonsterScales[RefineIndex];
        // Scale is the stage base times model_radio hundredths. Index 1 has base 120, so a
        // model_radio of 100 gives 120 * 100 * 0.01 = 120 on each axis.
        display.gameObject.transform.localScale = new Vector3(baseScale, baseScale, baseScale) * model_radio * 0.01f;
        display.ChangeDirect(3);
    }

    private void Update()
    {
        if (uiCamera == null)
            return;
        // Horizontal offset of the card from the viewport centre, from -0.5 to 0.5 while on
        // screen. The model stays active only within ±0.32, i.e. viewport x from 0.18 to 0.82; a
        // card at x 0.9 gives 0.4, so its model is hidden.
        var s = uiCamera.WorldToViewportPoint(this.transform.position).x - 0.5f;
        if (display != null && display.gameObject != null)
        {
            display.gameObject.SetActive(s >= -0.32f && s <= 0.32f);
        }
    }

    /// <summary>
    /// The prompt shows sdPrice between two localized fragments, and only the OK choice continues
    /// to sweepBefor.
    /// </summary>
    private void SweepOnClick(GameObject go)
    {
        ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("FiveRefineItem_600") + sdPrice +
            LanguageManager.GetWord("FiveRefineItem_700"), string.Empty, sweepBefor, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
            
    }

    private void sweepBefor()
    {
        // Count of goods 100238 in the bag. When it is below sdPrice, a second prompt quoting
        // sdPrice must be accepted before sweepFB runs.
        uint key = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238, -1);
        if (key < sdPrice)
        {
            string txt = string.Format("扫荡券不足，需要消耗[1aba00]{0}贝利[-]立即扫荡，是否继续？", sdPrice);
            ConfirmMgr.Instance.ShowOkCancelAlert2(txt, "FIVER_REFINE_ITEM", sweepFB);
            return;
        }
        sweepFB();    
    }

    private void sweepFB()
    {
        // Requests one fast fight of this stage's map, then opens the waiting view with a delay,
        // passing it the sweep button.
        Singleton<CopyPointMode>.Instance.ApplyFastFight(RefineVo.mapid, 1,false);
        Singleton<WaitingView>.Instance.DelayOpenView(btnSweep);
    }
}
