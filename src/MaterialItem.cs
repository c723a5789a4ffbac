/*
 * Wraps one toggle row in the material dungeon list: it caches the row's three level labels, its
 * "active" child and its toggle, shows a map's level requirement, and hands that map's
 * SysDungeonMaterial record to the MaterialView singleton's UpdateMapInfo. SetData must run before
 * the toggle turns on or UpdateReward is called, because both look up the id it stores.
 */
using UnityEngine;
using XLua;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;


[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MaterialItem
{
    public GameObject m_thisObj;

    public GameObject m_state;

    private UILabel m_lvlLabel1;

    private UILabel m_lvlLabel2;

    private UILabel m_lvlLabel3;

    private uint m_mapId;

    public MaterialItem.ClickHandler handlList;

    public UIToggle m_tog;

    public MaterialItem(GameObject obj)
    {
        this.m_thisObj = obj;
        // The "active" child works as a lock marker: SetData shows it only when the map's required
        // level is above the player's level.
        this.m_state = NGUITools.FindChild(this.m_thisObj, "active");
        this.handlList = new MaterialItem.ClickHandler(com.game.module.test.Singleton<MaterialView>.Instance.UpdateMapInfo);
        this.m_tog = this.m_thisObj.GetComponent<UIToggle>();
        this.m_lvlLabel1 = NGUITools.FindInChild<UILabel>(this.m_thisObj, "hightlight/label");
        this.m_lvlLabel2 = NGUITools.FindInChild<UILabel>(this.m_thisObj, "active/label");
        this.m_lvlLabel3 = NGUITools.FindInChild<UILabel>(this.m_thisObj, "background/label");
        this.m_tog.onStateChange = new UIToggle.OnStateChange(this.OnMaterialItemStateChange);
    }

    private void OnMaterialItemStateChange(bool state)
    {
        // Only the switch to on is forwarded, so a row turning off in its toggle group sends
        // nothing to the view.
        if (state)
        {
            this.handlList(BaseDataMgr.instance.GetDataById<com.game.data.SysDungeonMaterial>(this.m_mapId));
        }
    }

    public void UpdateReward()
    {
        this.handlList(BaseDataMgr.instance.GetDataById<com.game.data.SysDungeonMaterial>(this.m_mapId));
    }

    public void SetData(uint id)
    {
        this.m_mapId = id;
        com.game.data.SysDungeonMaterial sysDungeonMaterial = BaseDataMgr.instance.GetDataById<com.game.data.SysDungeonMaterial>(id);
        // Example: map level 30 with the player at 25 shows the marker; at level 30 or above it is
        // hidden.
        this.m_state.SetActive(sysDungeonMaterial.lvl > MeVo.instance.Level);
        string text = "Lv." + sysDungeonMaterial.lvl;
        this.m_lvlLabel3.text = text;
        this.m_lvlLabel2.text = text;
        // All three state labels get the same text, for example "Lv.30", so the row reads the same
        // whichever state child is showing.
        this.m_lvlLabel1.text = text;
    }

    public delegate void ClickHandler(com.game.data.SysDungeonMaterial mapInfo);
}
