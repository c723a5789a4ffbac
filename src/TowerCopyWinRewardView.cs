/*
 * Shows the reward screen after a floor is cleared. OpenView stores the reward list; once the view
 * is open, HandleAfterOpenView records the open time and fills three things: the reward grid, the
 * floor progress bar toward the next title, and a ten-second countdown on the continue button.
 * Update refreshes the countdown about once a second. Once more than ten seconds have passed,
 * Update runs the continue handler itself and closes the view. Both buttons set ChallengeResults
 * on MysteriousPlacesMode. Continue changes scene to the next floor when one is configured;
 * otherwise, like OK, it asks CopyMode to quit the copy.
 */
using UnityEngine;
using com.game.module.test;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TowerCopyWinRewardView : com.game.module.test.BaseView<TowerCopyWinRewardView>
{
    public override string url
    {
        get
        {
            return "UI/CommonNewItemsAlert/TowerCopyWinRewardView.assetbundle";
        }
    }

    public override com.game.module.test.ViewLayer layerType
    {
        get
        {
            return com.game.module.test.ViewLayer.TopUILabyer;
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.SCALE;
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    #region 组件信息
    /// <summary>
    /// 继续按钮
    /// </summary>
    private Button btn_next;
    /// <summary>
    /// 模板
    /// </summary>
    private GameObject temp_item;
    /// <summary>
    /// 进度条
    /// </summary>
    private UISlider slider_;
    /// <summary>
    /// 进度条标签
    /// </summary>
    private UILabel lab_slider;
    /// <summary>
    /// 列表滚动组件
    /// </summary>
    private UIScrollView sv_;
    /// <summary>
    /// 奖励网格
    /// </summary>
    private UIGrid grid_;
    /// <summary>
    /// 下层
    /// </summary>
    private GameObject go_next;
    /// <summary>
    /// 下一头衔图标
    /// </summary>
    private UISprite sp_next;
    /// <summary>
    /// 下层描述
    /// </summary>
    private UILabel lab_nextDesc;
    /// <summary>
    /// 结束按钮
    /// </summary>
    private Button btn_ok;
    #endregion

    #region 数据信息
    /// <summary>
    /// 奖励列表
    /// </summary>
    private System.Collections.Generic.List<PCustomDataType.PGoodsSimple> award = null;
    /// <summary>
    /// 上次刷新时间
    /// </summary>
    private float timer;
    /// <summary>
    /// 开始时间
    /// </summary>
    private float beginTime;
    #endregion
    protected override void Init()
    {
        base.Init();
        // Paths are relative to the view root, and several widgets sit under a parent node
        // ("list/sv_/grid_", "go_next/..."), so renaming a node in the prefab means updating the
        // matching path here.
        btn_next = FindInChild<Button>("btn_next");
        temp_item = FindChild("temp_item");
        slider_ = FindInChild<UISlider>("slider_");
        lab_slider = FindInChild<UILabel>("slider_/lab_slider");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        grid_ = FindInChild<UIGrid>("list/sv_/grid_");
        go_next = FindChild("go_next");
        sp_next = FindInChild<UISprite>("go_next/sp_next");
        lab_nextDesc = FindInChild<UILabel>("go_next/lab_nextDesc");
        btn_ok = FindInChild<Button>("btn_ok");
    }

    protected override void AfterInit()
    {
        base.AfterInit();

        // This runs after Init has filled btn_ok and btn_next; assigning onClick replaces any
        // earlier handler instead of adding another.
        btn_ok.onClick = OnOKBtnClick;
        btn_next.onClick = OnNextBtnClick;
    }

    /// <summary>
    /// Callers pass the rewards through this overload; the field holds the caller's list itself,
    /// and ShowAward reads it later from HandleAfterOpenView, so the list must stay intact until
    /// the view has opened.
    /// </summary>
    public void OpenView(System.Collections.Generic.List<PCustomDataType.PGoodsSimple> list)
    {
        award = list;
        base.OpenView();
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        // Both clocks start at the same real-time value: beginTime fixes the ten-second deadline
        // and timer marks the last one-second refresh; realtimeSinceStartup keeps counting
        // whatever Time.timeScale is set to.
        beginTime = timer = UnityEngine.Time.realtimeSinceStartup;

        Show();
    }

    protected override void HandleBeforeCloseView()
    {
        // Dropping the reference means a later open without a new list shows an empty grid,
        // because ShowAward hides every slot when award is null.
        award = null;

        base.HandleBeforeCloseView();
    }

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

    #region 数据刷新和UI更新
    /// <summary>
    /// 点击OK按钮
    /// </summary>
    private void OnOKBtnClick(UnityEngine.GameObject go)
    {
        // ChallengeResults is set before the quit request, so it is already true by the time
        // ApplyQuitCopy runs.
        com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.ChallengeResults = true;
        com.game.module.test.Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
    }

    /// <summary>
    /// 点击Next按钮
    /// </summary>
    private void OnNextBtnClick(UnityEngine.GameObject go)
    {
        // Update also calls this with a null go, which is harmless because go is never read; with
        // no next floor config the button does exactly what OK does.
        var nextCfg = com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.GetNextFloorCfg();
        if (nextCfg != null)
        {
            com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.ChallengeResults = true;
            com.game.module.test.Singleton<com.game.module.map.MapMode>.Instance.changeScene(nextCfg.id);
        }
        else
        {
            com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.ChallengeResults = true;
            com.game.module.test.Singleton<Com.Game.Module.Copy.CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
        }
    }

    private void Show()
    {
        // All three parts are filled once on open; afterwards only the countdown text is redrawn,
        // from Update.
        ShowAward();
        ShowSlider();
        ShowNextTime();
    }
    /// <summary>
    /// 显示奖励
    /// </summary>
    private void ShowAward()
    {
        // Scrolling back to the origin makes a reopened view start at the first reward.
        sv_._Reset_(Vector3.zero);
        // i is both the number of rewards placed and the index of the next grid child to reuse;
        // children are reused in order and only the shortfall is cloned from temp_item, so the
        // child count never shrinks, e.g. 3 children and 5 rewards reuse 0..2 and clone two, then
        // 2 rewards later reuse 0..1 and hide 2..4.
        int i = 0;
        if (award != null)
        {
            foreach (var good in award)
            {
                Transform temp = null;
                if (i < grid_.transform.childCount)
                {
                    temp = grid_.transform.GetChild(i);
                    temp.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject obj = UnityEngine.GameObject.Instantiate(temp_item);
                    temp = obj.transform;
                    UtilsHelper.AddChild(grid_.transform, temp);
                }

                i++;

                // AddMissingComponent keeps a single ItemContainer per slot across reopenings;
                // initContainer runs each time before the goods id and bind flag are applied, and
                // updateGoodsSprite redraws with them.
                var ic = temp.gameObject.AddMissingComponent<ItemContainer>();
                ic.initContainer();
                ic.setGoods(good.id);
                ic.SetBind(good.bind);
                ic.updateGoodsSprite();
            }
        }
        // Leftover slots are hidden from the last child down to index i; with a null or empty
        // award i stays 0, so every slot is hidden before Reposition lays out the visible ones.
        int count = grid_.transform.childCount;
        while (i < count)
        {
            grid_.transform.GetChild(--count).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
    }
    /// <summary>
    /// 显示进度条
    /// </summary>
    private void ShowSlider()
    {
        // A layer of 0 counts as no floor cleared; otherwise the zero-based floor index plus one
        // is the cleared count, e.g. index 4 gives curLayer 5.
        uint level = com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.layer;
        uint curLayer = level == 0 ? 0u : (uint)(com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(level) + 1);
        var tCfg = com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.GetNextTitleCfg();
        if (tCfg != null)
        {
            int allLayer = com.game.module.test.Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(tCfg.id) + 1;
            // The float cast avoids integer division; with curLayer 5 and a next-title floor index
            // of 9, allLayer is 10, the bar sits at 0.5, the label reads 5/10 and the description
            // shows 5 floors left.
            slider_.value = curLayer / (float)allLayer;
            lab_slider.text = string.Format("{0}/{1}", curLayer, allLayer);
            lab_nextDesc.text = string.Format("[af8a1e]还差[129f31]{0}[-]层解锁新头衔",allLayer - curLayer);

            // title_id is read as [level, grade] and must have at least two entries; when no title
            // row matches, the sprite name is cleared so no icon from an earlier open remains.
            var titleInfo = com.game.manager.BaseDataMgr.instance.GetItem<com.game.data.SysFightPointTitleVo>(x => x.level == tCfg.title_id[0] && x.grade == tCfg.title_id[1]);
            if (titleInfo != null)
            {
                sp_next.atlas = com.game.module.test.Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("TitleIcon");
                sp_next.SetTitleIcon(titleInfo.title.ToString());
            }
            else
            {
                sp_next.spriteName = string.Empty;
            }
        }
        else
        {
            // With no next title the bar is full and the label repeats the current count, e.g.
            // 12/12, while the description and icon are cleared.
            slider_.value = 1.0f;
            lab_slider.text = string.Format("{0}/{1}", curLayer, curLayer);
            lab_nextDesc.text = string.Empty;
            sp_next.spriteName = string.Empty;
        }
    }
    /// <summary>
    /// 显示倒计时
    /// </summary>
    private void ShowNextTime()
    {
        // Remaining seconds are rounded up, so 3.2 s elapsed shows ceil(6.8) = 7.
        btn_next.label.text = string.Format("继续挑战({0}秒)", UnityEngine.Mathf.CeilToInt(10 - (UnityEngine.Time.realtimeSinceStartup - beginTime)));
    }
    #endregion
    public override void Update()
    {
        base.Update();

        // Work is throttled to once per real-time second; timer is only advanced in the countdown
        // branch, and once more than ten seconds have elapsed the continue path runs as if clicked
        // and the view closes.
        if (UnityEngine.Time.realtimeSinceStartup - timer >= 1)
        {
            if (UnityEngine.Time.realtimeSinceStartup - beginTime > 10)
            {
                OnNextBtnClick(null);
                CloseView();
            }
            else
            {
                ShowNextTime();
                timer = UnityEngine.Time.realtimeSinceStartup;
            }
        }
    }
}
