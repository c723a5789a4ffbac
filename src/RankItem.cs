/*
 * Renders one row of a ranking list. It caches its child widgets, gives the row an alternating
 * background, shows either a medal icon or a numeric position, and fills the name and a level text
 * from TopListModel.
 */
using UnityEngine;
using com.game.module.test;

public class RankItem : MonoBehaviour
{
    private bool isInited;

    private UISprite  icon;
    private UILabel   rank;
    private UILabel   name;
    private UILabel   lvl;
    private UISprite  bg;

    /// <summary>
    /// Looks the child widgets up only once; later UpdateData calls reuse the cached references.
    /// </summary>
    private void Init ()
    {
        if (!isInited)
        {
            isInited = true;
            
            icon = NGUITools.FindInChild<UISprite>(gameObject, "rank_icon");
            bg   = NGUITools.FindInChild<UISprite>(gameObject, "bg");
            rank = NGUITools.FindInChild<UILabel>(gameObject, "rank_txt");
            name = NGUITools.FindInChild<UILabel>(gameObject, "Label");
            lvl  = NGUITools.FindInChild<UILabel>(gameObject, "Label1");
        }
    }

    public void UpdateData (PCustomDataType.PActivityRank item, ushort rankType, int index)
    {
        Init();
        // Even and odd indexes get different backgrounds, so rows 0, 2 and 4 share one sprite.
        bg.spriteName = index % 2 == 0 ? "diban15" : "diban16";
        // Positions 1 to 3 show an icon from GetRankName; higher positions show the number, so pos
        // 7 hides the icon and prints "7".
        if (item.pos > 3)
        {
            NGUITools.SetActive(icon, false);
            NGUITools.SetActive(rank, true);
            rank.text = item.pos.ToString();
        }
        else
        {
            NGUITools.SetActive(icon, true);
            NGUITools.SetActive(rank, false);
            icon.spriteName = Singleton<TopListModel>.Instance.GetRankName(item.pos);
        }

        name.text = item.name;
        lvl.text  = Singleton<TopListModel>.Instance.GetLvlName(item.data[0], rankType);
    }
}
