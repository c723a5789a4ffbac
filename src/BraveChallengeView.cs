/*
 * Shows the brave challenge stages as a scrolling row of Card items. Opening the view requests the
 * stage info. The model's INIT update rebuilds the list, resets the scroll view and scrolls toward
 * the current stage; an UPDATE rebuilds the items in place. Each Card fills itself from one stage
 * entry, asks the model whether its stage is open and current, and sends a challenge or a reward
 * claim when its button is pressed. Closing the view clears every card's data.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.data;

using com.game.manager;
using com.game.vo;


/// <summary>
/// 勇者挑战
/// </summary>
public class BraveChallengeView : BaseView<BraveChallengeView>
{
    #region AutoCreatUI
    private UILabel lab_title;//难度,副本名称
    private Button btn_close;
    private GameObject temp_;
    private UIScrollView sv_;
    private UIGrid grid_;
    #endregion


    #region View
    public override string url
    {
        get { return "UI/Activity/BraveChallengeView.assetbundle"; }
    }

    public override int panelID
    {
        get { return 562; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    #endregion

    #region Init

    protected override void Init()
    {
        base.Init();

        lab_title = this.FindInChild<UILabel>("title_bg/lab_title");
        btn_close = this.FindInChild<Button>("btn_close");
        temp_ = FindChild("temp_");
        sv_ = this.FindInChild<UIScrollView>("list/sv_");
        grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");

    }

    protected override void AfterInit()
    {
        base.AfterInit();

        btn_close.onClick = OnClickClose;

    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
    }

    #endregion

    #region Private Method
    protected override void HandleAfterOpenView()
    { 
        base.HandleAfterOpenView();
        
        // The reply arrives through DataUpdated as INIT, because this request clears the cached
        // info first.
        Singleton<BraveChallengeControl>.Instance.Request_169_1();
    }

    /// <summary>
    /// Resets the scroll target and releases each card's stage data before the panel closes.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        fristIndex = 0;
        foreach (Transform child in grid_.transform)
        {
            var card = child.GetComponent<Card>();
            if (card != null)
            {
                card.OnClose();
            }
        }
        base.HandleBeforeCloseView();
    }
    #endregion

    #region Model handle

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<BraveChallengeModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<BraveChallengeModel>.Instance.dataUpdated -= DataUpdated;
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only info updates rebuild the list; UPDATE_BATTLE_INFO and updates from other senders
        // are ignored here.
        if (sender == Singleton<BraveChallengeModel>.Instance)
        {
            if (code == BraveChallengeModel.UPDATE_INFO_INIT)
            {
                Show();
            }
            else if (code == BraveChallengeModel.UPDATE_INFO_UPDATE)
            {
                Show(false);
            }
        }
    }

    #endregion

    #region Show
    /// <summary>
    /// Remembers whether the current build resets the scroll view, so item callbacks reposition the
    /// grid only on a full rebuild.
    /// </summary>
    private bool reset = true;
    /// <summary>
    /// With restSV true, the scroll position is cleared and the current stage's index is found.
    /// With false, the player's scroll position is kept, as on the UPDATE that follows a reward
    /// claim.
    /// </summary>
    private void Show(bool restSV = true)
    {
        var count = Singleton<BraveChallengeModel>.Instance.GetMax();
        reset = restSV;
        if (restSV)
        {
            sv_._Reset_();
            fristIndex = Singleton<BraveChallengeModel>.Instance.GetCurIndex();
        }
        grid_.gameObject.BuildGFLoader(temp_, count, 0, 1, OnItemCreateOrShow, OnCreateOver).Boot(restSV);
    }

    int fristIndex = 0;
    private void OnItemCreateOrShow( GameObject go, int index,int fristInde,bool reposition)
    {
        if (reposition && reset)
        {
            grid_.Reposition();
        }

        // An index with no stage entry hides its item instead of showing an empty card.
        var data = Singleton<BraveChallengeModel>.Instance.GetChallengeInfoByIndex(index);
        if (data != null)
        {
            // AddMissingComponent returns the Card already on a reused item, so the children it
            // looked up once stay cached.
            var card = go.AddMissingComponent<Card>();
            card.SetData(data);
        }
        else
        {
            go.SetActive_EX(false);
        }
    }

    void OnCreateOver()
    {
        // Scrolls so the current stage sits third from the left: with fristIndex 5 the row moves
        // left by three cell widths. Indexes 0 to 2 are already visible, so there is no scroll for
        // them.
        if (fristIndex > 2)
        {
            var pos = Vector3.left * (fristIndex - 2) * grid_.cellWidth;
            sv_._MoveTo(pos,8);
        }
    }
    #endregion


    #region 外部方法
    #endregion

    #region Control


    #endregion

    #region EventHandle

    #endregion
}

/// <summary>
/// Fills one stage item with its opponent, pets, rewards and action button. The view calls SetData
/// for each shown stage and OnClose when the view closes.
/// </summary>
class Card : MonoBehaviour
{
    private GameObject go_title;
    private UILabel lab_title;
    private GameObject go_none;
    private GameObject go_roleInfo;
    private UILabel lab_roleName;
    private UILabel lab_roleLv;
    private UISprite sp_headIcon;
    private UILabel lab_roleFight;
    private GameObject go_state;
    private UILabel lab_roleFightKey;
    private GameObject go_pet;
    private UILabel lab_title_pet;
    private GameObject temp_pet;
    private UIGrid grid_pet;
    private Button btn_go;
    private UILabel lab_times;
    private GameObject go_award;
    private GameObject temp_award;
    private UILabel lab_title_award;
    private UIGrid grid_award;

    /// <summary>
    /// Set after the first Init, so SetData can call Init every time while the child lookups run
    /// only once.
    /// </summary>
    private bool inited;

    public void Init()
    {
        if (inited) return;

        go_title = NGUITools.FindChild(gameObject, "go_title");
        lab_title = NGUITools.FindInChild<UILabel>(gameObject, "go_title/lab_title");
        go_none = NGUITools.FindChild(gameObject, "go_none");
        go_roleInfo = NGUITools.FindChild(gameObject, "go_roleInfo");
        lab_roleName = NGUITools.FindInChild<UILabel>(gameObject, "go_roleInfo/lab_roleName");
        lab_roleLv = NGUITools.FindInChild<UILabel>(gameObject, "go_roleInfo/lab_roleLv");
        sp_headIcon = NGUITools.FindInChild<UISprite>(gameObject, "go_roleInfo/sp_headIcon");
        lab_roleFight = NGUITools.FindInChild<UILabel>(gameObject, "go_roleInfo/lab_roleFight");
        go_state = NGUITools.FindChild(gameObject, "go_roleInfo/go_state");
        lab_roleFightKey = NGUITools.FindInChild<UILabel>(gameObject, "go_roleInfo/lab_roleFightKey");
        go_pet = NGUITools.FindChild(gameObject, "go_pet");
        lab_title_pet = NGUITools.FindInChild<UILabel>(gameObject, "go_pet/lab_title_pet");
        temp_pet = NGUITools.FindChild(gameObject, "go_pet/temp_pet");
        grid_pet = NGUITools.FindInChild<UIGrid>(gameObject, "go_pet/grid_pet");
        btn_go = NGUITools.FindInChild<Button>(gameObject, "btn_go");
        lab_times = NGUITools.FindInChild<UILabel>(gameObject, "lab_times");
        go_award = NGUITools.FindChild(gameObject, "go_award");
        temp_award = NGUITools.FindChild(gameObject, "go_award/temp_award");
        lab_title_award = NGUITools.FindInChild<UILabel>(gameObject, "go_award/lab_title_award");
        grid_award = NGUITools.FindInChild<UIGrid>(gameObject, "go_award/grid_award");

        grid_award.cellWidth = 82;
        grid_award.arrangement = UIGrid.Arrangement.FixedRows;
        grid_pet.arrangement = UIGrid.Arrangement.FixedRows;
        inited = true;
    }

    /// <summary>
    /// Start runs after SetData, which the view calls right after adding the component. The labels
    /// and button found by Init are therefore already set when these lines run.
    /// </summary>
    void Start()
    {
        lab_title_pet.text = "携带宠物";
        lab_title_award.text = "奖励";
        btn_go.onClick = OnGoBtnClick;
    }

    void OnGoBtnClick(GameObject go)
    {
        // The action follows rewardState: 1 sends this stage's claim request, 0 sends a challenge,
        // and 2 does nothing, matching the disabled button SetData shows for it.
        if (data.rewardState == 1)//可以领取
        {
            Singleton<BraveChallengeControl>.Instance.Request_169_4(data.stage);
        }
        else if (data.rewardState == 0)
        {
            Singleton<BraveChallengeControl>.Instance.Request_169_2(data.stage);
        }

    }

    private PCustomDataType.PBraveChallenge data;

    public void SetData(PCustomDataType.PBraveChallenge data)
    {
        Init();
        this.data = data;
        transform.name = data.stage.ToString();

        lab_title.text = string.Format("第{0}层勇者", data.stage);
        // The highlighted background marks the stage that IsCur picks as current.
        transform.GetComponent<UISprite>().spriteName = Singleton<BraveChallengeModel>.Instance.IsCur(data.stage)
            ? "diban12"
            : "diban15";
        var open = Singleton<BraveChallengeModel>.Instance.IsOpend(data.stage);
        if (open)
        {
            go_roleInfo.SetActive_EX(true);
            go_none.SetActive_EX(false);
            SetRoleInfo();
            btn_go.gameObject.SetActive_EX(true);
            // The button is enabled for a claimable reward, or for an unclaimed stage with
            // attempts left. A claimed stage (rewardState 2) is always disabled.
            btn_go.isEnabled = data.rewardState != 2 &&
                               (data.rewardState == 1 || data.challengeCount < data.challengeMax);
            btn_go.label.text = data.rewardState == 1
                ? "可领取"
                : data.rewardState == 2
                    ? "已领取"
                    : data.challengeCount < data.challengeMax ? "挑战" : "次数已用完";
            // The hhhd child and the alternate button sprites show only while the reward can be
            // claimed.
            btn_go.FindChild("hhhd").SetActive_EX(data.rewardState == 1);
            btn_go.highLight.spriteName = data.rewardState == 1 ? "btn_main3" : "btn_main2";
            btn_go.background.spriteName = data.rewardState == 1 ? "btn_main3" : "btn_main2";
            // Remaining attempts show only while the stage is unclaimed and has attempts left:
            // challengeMax 3 with challengeCount 1 prints 2/3. Otherwise the label is empty.
            lab_times.text = data.rewardState != 0
                ? string.Empty
                : data.challengeCount < data.challengeMax
                    ? string.Format("[925d3c]剩余次数:[25af50]{0}/{1}", data.challengeMax - data.challengeCount,
                        data.challengeMax)
                    : string.Empty;
            btn_go.label.color = Color.white;
        }
        else
        {
            // A locked stage hides the opponent and the button and shows the locked text in place
            // of the attempt count.
            go_roleInfo.SetActive_EX(false);
            btn_go.gameObject.SetActive_EX(false);
            lab_times.text = "[ff0000]先开启前一层";
            go_none.SetActive_EX(true);
        }

        // Pets and rewards are built for locked stages too; the pet callback then hides each pet
        // item itself.
        ShowPet(data.pet);
        ShowAward(data.reward);
        
    }

    private void SetRoleInfo()
    {
        // The go_state marker shows once the reward has been claimed.
        go_state.SetActive_EX(data.rewardState == 2);
        sp_headIcon.SetHeadIcon(null, data.job, (byte)data.sex);
        lab_roleLv.text = string.Format("{0}级", data.lvl);
        lab_roleName.text = data.name;
        // The fight point gets the first colour tag when the player's own fight point is at least
        // the opponent's, and the second tag otherwise.
        lab_roleFight.text = string.Format("{0}{1}", com.game.vo.MeVo.instance.FightPoint >= data.fightPoint ? "[25af50]" : "[ef0000]", data.fightPoint);
    }

    private void ShowPet(List<PCustomDataType.PKvt> petList)
    {
        grid_pet.gameObject.BuildGFLoader(temp_pet, petList != null ? petList.Count : 0, 0, 1,
            OnPetItemCreateOK, OnPetItemCreateOver).Boot(false);
    }

    void OnPetItemCreateOK(GameObject go, int index, int fristIndex, bool reposition)
    {
        var open = Singleton<BraveChallengeModel>.Instance.IsOpend(data.stage);
        if (!open)
        {
            go.SetActive_EX(false);
            return;
        }
        // An index past the end of the pet list hides its item.
        var pet = data.pet != null && data.pet.Count > index ? data.pet[index] : null;
        if (pet != null)
        {
            var lab_level = NGUITools.FindInChild<UILabel>(go, "level");
            lab_level.text = pet.type.ToString();

            var icon = NGUITools.FindInChild<UISprite>(go, "bg");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            var data_ = BaseDataMgr.instance.GetDataById<SysPetBase>(pet.key);
            if (data_ != null)
            {
                icon.spriteName = data_.head_icon.ToString();
            }
            var star = NGUITools.FindChild(go, "star");
            // Star children are switched on up to pet.val: with val 2 and five stars, stars 1 and
            // 2 show and the rest are hidden.
            for (int i = 0; i < star.transform.childCount; i++)
            {
                star.transform.GetChild(i).gameObject.SetActive(i + 1 <= pet.val);
            }
            go.transform.localScale = Vector3.one * 0.6f;
        }
        else
        {
            go.SetActive_EX(false);
        }
    }

    void OnPetItemCreateOver()
    {
        grid_pet.Reposition();
    }

    void ShowAward(List<PCustomDataType.PKeyValue> rewardList)
    {
        grid_award.gameObject.BuildGFLoader(temp_award, rewardList != null ? rewardList.Count : 0, 0, 1, OnAwardItemCreateOK, OnAwardItemCreateOver).Boot(false);
    }

    void OnAwardItemCreateOK(GameObject go, int index, int fristInde, bool reposition)
    {
        var reward = data.reward != null && data.reward.Count > index ? data.reward[index] : null;
        if (reward != null)
        {
            var container = go.AddMissingComponent<ItemContainer>();
            container.initContainer();
            container.setGoods(reward.key, 0, true);
            container.SetBind(0);
            container.updateGoodsSprite();
            container.setTipsActive(true);
            // A count of 1 is left blank; larger counts are printed.
            container.labelNumber.text = reward.val == 1 ? string.Empty : reward.val.ToString();
            container.transform.localScale = Vector3.one * 0.75f;
        }
        else
        {
            go.SetActive_EX(false);
        }
    }

    void OnAwardItemCreateOver()
    {
        grid_award.Reposition();
    }


    #region Effect

    /// <summary>
    /// Called by the view for every card as the view closes; only the stage data is released.
    /// </summary>
    public void OnClose()
    {
        data = null;
    }


    private GameObject fightEffect = null;
    private void DestroyEffect()
    {
        if (fightEffect != null)
        {
            GameObject.Destroy(fightEffect);
        }
        fightEffect = null;
    }

    #endregion
}
