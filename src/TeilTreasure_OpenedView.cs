/*
 * Shows the treasure panel for the opened state. It has reward box buttons under go_info, a score
 * marker placed along the path by the current score, the opener's name, the score, and a countdown
 * from CD() refreshed once per second. ShowBoxInfo fills the boxes from SysTeilTreasureReward rows
 * and renames each box to its reward id. OnBoxBtnClick and ShowProgress find boxes by those names,
 * so ShowBoxInfo must run first. Two nested singleton panels, apply and list, are bound to prefab
 * children in Init and swapped by TeilTreasureModel.Joined() on open and on code 251.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

public class TeilTreasure_OpenedView : BaseView<TeilTreasure_OpenedView>
{
    private UILabel lab_time;
    private UILabel lab_score;
    private UILabel lab_ownerK;
    private UILabel lab_ownerV;
    private GameObject go_info;
    private Button btn_box_1;
    private Button btn_box_2;
    private Button btn_box_3;
    private Button btn_box_4;
    private Button btn_box_5;
    private Button btn_box_6;
    private Button btn_box_7;
    private GameObject go_markRoot;
    private GameObject go_boxMark;
    private UILabel lab_boxV;
    private GameObject go_child;
    private GameObject go_path;
    /// <summary>
    /// Real time of the last countdown refresh; Update measures against it.
    /// </summary>
    private float timer;
    protected override void Init()
    {
        base.Init();
        this.lab_time = base.FindInChild<UILabel>("lab_time");
        this.lab_score = base.FindInChild<UILabel>("lab_score");
        this.lab_ownerK = base.FindInChild<UILabel>("lab_ownerK");
        this.lab_ownerV = base.FindInChild<UILabel>("lab_ownerV");
        this.go_info = base.FindChild("go_info");
        this.btn_box_1 = base.FindInChild<Button>("go_info/btn_box_1");
        this.btn_box_2 = base.FindInChild<Button>("go_info/btn_box_2");
        this.btn_box_3 = base.FindInChild<Button>("go_info/btn_box_3");
        this.btn_box_4 = base.FindInChild<Button>("go_info/btn_box_4");
        this.btn_box_5 = base.FindInChild<Button>("go_info/btn_box_5");
        this.btn_box_6 = base.FindInChild<Button>("go_info/btn_box_6");
        this.btn_box_7 = base.FindInChild<Button>("go_info/btn_box_7");
        this.go_markRoot = base.FindChild("go_markRoot");
        this.go_boxMark = base.FindChild("go_markRoot/go_boxMark");
        this.lab_boxV = base.FindInChild<UILabel>("go_markRoot/go_boxMark/lab_boxV");
        this.go_child = base.FindChild("go_child");
        this.go_path = base.FindChild("go_path");


        Singleton<TeilTreasure_Opened_ApplyView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "TeilTreasure_Opened_ApplyView");
        Singleton<TeilTreasure_Opened_ApplyView>.Instance.CloseView();


        Singleton<TeilTreasure_Opened_ListView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "TeilTreasure_Opened_ListView");
        Singleton<TeilTreasure_Opened_ListView>.Instance.CloseView();
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        // All seven buttons share one handler, which tells them apart only by GameObject name.
        // Until ShowBoxInfo renames them to reward ids, names like btn_box_1 fail uint.TryParse
        // and clicks do nothing.
        this.btn_box_1.onClick = (this.btn_box_2.onClick = (this.btn_box_3.onClick = (this.btn_box_4.onClick = (this.btn_box_5.onClick = (this.btn_box_6.onClick = (this.btn_box_7.onClick = new UIWidgetContainer.VoidDelegate(this.OnBoxBtnClick)))))));
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        this.lab_ownerV.text = Singleton<TeilTreasureModel>.Instance.Opener;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Resetting the timer here makes the next countdown refresh come one second after this
        // open.
        this.timer = Time.realtimeSinceStartup;
        this.ShowTime();
        this.ShowBoxInfo();
        this.lab_ownerV.text = Singleton<TeilTreasureModel>.Instance.Opener;
        this.lab_score.text = string.Format("[39dc28]本周总夺宝贡献:{0}", Singleton<TeilTreasureModel>.Instance.GetScore());
        // Only one nested panel is opened here. Both were closed in Init and again by every
        // HandleBeforeCloseView.
        if (Singleton<TeilTreasureModel>.Instance.Joined())
        {
            Singleton<TeilTreasure_Opened_ListView>.Instance.OpenView();
        }
        else
        {
            Singleton<TeilTreasure_Opened_ApplyView>.Instance.OpenView();
        }
    }

    protected override void HandleBeforeCloseView()
    {
        // ShowProgress moves go_boxMark under go_path, so it is put back under go_markRoot on
        // close, where ShowProgress also parks it when there are no rows.
        this.go_markRoot.transform.AddChild(this.go_boxMark.transform, false);
        Singleton<TeilTreasure_Opened_ApplyView>.Instance.CloseView();
        Singleton<TeilTreasure_Opened_ListView>.Instance.CloseView();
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
        // Code 250 redraws the boxes only. Code 251 swaps the apply and list panels by Joined(),
        // with IsOpened preventing a visible panel from being reopened. Code 255 redraws the
        // boxes, score and opener name. Other codes are ignored.
        if (code != 250)
        {
            if (code != 251)
            {
                if (code == 255)
                {
                    this.ShowBoxInfo();
                    this.lab_score.text = string.Format("[39dc28]本周总夺宝贡献:{0}", Singleton<TeilTreasureModel>.Instance.GetScore());
                    this.lab_ownerV.text = Singleton<TeilTreasureModel>.Instance.Opener;
                }
            }
            else if (Singleton<TeilTreasureModel>.Instance.Joined())
            {
                if (!Singleton<TeilTreasure_Opened_ListView>.Instance.IsOpened)
                {
                    Singleton<TeilTreasure_Opened_ListView>.Instance.OpenView();
                }
                Singleton<TeilTreasure_Opened_ApplyView>.Instance.CloseView();
            }
            else
            {
                if (!Singleton<TeilTreasure_Opened_ApplyView>.Instance.IsOpened)
                {
                    Singleton<TeilTreasure_Opened_ApplyView>.Instance.OpenView();
                }
                Singleton<TeilTreasure_Opened_ListView>.Instance.CloseView();
            }
        }
        else
        {
            this.ShowBoxInfo();
        }
    }

    public override void Update()
    {
        base.Update();
        // Time.realtimeSinceStartup ignores Time.timeScale, so the countdown keeps moving when
        // time is scaled. After a long stall the label still updates only once.
        if (Time.realtimeSinceStartup - this.timer >= 1f)
        {
            this.timer = Time.realtimeSinceStartup;
            this.ShowTime();
        }
    }

    private void ShowTime()
    {
        int time = Singleton<TeilTreasureModel>.Instance.CD();
        this.lab_time.text = string.Format("[ffdd3d]积分重置倒计时:{0}", TimeUtil.GetTimeDdHhmmss(time));
    }

    private void OnBoxBtnClick(GameObject go)
    {
        uint key = 0u;
        // Box names are reward ids set by ShowBoxInfo; a name that does not parse is ignored.
        if (uint.TryParse(go.name, out key))
        {
            byte boxState = Singleton<TeilTreasureModel>.Instance.BoxState(key);
            // States 0 and 2 only preview the reward's drop list in GoodsPackageView, anchored at
            // the button's position and width. Any other state sends Request_165_4 with the reward
            // id.
            if (boxState == 0)
            {
                SysTeilTreasureReward reward = BaseDataMgr.instance.GetDataById<SysTeilTreasureReward>(key);
                Singleton<GoodsPackageView>.Instance.OpenWithDropId(reward.goods, go.transform.position, go.transform.GetComponent<UIWidget>().width);
            }
            else if (boxState == 2)
            {
                SysTeilTreasureReward reward = BaseDataMgr.instance.GetDataById<SysTeilTreasureReward>(key);
                Singleton<GoodsPackageView>.Instance.OpenWithDropId(reward.goods, go.transform.position, go.transform.GetComponent<UIWidget>().width);
            }
            else
            {
                Singleton<TeilTreasureControl>.Instance.Request_165_4(key);
            }
        }
    }

    private void ShowBoxInfo()
    {
        List<SysTeilTreasureReward> dataListByType = BaseDataMgr.instance.GetDataListByType<SysTeilTreasureReward>();
        // Starts at 1 because child 0 of go_info is the path start used by ShowProgress, not a
        // box.
        int childIndex = 1;
        if (dataListByType != null)
        {
            foreach (SysTeilTreasureReward sysTeilTreasureReward in dataListByType)
            {
                // Rows beyond the available children are skipped, so extra config rows are never
                // shown.
                if (childIndex < this.go_info.transform.childCount)
                {
                    Transform child = this.go_info.transform.GetChild(childIndex);
                    ExtendUtils.SetActive_EX(child.gameObject, true);
                    childIndex++;
                    child.GetComponent<Button>().label.text = sysTeilTreasureReward.id.ToString();
                    byte boxState = Singleton<TeilTreasureModel>.Instance.BoxState(sysTeilTreasureReward.id);
                    // State 2 uses the second icon and every other state the first; state 0 also
                    // greys the box.
                    if (boxState == 2)
                    {
                        child.GetComponent<UISprite>().SetItemIcon(sysTeilTreasureReward.icon[1]);
                    }
                    else
                    {
                        child.GetComponent<UISprite>().SetItemIcon(sysTeilTreasureReward.icon[0]);
                    }
                    child.GetComponent<UISprite>().IsGray = (boxState == 0);
                    child.name = sysTeilTreasureReward.id.ToString();
                    child.gameObject.FindInChild<UISprite>("sp_icon").SetItemIcon((long)((ulong)sysTeilTreasureReward.icon_reward[0]));
                    // icon_reward is read as icon id, count, and a scale in percent, so a scale of
                    // 80 gives a localScale of 0.8.
                    child.gameObject.FindInChild<UISprite>("sp_icon").transform.localScale = Vector3.one * sysTeilTreasureReward.icon_reward[2] / 100f;
                    child.gameObject.FindInChild<UILabel>("lab_num").text = "x" + VoUtils.GetStringValue(sysTeilTreasureReward.icon_reward[1]);
                }
            }
        }
        // Hides unused children from the last one back down to childIndex. For example, with 8
        // children and 5 rows, children 1 to 5 are filled, then 7 and 6 are hidden.
        int hideIndex = this.go_info.transform.childCount;
        while (childIndex < hideIndex)
        {
            ExtendUtils.SetActive_EX(this.go_info.transform.GetChild(--hideIndex).gameObject, false);
        }
        // Progress is drawn after the renaming above because it finds boxes by their reward-id
        // names.
        this.ShowProgress();
    }

    private void Get(uint cur, ref SysTeilTreasureReward begin, ref SysTeilTreasureReward end)
    {
        List<SysTeilTreasureReward> dataListByType = BaseDataMgr.instance.GetDataListByType<SysTeilTreasureReward>();
        if (dataListByType != null)
        {
            foreach (SysTeilTreasureReward sysTeilTreasureReward in dataListByType)
            {
                // begin ends as the last row, in list order, whose id is at most cur, and end as
                // the first row whose id exceeds cur. This brackets cur when rows are ascending by
                // id: ids 100, 300 and 600 with cur 350 give begin 300 and end 600.
                if (cur >= sysTeilTreasureReward.id)
                {
                    begin = sysTeilTreasureReward;
                }
                // The end == null test keeps the first match and depends on the caller passing end
                // in as null.
                if (end == null && cur < sysTeilTreasureReward.id)
                {
                    end = sysTeilTreasureReward;
                }
            }
        }
    }

    private void ShowProgress()
    {
        SysTeilTreasureReward begin = null;
        SysTeilTreasureReward end = null;
        uint score = Singleton<TeilTreasureModel>.Instance.GetScore();
        this.Get(score, ref begin, ref end);
        this.lab_boxV.text = string.Format("[39dc28]{0}", score);
        if (begin != null)
        {
            // Between two boxes the mark is placed linearly by score. With begin 300 at x 0, end
            // 600 at x 150 and score 350, there are 150/300 = 0.5 units per point and the offset
            // is 25.
            Transform beginBox = this.go_info.transform.Find(begin.id.ToString());
            Vector3 markPosition = beginBox.localPosition;
            // With no end the score is at or past the last id, so the mark sits on the box it
            // reached.
            if (end != null)
            {
                Transform endBox = this.go_info.transform.Find(end.id.ToString());
                Vector3 toEnd = endBox.localPosition - beginBox.localPosition;
                float distance = toEnd.magnitude;
                // Both unsigned differences are non-negative here, since begin.id <= score <
                // end.id.
                float distancePerScore = distance / (end.id - begin.id);
                float offset = distancePerScore * (score - begin.id);
                markPosition = beginBox.localPosition + toEnd.normalized * offset;
            }
            this.go_path.transform.AddChild(this.go_boxMark.transform, true, Vector3.one, markPosition, new Vector3());
            return;
        }
        // Below the first id the segment runs from child 0 to the first box. For example, end 100
        // with 200 units between them and score 50 places the mark 100 units along.
        if (end != null)
        {
            Transform pathStart = this.go_info.transform.GetChild(0);
            Vector3 markPosition = pathStart.localPosition;
            Transform endBox = this.go_info.transform.Find(end.id.ToString());
            Vector3 toEnd = endBox.localPosition - pathStart.localPosition;
            float distance = toEnd.magnitude;
            float distancePerScore = distance / end.id;
            float offset = distancePerScore * score;
            markPosition = pathStart.localPosition + toEnd.normalized * offset;
            this.go_path.transform.AddChild(this.go_boxMark.transform, true, Vector3.one, markPosition, new Vector3());
            return;
        }
        // With no rows there is neither begin nor end, so the mark is parked back under
        // go_markRoot.
        this.go_markRoot.transform.AddChild(this.go_boxMark.transform, false);
    }

}
