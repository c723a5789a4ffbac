/*
 * Shows a fixed three-row table of family rank rewards read from SysChallengeLordRewardGuildVo.
 * Show asks the grid loader for exactly three rows. OnItemShow looks up the entry whose id is the
 * row index plus one, writes its rank label, and fills the row's nested grid with item slots from
 * the first reward_show drop, reusing, adding and hiding slots as that drop needs.
 */
using XLua;
using UnityEngine;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class ChallengeRewardRankView : BaseView<ChallengeRewardRankView>
{
    private GameObject temp_;
    private UIGrid grid_;

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.temp_ = this.FindChild("temp_");
        this.grid_ = this.FindInChild<UIGrid>("list/grid_");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        this.Show();
    }

    private void Show()
    {
        // The row count is fixed at three, regardless of how many reward entries exist.
        ExtendUtils.BuildGFLoader(grid_.gameObject, temp_, 3, 0, 1, OnItemShow, null).Boot(false);
    }

    private void OnItemShow(GameObject go, int index, int fristInde, bool reposition)
    {
        if (reposition) grid_.Reposition();

        // Row 0 reads entry id 1 and row 2 reads entry id 3.
        com.game.data.SysChallengeLordRewardGuildVo _vo = com.game.manager.BaseDataMgr.instance.GetDataById<com.game.data.SysChallengeLordRewardGuildVo>((uint)(index + 1));
        string _s = string.Empty;
        // Any rank array longer than one shows its first two values as a range, so {4, 10} gives
        // "4 - 10"; equal values are not collapsed here.
        if (_vo.rank.Length > 1)
        {
            _s = _vo.rank[0].ToString() + " - " + _vo.rank[1].ToString();
        }
        else
        {
            _s = _vo.rank[0].ToString();
        }
        NGUITools.FindInChild<UILabel>(go, "lab_rank").text = _s;
        UIScrollView _sv = NGUITools.FindInChild<UIScrollView>(go, "list/sv_");
        ExtendUtils._Reset_(_sv);
        UIGrid _grid = NGUITools.FindInChild<UIGrid>(go, "list/sv_/grid_");
        GameObject _temp = NGUITools.FindChild(go, "temp_");

        int j = 0;

        // Only the first reward_show id is used, and each of its entries gives an item id at [0]
        // and a count at [1].
        uint[][] dropItemArr = com.game.manager.BaseDataMgr.instance.GetDropItems(_vo.reward_show[0]);
        if (dropItemArr != null)
        {
            foreach (var items in dropItemArr)
            {
                UnityEngine.Transform tf_item;
                // Existing slots are reused in order and new ones are copied from the row's temp_
                // only when the grid runs out.
                if (j < _grid.transform.childCount)
                {
                    tf_item = _grid.transform.GetChild(j);
                    ExtendUtils.SetActive_EX(tf_item.gameObject, true);
                }
                else
                {
                    UnityEngine.GameObject temp = UnityEngine.GameObject.Instantiate(_temp);
                    tf_item = temp.transform;
                    UtilsHelper.AddChild(_grid.transform, tf_item, true);
                }
                j++;
                ItemContainer _itemcontainer = NGUITools.AddMissingComponent<ItemContainer>(tf_item.gameObject).initContainer();
                _itemcontainer.setGoods(items[0], 0, true);
                _itemcontainer.setItemCount(items[1]);
                _itemcontainer.updateGoodsSprite();
            }
        }
        int len = _grid.transform.childCount;
        while (j < len)
        {
            // Trailing slots beyond this drop's item count are hidden.
            ExtendUtils.SetActive_EX(_grid.transform.GetChild(--len).gameObject, false);
        }
        _grid.Reposition();
    }
}
