/*
 * Lists the lines of the current map with their player counts and lets the player pick one.
 * InitOpenView takes one population count per line, in line order, before opening. After the open,
 * one grid item is filled per entry, and a separate recommend slot shows the least-populated line.
 * Each item's color shows its load against the map's capacity. Its click binding is none for the
 * current line, a full notice for a full line, or else the change-line progress bar followed by
 * the switch request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.SystemSetting;
using System.Linq;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class ChangeLineView : BaseView<ChangeLineView>
{
    public override string url
    {
        get
        {
            return "UI/ChangeLine/ChangeLineView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }
	public override bool IsShowMoney
	{
		get
		{
			return true;
		}
	}
    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Population per line; index i holds line i+1.
    /// </summary>
    private   List<uint> m_lines = new List<uint>();

    private GameObject m_prefab;
    public UIGrid m_grid;
    private GameObject m_recommend;

    protected override void Init()
    {
        base.Init();
        m_grid = this.FindInChild<UIGrid>("scrollview/grid");
        m_prefab = FindChild("scrollview/grid/0");
        this.FindInChild<Button>("btn_close").onClick = delegate { CloseView(); }; 
        // The template child is hidden so only generated items show.
        m_prefab.SetActive(false);
        m_recommend = FindChild("Recommend");
    }
    public void InitOpenView(List<uint> lines)
    {
        m_lines = lines;
        OpenView();
    }
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        InitLineInfo();

        uint min = m_lines.Min();
        uint line = (uint)(m_lines.FindIndex(g => { return g.Equals(min); }) + 1);

        SetData(m_recommend, line, min);
    }

    private void InitLineInfo()
    {

        //生成列表信息
        List<GameObject> items = VoUtils.GetGameObjList(m_grid, m_prefab, m_lines.Count, true);
        for (int i = 0; i < items.Count;i++ )
        {
            SetData(items[i], (uint)(i+1), m_lines[i]);
        }
    }

    /// <summary>
    /// 设置显示数据
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="line">线数</param>
    /// <param name="pop">该线人数</param>
    private void SetData(GameObject obj, uint line,uint pop)
    {
      
        // Capacity comes from the first role entry of the current map's config. A line counts as
        // full once its count reaches it.
        uint max = BaseDataMgr.instance.GetDataById<SysMapVo>(MeVo.instance.mapId).role[0];

        NGUITools.FindInChild<UILabel>(obj, "Label").text = line.ToString()+"线";
        NGUITools.FindInChild<UISprite>(obj, "color").spriteName = GetColorByPopulation(pop);

        #region 按钮绑定回调检测
        // The current line gets only a label suffix and no click binding.
        if(line == Singleton<SystemSettingMode>.Instance.My_instance)
        {
            //不绑定按钮
            NGUITools.FindInChild<UILabel>(obj, "Label").text += "(当前)";
        }
        else if(max<=pop)
        {
            //绑定该分线满了的回调
            obj.GetComponent<Button>().onClick =o => {
                MessageManager.Show("冒险家！该分线已满，请稍后尝试！",MessageManager.ShowType.NORMAL);
            };
        }
        else
        {
            //绑定正常地图回调
            obj.GetComponent<Button>().onClick = o => {
                // The view closes right after starting the progress bar. The switch request itself
                // is sent only when the bar fills.
                OnChangeLineClick(line);
                CloseView();
            };
        }
        #endregion
    }

    /// <summary>
    /// 转线请求回调
    /// </summary>
    /// <param name="line">线数</param>
    private void OnChangeLineClick(uint line)
    {
        // With time 1 the bar fills in about half a second, because ChangeLineProgressView doubles
        // its step.
        Singleton<ChangeLineProgressView>.Instance.InitOpenView(() =>
        {            
            Singleton<SystemSettingMode>.Instance.RequestMyMap_instance(line);
        },1);
        
    }
    /// <summary>
    /// 根据服务器传来的数据进行颜色比对
    /// 流畅 绿色 <=10(人)
    /// 一般 橙色 <最大
    /// 火爆 红色 >=最大   
    /// </summary>
    private string GetColorByPopulation(uint pop)
    {
        // Example with capacity 50: 8 gives green, 30 gives orange, and 50 or more gives red. A
        // count of 10 or less is green even when the capacity is 10 or lower.
        uint max = BaseDataMgr.instance.GetDataById<SysMapVo>(MeVo.instance.mapId).role[0];

        if (pop <= 10)      return "hx_green";
        else if (pop > 10 && pop <max) return "hx_orange";
        else return "hx_red";
    }
}
