using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

/// <summary>
/// 装备星级: the bag's star panel. It shows the stars of both worn equipment sets against the
/// star thresholds (one slot each, in config order); a slot opens its tips (the special one
/// when the threshold offers a choice of bonus), which can claim it once reached. The set
/// OpenView gets is the one the bag shows. Refreshes on EquipStarMode.UPDATE_STAR.
/// </summary>
public class EquipStarView : BaseView<EquipStarView>
{
    public override string url
    {
        get { return "UI/Bag/EquipStarView.assetbundle"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }

    public int curSet;

    private UILabel labStar;
    private UIGrid grid;
    private GameObject itemTemplate;

    public void OpenView(int set)
    {
        curSet = set;
        OpenView();
    }

    protected override void Init()
    {
        labStar = FindInChild<UILabel>("lab_star");
        grid = FindInChild<UIGrid>("grid");
        itemTemplate = FindChild("grid/item");
        FindInChild<Button>("btn_close").onClick = OnClickClose;
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<EquipStarMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<EquipStarMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        if (code == EquipStarMode.UPDATE_STAR)
        {
            Show();
        }
    }

    protected override void HandleAfterOpenView()
    {
        Show();
    }

    private void Show()
    {
        int total = Singleton<EquipStarMode>.Instance.GetAllEquipStar();
        labStar.text = total.ToString();
        List<SysEquipStarVo> stars = BaseDataMgr.instance.GetDataListByType<SysEquipStarVo>();
        List<GameObject> list = grid.GetGameObjList(itemTemplate, stars.Count, true);
        for (int i = 0; i < stars.Count; i++)
        {
            SysEquipStarVo vo = stars[i];
            NGUITools.FindInChild<UILabel>(list[i], "lab_need").text = vo.star.ToString();
            bool canGet = total >= vo.star && vo.id >= Singleton<EquipStarMode>.Instance.GetStar;
            NGUITools.AddMissingComponent<Button>(list[i]).onClick = go =>
            {
                if (vo.select != 0)
                {
                    Singleton<EquipStarGetSpecialTipsView>.Instance.OpenView(vo, canGet);
                }
                else
                {
                    Singleton<EquipStarGetTipsView>.Instance.OpenView(vo, canGet);
                }
            };
        }
    }
}
