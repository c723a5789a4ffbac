/*
 * Awake looks up the child widgets by path and wires the claim button, so it must run before
 * SetData touches them. SetData stores the ids used by the claim request, fills the labels and
 * button state, and passes the rewards to ShowItemList. ShowItemList reuses existing grid children
 * as item slots.
 */
using UnityEngine;
using com.game.manager;
using System.Collections.Generic;
using com.game.module.test;
using com.game.utils;


/// <summary>
/// One reward tier row of a pay activity (recharge or spending total): the amount it needs, the
/// progress towards it, its items and the claim button. State 0 is not reached, 1 claimable,
/// 2 claimed.
/// </summary>
internal class PayGiftItem : MonoBehaviour
{
    #region UI组件
    UILabel lab_name;
    UILabel lab_progress;
    UIGrid grid_;
    GameObject go_received;
    Button btn_get;
    #endregion

    /// <summary>
    /// activityId and index are set only by SetData and are sent back with the claim request.
    /// </summary>
    uint activityId;
    byte index;

    void Awake()
    {
        lab_name = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
        lab_progress = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_progress");
        grid_ = NGUITools.FindInChild<UIGrid>(this.gameObject, "grid_");
        go_received = NGUITools.FindChild(this.gameObject, "state/go_received");
        btn_get = NGUITools.FindInChild<Button>(this.gameObject, "state/btn_get");
        btn_get.onClick = OnGetBtnClick;
    }

    void OnGetBtnClick(GameObject go)
    {
        // Sends whatever the last SetData stored; before any SetData, both values are zero.
        Singleton<NewServerActivityControl>.Instance.Request_29_16(activityId, index);
    }

    public void SetData(PCustomDataType.PPayActivityInfo info, PCustomDataType.PPayData data, GameObject goodsItem)
    {
        activityId = info.id;
        index = data.index;
        lab_name.text = data.value.ToString();
        // Progress is capped at the tier's amount, e.g. 120 spent of a 100 tier shows 100/100.
        lab_progress.text = string.Format("{0}/{1}", info.value < data.value ? info.value : data.value, data.value);

        // A claimed tier (state 2) hides the button and shows the received marker. Any other state
        // keeps the button visible, and it is enabled only for state 1, so state 0 shows a
        // disabled button.
        go_received.SetActive_EX(data.state == 2);
        btn_get.gameObject.SetActive_EX(data.state != 2);
        btn_get.isEnabled = data.state == 1;

        ShowItemList(data.reward, goodsItem);
    }

    void ShowItemList(List<PCustomDataType.PGoodsSimple> list, GameObject goodsItem)
    {
        int i = 0;
        // A null list creates no items and falls through to hide every existing child.
        if (list != null)
        {
            foreach (var data in list)
            {
                Transform trans;
                // Existing grid children are reused in order and reactivated; a new copy of
                // goodsItem is made only when the list is longer than the child count.
                if (i < grid_.transform.childCount)
                {
                    trans = grid_.transform.GetChild(i);
                    ExtendUtils.SetActive_EX(trans.gameObject, true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate<GameObject>(goodsItem);
                    trans = go.transform;
                    UtilsHelper.AddChild(grid_.transform, trans, true);
                }
                ++i;

                ItemContainer c = NGUITools.AddMissingComponent<ItemContainer>(trans.gameObject);
                c.initContainer();
                c.setGoods(data.id, 0, true);
                // A count of 1 leaves the number label blank, while a count of 5 shows "5".
                c.labelNumber.text = data.count == 1 ? string.Empty : data.count.ToString();
                c.updateGoodsSprite();
                c.setTipsActive(true);
                c.SetActive(true);
            }
        }

        // Leftover children from an earlier, longer list are hidden from the end back to index i.
        // With 4 children and 2 rewards, children 3 and 2 are hidden.
        int j = grid_.transform.childCount;
        while (i < j)
        {
            ExtendUtils.SetActive_EX(grid_.transform.GetChild(--j).gameObject, false);
        }
        grid_.Reposition();
    }
}
