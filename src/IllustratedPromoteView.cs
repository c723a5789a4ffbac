/*
 * Hosts the monster-book promotion panel, which has two child views: level-up ("lvl_up") and
 * star-up ("star_up"). Init gives each child its gameObject. OpenChildView opens this panel and
 * then shows one child and closes the other. It chooses the level-up view when GetLvlState reports
 * that the next level's star limit is above the book's current star. All state is read from the
 * item currently selected in IllustratedBooksView.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class IllustratedPromoteView : BaseView<IllustratedPromoteView>
{

    protected override void Init()
    {
        // The child singletons get their gameObjects before base.Init, so they are bound before
        // either one is opened from OpenChildView.
        Singleton<IllustratedPromoteLevelView>.Instance.gameObject = FindChild("lvl_up");
        Singleton<IllustratedPromoteStarView>.Instance.gameObject = FindChild("star_up");
        base.Init();
    }
    /// <summary>
    /// 显示升级升星界面
    /// </summary>
    public void OpenChildView()
    {
        OpenView();
        if (GetLvlState())
        {
            Singleton<IllustratedPromoteLevelView>.Instance.InitOpen();
            Singleton<IllustratedPromoteStarView>.Instance.CloseView();
        }
        else
        {
            Singleton<IllustratedPromoteStarView>.Instance.InitViewInfo();
            Singleton<IllustratedPromoteLevelView>.Instance.CloseView();
        }
    }

    private void CheckLvlState()
    {
        uint starId = Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.star;
        uint level = Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level;
        
    }
    public bool GetLvlState()
    {
        // Scans the level-up table for the first row in the same book group whose level is the
        // current level + 1. The result is whether that row's star_limit is above the current
        // star. Example: level 3, star 2, and a level-4 row with star_limit 3 gives true. If no
        // row matches, the result stays false and the star-up view is shown.
        List<SysMonsterBookLevelUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
        var sys = BaseDataMgr.instance.GetDataById<SysMonsterBookBase>(Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookid);
        // If the book's base row is missing, the method logs an error and returns false, so
        // OpenChildView falls back to the star-up view.
        if (sys == null)
        {
            Debug.LogError("sys is null!");
            return false;
        }
        bool state = false;
        for (int i = 0; i < list.Count; i++)
        {
            //取出图鉴组一样的也要品质相同
            if (sys.bookgrid == list[i].bookgrid && list[i].level == Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level + 1)
            {
                //取出的表升星限制大于当前星级则允许升星
                state = list[i].star_limit > Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.star;
                break;
            }
        }
        return state;
    }

    public void CheckExpState()
    {
        // An unowned book counts as level 0, so the search below looks for the level-1 row of its
        // group.
        uint lvl = 0;
        if (Singleton<IllustratedBooksView>.Instance.m_curItem.m_isOwner)
        {
            lvl = Singleton<IllustratedBooksView>.Instance.m_curItem.bookInfo.level;
        }
        List<SysMonsterBookLevelUp> list = BaseDataMgr.instance.GetDataListByType<SysMonsterBookLevelUp>();
        SysMonsterBookLevelUp shouse = new SysMonsterBookLevelUp();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].level == lvl + 1 && list[i].bookgrid == Singleton<IllustratedBooksView>.Instance.m_curItem.m_baseInfo.bookgrid)
            {
                shouse = list[i];
                break;
            }
        }
    }
}
