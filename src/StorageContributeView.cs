/*
 * Shows the player's bag goods that can be contributed to guild storage, in one of two modes set
 * by InitOpenView. Mode 1 lists unbound equipment marked storable and lets the player toggle a
 * selection. Any other mode lists storable items and opens a donate view for the clicked item.
 * InitOpenView must set TogType before the view opens, because HandleAfterOpenView reads it for
 * the title, the layout and the filtering. A pool of slots is built once per opening and refilled
 * by UpdateBagItems whenever goods change; the selected slots' storage scores are summed into the
 * score label, and the button sends the selection to GuildMode.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using Com.Game.Module.Guild;
using PCustomDataType;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class StorageContributeView : BaseView<StorageContributeView>
{
    public override string url
    {
        get
        {
            return "UI/Guild/ContributeEquipView.assetbundle";
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.MiddleLayer;
        }
    }

    /// <summary>
    /// Slot wrappers reused across refreshes; cleared on close so the next opening rebuilds them
    /// from the grid.
    /// </summary>
    private List<GuildStorageItem> m_storageItems = new List<GuildStorageItem>();

    private GameObject m_prefab;

    private UIGrid m_grid;

    private UILabel m_needScore;

    private Button m_contribute;

    private GameObject m_equipTips;

    /// <summary>
    /// Mode from InitOpenView: 1 means equipment, any other value means materials.
    /// </summary>
    private uint TogType = 1;

    private GameObject m_exchangeObj;

    private UILabel m_titleTips;

    private UIScrollView scrollView;
    /// <summary>
    /// The template slot is hidden so only slots generated from it are visible; the button handler
    /// is wired once here.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        m_prefab = FindChild("right/scrollview/grid/0");
        m_prefab.SetActive(false);
        m_grid = FindInChild<UIGrid>("right/scrollview/grid");
        m_contribute = FindInChild<Button>("exchange_need/btn_donate");
        m_needScore = FindInChild<UILabel>("exchange_need/num");
        m_titleTips = FindInChild<UILabel>("title/title");
        m_exchangeObj = FindChild("exchange_need");
        m_equipTips = FindChild("equip_tips");
        scrollView = FindInChild<UIScrollView>("right/scrollview");
        m_contribute.onClick = OnContributeClick;
    }

    /// <summary>
    /// TogType is stored before base.OpenView because opening runs HandleAfterOpenView, which reads
    /// it.
    /// </summary>
    public void InitOpenView(uint type)
    {
        TogType = type;
        base.OpenView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated += DataUpdate;
        Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated += DataUpdate;
    }

    /// <summary>
    /// A finished storage contribution resets the shown score to 0; a goods change refills the
    /// slots so contributed goods drop out.
    /// </summary>
    private void DataUpdate(object sender, int code)
    {
        if (code == Singleton<GuildMode>.Instance.UPDATE_STORAGE_CONTRIBUTE)
        {
            m_needScore.text = ((uint)0).ToString();
        }
        else if (code == Singleton<Com.Game.Module.Role.GoodsMode>.Instance.UPDATE_GOODS)
        {
            UpdateBagItems();
        }
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<GuildMode>.Instance.dataUpdated -= DataUpdate;
        Singleton<Com.Game.Module.Role.GoodsMode>.Instance.dataUpdated -= DataUpdate;
    }

    private void OnContributeClick(GameObject go)
    {
        // GetSelectItemKV builds the request from the slots' selection state; an empty result
        // shows an error and sends nothing.
        List<PKeyValue> selctDatas = Singleton<GuildMode>.Instance.GetSelectItemKV(m_storageItems);
        if (selctDatas.Count == 0)
        {
            com.game.Public.Message.ErrorCodeManager.ShowError("请选择需要捐献的物品");
            return;
        }
        Singleton<GuildMode>.Instance.ContributeItems(selctDatas);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        m_needScore.text = ((uint)0).ToString();
        if (TogType == 1)
        {
            m_titleTips.text = "捐献装备";
        }
        else
        {
            m_titleTips.text = "捐献材料";
        }
        // Equipment tips appear only in mode 1, and the exchange panel moves to a height that
        // depends on the mode.
        m_equipTips.SetActive(TogType == 1);
        if (TogType == 1)
        {
            m_exchangeObj.transform.localPosition = new Vector3(369.5f, 72.65f, 0f);
        }
        else
        {
            m_exchangeObj.transform.localPosition = new Vector3(369.5f, 88.5f, 0f);
        }
        InitBagItems();
    }

    private void InitBagItems()
    {
        // Slots are created only when the pool is empty, so one opening asks for 60 slot objects
        // from the prefab under the grid.
        if (m_storageItems.Count == 0)
        {
            List<GameObject> objList = VoUtils.GetGameObjList(m_grid, m_prefab, 60);
            for (int i = 0; i < objList.Count; i++)
            {
                GuildStorageItem _item = new GuildStorageItem(objList[i]);
                m_storageItems.Add(_item);
            }
        }
        UpdateBagItems();
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        m_storageItems.Clear();
    }

    private void UpdateBagItems()
    {
        List<PGoods> goods = GetDicByType();
        for (int i = 0; i < m_storageItems.Count; i++)
        {
            // A per-iteration copy, because a C# for-loop variable is shared by all iterations and
            // each lambda must capture its own slot index.
            int index = i;
            if (i < goods.Count)
            {
                m_storageItems[index].SetData(goods[index]);
                if (TogType == 1)
                {
                    // Equipment mode: a click flips the slot's selection and re-sums the score.
                    m_storageItems[index].SetClickEvent(() =>
                    {
                        m_storageItems[index].ChangeSelectState();
                        UpdateNeedScore();
                    });
                }
                else
                {
                    // Material mode: a click re-sums the score and opens the donate view for this
                    // goods; it does not change the slot's selection.
                    m_storageItems[index].SetClickEvent(() =>
                    {  
                        UpdateNeedScore();
                        Singleton<GuildDonateView>.Instance.InitOpenView(1, goods[index]);
                    });
                }
            }
            else
            {
                // Slots past the goods count are emptied; for example, with 12 goods, slots 12 to
                // 59 are reset.
                m_storageItems[i].ResetData();
            }
        }
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Takes EquipDic or GoodsDic by mode and filters it. Equipment whose config has can_warehouse
    /// 0, or that has bind 1, is skipped. Items with no config, or with can_warehouse 0, are
    /// skipped. The result follows dictionary enumeration order.
    /// </summary>
    private List<PGoods> GetDicByType()
    {
        Dictionary<uint, PGoods> datas = new Dictionary<uint, PGoods>();
        List<PGoods> goodsTemp = new List<PGoods>();
        if (TogType == 1)
        {
            datas = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.EquipDic;
        }
        else
        {
            datas = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GoodsDic;
        }
        if (datas.Count == 0)
        {
            return goodsTemp;
        }
        if (TogType == 1)
        {
            foreach (KeyValuePair<uint, PGoods> pair in datas)
            {
                var eq = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysEquipVo>(pair.Value.goodsId);
                if (eq.can_warehouse == 0 || pair.Value.bind == 1)
                {
                    continue;
                }
                goodsTemp.Add(pair.Value);
            }
        }
        else
        {
            foreach (KeyValuePair<uint, PGoods> pair in datas)
            {
                var it = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(pair.Value.goodsId);
                if (it == null || it.can_warehouse == 0)
                {
                    continue;
                }
                goodsTemp.Add(pair.Value);
            }
        }
        return goodsTemp;
    }

    /// <summary>
    /// Adds GetStorageScoreById for every selected slot's GoodsId; for example, two selected slots
    /// scoring 10 and 25 show "35".
    /// </summary>
    public void UpdateNeedScore()
    {
        uint needScore = 0;
        for (int i = 0; i < m_storageItems.Count; i++)
        {
            if (m_storageItems[i].IsSelect)
            {
                needScore += Singleton<GuildMode>.Instance.GetStorageScoreById(m_storageItems[i].m_itemContainer.GoodsId);
            }
        }
        m_needScore.text = needScore.ToString();
    }
}
