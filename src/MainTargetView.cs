/*
 * Runs the main-screen target widget. Init caches labels, the slider and icon sprites, and wires
 * one button to open the chapter view and another to open the job-change view. One handler is
 * subscribed to four model singletons. Chapter codes 1 to 4, task codes 10 to 12 and any
 * job-change-task event route to UpdateInfo. Map code 40010 toggles the job-change button.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.module.Task;
using com.game.module.map;
using com.game.vo;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MainTargetView : BaseView<MainTargetView>
{

    UILabel lab_name, lab_slider;
    UISlider slider;
    UISprite spr_icon,spr_pzk;
    Button btn_openView;
    List<com.game.data.SysChapterVo> infoList;
    GameObject go_tips;
    Button btn_changeJob;

    protected override void Init()
    {
        infoList = Singleton<ChapterMode>.Instance.sysInfoList;
        lab_name = this.FindInChild<UILabel>("name");
        lab_slider = this.FindInChild<UILabel>("slider/num");
        slider = this.FindInChild<UISlider>("slider");
        spr_icon = this.FindInChild<UISprite>("item/icon");
        spr_pzk = this.FindInChild<UISprite>("item/pzk");
        go_tips = FindChild("tips");
        btn_openView = this.FindInChild<Button>(null);
        btn_openView.onClick = o => {
            Singleton<ChapterView>.Instance.OpenView();
        };
        btn_changeJob = this.FindInChild<Button>("btn_changeJob");
        btn_changeJob.onClick = o => {
            Singleton<ChangeJobView>.Instance.OpenView();
        };
    }

    void UpdateInfo()
    {
    }

    protected override void HandleAfterOpenView()
    {
        UpdateInfo();
    }

    /// <summary>
    /// Goes straight to the base class OpenView, so any override of OpenView is bypassed.
    /// </summary>
    public void OpenTheView()
    {
        base.OpenView();
    }

    /// <summary>
    /// Neither this method nor RegisterUpdateHandler calls base, so only these four subscriptions
    /// are managed. Both lists must stay matched, or UpdateHandler stays attached to a model after
    /// close.
    /// </summary>
    public override void CancelUpdateHandler()
    {
        Singleton<ChapterMode>.Instance.dataUpdated -= UpdateHandler;
        Singleton<TaskModel>.Instance.dataUpdated -= UpdateHandler;
        Singleton<ChangeJobTaskModel>.Instance.dataUpdated -= UpdateHandler;
        Singleton<MapMode>.Instance.dataUpdated -= UpdateHandler;
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<ChapterMode>.Instance.dataUpdated += UpdateHandler;
        Singleton<TaskModel>.Instance.dataUpdated += UpdateHandler;
        Singleton<ChangeJobTaskModel>.Instance.dataUpdated += UpdateHandler;
        Singleton<MapMode>.Instance.dataUpdated += UpdateHandler;
    }



    /// <summary>
    /// Events are routed by comparing sender with each singleton instance, so an event from any
    /// other object is ignored.
    /// </summary>
    void UpdateHandler(object sender, int code)
    {
        if (sender == Singleton<ChapterMode>.Instance)
        {
            if (code == 2 ||
                code == 3 ||
                code == 1 ||
                code == 4)
            {
                UpdateInfo();
            }
        }
        else if (sender == Singleton<TaskModel>.Instance)
        {
            if (code == 11 ||
                code == 12 ||
                code == 10)
            {
                UpdateInfo();
            }
        }
        else if (sender == Singleton<ChangeJobTaskModel>.Instance)
        {
            UpdateInfo();
        }
        else if (sender == Singleton<MapMode>.Instance)
        {
            if (code == 40010)
            {
                // The button shows only on a wild map with _changJobLevel strictly between 0 and
                // 3. For example, level 3 on a wild map hides it, and level 1 on a non-wild map
                // hides it.
                btn_changeJob.SetActive(MapParser.Instance.IsWildMap && MeVo.instance._changJobLevel > 0 && MeVo.instance._changJobLevel < 3);
            }
        }
    }
}
