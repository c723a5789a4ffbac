/*
 * Drives the guild storage panel: a score summary and log list on the left, and on the right a
 * grid of GuildStorageItem slots filtered by an equipment/material toggle and two filter buttons.
 * Init wires the controls, and Show builds the slots, asks GuildMode for depot data and selects
 * the equipment tab. GuildMode's dataUpdated events, subscribed in OnRegiest and removed in
 * OnRemove, choose which parts to refresh. TogType, shared by every handler, decides whether a
 * slot click toggles selection and adds to the needed score (equipment) or opens the donate view
 * (materials); exchange and destroy act only on equipment.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Guild;
using PCustomDataType;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuildStorageView : SimpleView
{
    private  UILabel m_myScore;
    private UILabel m_needScore;
    #region logContent
    private GameObject m_logPrefab;
    private GameObject m_logParent;
    #endregion
    #region
    private GameObject m_exchangItem;
    private UIGrid m_exchangeGrid;
    private UIToggle m_equipTog;
    private UIToggle m_materialTog;
    private Button m_showCanUse;
    private Button m_showCanBuy;
    private Button m_btnDestroy;
    private Button m_btnExchange;
    private Button m_btnContribute;
    private UIScrollView m_scrollview;
    #endregion
    private List<GuildStorageItem> m_storageItems = new List<GuildStorageItem>();
    private uint TogType = 1;  //1为装备 2 为材料
    protected override void Init()
    {
        base.Init();
        #region 
        m_myScore = FindInChild<UILabel>("left/depot_score/num");
        m_needScore = FindInChild<UILabel>("left/exchange_need/num");
        #endregion
        #region
        m_showCanUse = FindInChild<Button>("right/btns/btn_canuse");
        m_logParent = FindChild("left/scrollview");

        // The first child of the log scroll view is the log entry template and stays hidden.
        m_logPrefab = m_logParent.transform.GetChild(0).gameObject;
        m_logPrefab.SetActive(false);

        m_exchangItem = FindChild("right/scrollview/grid/0");
        m_exchangeGrid = FindInChild<UIGrid>("right/scrollview/grid");
        // The grid's slot template is hidden, and the slot list is emptied so that InitBagItems
        // builds fresh slots for this hierarchy.
        m_exchangItem.SetActive(false);
        m_storageItems.Clear();

        // Each filter button's "yes" child starts hidden; these markers are the filter flags that
        // UpdateEquipList reads.
        m_showCanUse.FindChild("yes").SetActive(false);
        m_showCanBuy = FindInChild<Button>("right/btns/btn_canexc");
        m_showCanBuy.FindChild("yes").SetActive(false);
        m_showCanBuy.onClick = OnShowCanBuyBtnClick;
        m_showCanUse.onClick = OnShowCanUseBtnClick;
        m_materialTog = FindInChild<UIToggle>("right/toggles/ckb_materials");
        m_equipTog = FindInChild<UIToggle>("right/toggles/ckb_equip");
        // Both toggles share one handler, which tells them apart through UIToggle.current.
        m_equipTog.onStateChange = m_materialTog.onStateChange = OnTogStateChange;

        m_btnDestroy = FindInChild<Button>("right/btns/btn_destroy");
        m_btnExchange = FindInChild<Button>("right/btns/btn_exchange");
        m_btnContribute = FindInChild<Button>("right/btns/btn_donate");
        m_btnDestroy.onClick = OnDestroyClick;
        m_btnExchange.onClick = OnExChangeClick;
        m_btnContribute.onClick = OnContributeClick;
        m_scrollview = FindInChild<UIScrollView>("right/scrollview");
        #endregion
        // The destroy button is visible only when GuildMode.CheckPresident is true at Init time.
        m_btnDestroy.SetActive(Singleton<GuildMode>.Instance.CheckPresident());
    }

    void OnContributeClick(GameObject go)
    {
        // Passes the current tab to the contribute view: 1 for equipment, 2 for material.
        Singleton<StorageContributeView>.Instance.InitOpenView(TogType);
    }

    void OnExChangeClick(GameObject go)
    {
        // Exchange acts only on the equipment tab; on the material tab the click does nothing.
        if (TogType == 1)  //装备
        {
            // Compares the summed cost in the need label, which UpdateNeedScore maintains, with
            // the guild storage score; for example, a need of 80 against a score of 50 stops here
            // with an error message.
            if (uint.Parse(m_needScore.text) > Singleton<GuildMode>.Instance.StorageScore)
            {
                ErrorCodeManager.ShowError("积分不足");
                return;
            }
            List<PKeyValue> kv = new List<PKeyValue>();
            kv = Singleton<GuildMode>.Instance.GetSelectItemKV(m_storageItems);
            // An empty list from GetSelectItemKV shows the select-an-item message and sends
            // nothing.
            if (kv.Count == 0)
            {
                ErrorCodeManager.ShowError("请选择需要兑换的物品");
                return;
            }
            Singleton<GuildControl>.Instance.GuildStorageExchange(kv);
        }
    }

    void OnDestroyClick(GameObject go)
    {
        if (TogType == 1) //装备
        {
            List<PKeyValue> kv = new List<PKeyValue>();
            kv = Singleton<GuildMode>.Instance.GetSelectItemKV(m_storageItems);
            if (kv.Count == 0)
            {
                ErrorCodeManager.ShowError("请选择需要销毁的物品");
                return;
            }

            // Destroy sends no request from here; the pairs go to GuildDestroyView instead.
            Singleton<GuildDestroyView>.Instance.InitOpenView(kv);
        }
    }

    private void OnShowCanUseBtnClick(GameObject go)
    {
        GameObject gameObject = NGUITools.FindChild(go, "yes");
        // Flips this button's filter flag and refilters the grid at once.
        gameObject.SetActive(!gameObject.activeSelf);
        UpdateEquipList();


    }

    private void OnShowCanBuyBtnClick(GameObject go)
    {
        GameObject gameObject = NGUITools.FindChild(go, "yes");
        gameObject.SetActive(!gameObject.activeSelf);
        UpdateEquipList();
    }

    void OnTogStateChange(bool state)
    {
        // Only the toggle being switched on acts; the toggle switched off raises the event with
        // false and is ignored.
        if(state)
        {
            if (UIToggle.current == m_equipTog)
            {
                TogType = 1;
                // A tab switch relabels the filter and donate buttons, then rebuilds the grid for
                // the new TogType.
                m_showCanUse.label.text = "显示我能穿的";
                m_btnContribute.label.text = "捐献装备";
                UpdateEquipList();
            }
            else
            {
                TogType = 2;
                m_showCanUse.label.text = "显示本副职的";
                m_btnContribute.label.text = "捐献材料";
                UpdateEquipList();

            }
        }
    }

    protected override void OnRegiest()
    {
        base.OnRegiest();
        Singleton<GuildMode>.Instance.dataUpdated += UpdateDepotInfoHander;
    }

    protected override void OnRemove()
    {
        base.OnRemove();
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateDepotInfoHander;
    }

    void UpdateDepotInfoHander(object sender,int code)
    {
        // UPDATE_DEPOT_ITEM refreshes all four parts, each other code refreshes only its own
        // parts, and unmatched codes are ignored.
        if (code == Singleton<GuildMode>.Instance.UPDATE_DEPOT_ITEM)
        {
            UpdateEquipList();
            UpdateMyScore();
            UpdateStorageLog();
            UpdateNeedScore();
        }
        else if (code == Singleton<GuildMode>.Instance.UPDATE_STORAGE_LOGS)
        {
            UpdateStorageLog();
        }
        else if (code == Singleton<GuildMode>.Instance.UPDATE_STORAGE_SCORE)
        {
            UpdateMyScore();
        }
        else if (code == Singleton<GuildMode>.Instance.UPDATE_STORAGE_ITEM)
        {
            UpdateEquipList();
        }
        else if(code == Singleton<GuildMode>.Instance.UPDATE_DELETE_DEPOT_ITEM)
        {
            UpdateEquipList();
            UpdateNeedScore();
        }
        
    }

    void ResetScore()
    {
        m_needScore.text = 0.ToString();
    }



    public override void Show()
    {
        base.Show();
        // Slots must exist before depot data arrives, because every refresh only fills the slots
        // that already exist.
        InitBagItems();
        Singleton<GuildMode>.Instance.GetDepotInfo();
        m_equipTog.value = true;
    }

    void InitBagItems()
    {
        // Slots are built once for each hall object (Init clears them) and then reused. Goods
        // beyond the slot count from config row 1013 are not shown.
        if (m_storageItems.Count != 0)
            return;
        var sysMiscClient = BaseDataMgr.instance.GetDataById<SysMiscClient>(1013);
        List<GameObject> depotItems = VoUtils.GetGameObjList(m_exchangeGrid, m_exchangItem, (int)sysMiscClient.num[0][0], true);
        for (int i = 0; i < depotItems.Count; i++)
        {
            GuildStorageItem item = new GuildStorageItem(depotItems[i]);
            m_storageItems.Add(item);
        }
    }

    void UpdateEquipList()
    {
        // The two "yes" markers are passed to GuildMode as the show-usable and show-buyable flags.
        List<PGoods> goodsInfo = Singleton<GuildMode>.Instance.GetPGoodsByType(TogType,m_showCanUse.FindChild("yes").activeSelf,m_showCanBuy.FindChild("yes").activeSelf);
        for (int i = 0; i < m_storageItems.Count; i++)
        {
            // pos copies i so that each click lambda keeps its own slot index; a C# for loop
            // shares one i across all iterations.
            int pos = i;
            if (i < goodsInfo.Count)
            {
                m_storageItems[i].SetData(goodsInfo[i]);
                // An equipment slot click toggles selection and recomputes the needed score. A
                // material slot click opens GuildDonateView with that slot's goods, taken from the
                // goodsInfo list captured at this refresh.
                if (TogType == 1)
                {
                    m_storageItems[pos].SetClickEvent(() =>
                    {
                        m_storageItems[pos].ChangeSelectState();
                        UpdateNeedScore();
                    });
                }
                else
                {
                    m_storageItems[pos].SetClickEvent(() =>
                    {
                        Singleton<GuildDonateView>.Instance.InitOpenView(2, goodsInfo[pos]);
                    });
                }
            }
            else
            {
                // Slots past the goods count are emptied and lose their click handler; goods past
                // the slot count are not shown.
                m_storageItems[i].ResetData();
            }
        }
        m_scrollview.ResetPosition();
    }
    
    void UpdateStorageLog()
    {
        List<PGuildStorageLog> logs = Singleton<GuildMode>.Instance.StorageLogs;
        float lastH = 0;
        for (int i = 0; i < logs.Count; i++)
        {
            // Passes i+1, so the first log uses index 1 rather than 0, the index of the template
            // taken in Init.
            GameObject g = NGUITools.AddMissingChild(m_logParent, i+1);
            g.SetActive(true);
            UILabel label = g.transform.GetComponentInChildren<UILabel>();
            label.text = Singleton<GuildMode>.Instance.GetStorageLogContent(logs[i]);
            g.transform.localPosition = new Vector3(0,lastH);
            // Entries stack downward with a 5-unit gap: label heights of 20 and 30 put the first
            // three entries at 0, -25 and -60.
            lastH += -5 - label.GetWH().y;
        }
    }

    void UpdateMyScore()
    {
        uint score = Singleton<GuildMode>.Instance.StorageScore;
        m_myScore.text = score.ToString();
    }

    public void UpdateNeedScore()
    {
        // Sums the per-goods scores of the selected slots; two selected goods worth 30 and 50 give
        // "80". Reset slots are never selected, so they add nothing.
        uint needscore = 0;
        for (int i = 0; i < m_storageItems.Count; i++)
        {
            if(m_storageItems[i].IsSelect)
            {
                needscore += Singleton<GuildMode>.Instance.GetStorageScoreById(m_storageItems[i].m_itemContainer.GoodsId);
            }
        }
        m_needScore.text = needscore.ToString();
    }

}
