/*
 * Shows one row of the blood-activity reward list: a title taken from the activity config, either
 * a received marker or a claim button with a remaining/maximum count, and a grid of reward icons.
 * The owning list calls SetData with one server entry and a goods template to clone. The row
 * remembers the entry id so the claim button can send it back to the server.
 */
using UnityEngine;
using com.game.manager;
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.utils;


internal class BloodAwardItem : MonoBehaviour
{
    #region UI组件
    /// <summary>
    /// Awake resolves all of these fields by child path, so the row prefab must contain these exact
    /// children.
    /// </summary>
    UILabel lab_name;
    UILabel lab_awardKey;
    UIGrid grid_;

    GameObject go_state_1;

    GameObject go_state_0;
    Button btn_get_state_0;
    UILabel lab_num_state_0;
    #endregion

    void Awake()
    {
        lab_name = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_name");
        lab_awardKey = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_awardKey");
        grid_ = NGUITools.FindInChild<UIGrid>(this.gameObject, "grid_");

        go_state_1 = NGUITools.FindChild(this.gameObject, "state/go_state_1");

        go_state_0 = NGUITools.FindChild(this.gameObject, "state/go_state_0");
        btn_get_state_0 = NGUITools.FindInChild<Button>(go_state_0, "btn_get");
        // Clicks are routed to OnGetBtnClick, which sends a request using the ID stored by
        // SetData.
        btn_get_state_0.onClick = OnGetBtnClick;
        lab_num_state_0 = NGUITools.FindInChild<UILabel>(go_state_0, "lab_num");

        // The award caption is hidden here, even though SetData still fills in its text.
        lab_awardKey.gameObject.SetActive_EX(false);
    }

    /// <summary>
    /// Only this class reads the id. It is written by SetData before any click can use it.
    /// </summary>
    public UInt32 ID
    {
        private get;
        set;
    }

    void OnGetBtnClick(GameObject go)
    {
        // The request takes a 16-bit id, so only the low 16 bits of ID are sent; for example,
        // 70000 would go out as 4464.
        Singleton<NewServerActivityControl>.Instance.Request_29_132((UInt16)ID);
    }

    public void SetData(PCustomDataType.PActBlood data, GameObject goodsItem)
    {
        ID = data.id;
        var cfg = BaseDataMgr.instance.GetDataById<SysActivity>(data.id);
        // If the activity config has no entry for this id, the title is left blank instead of
        // throwing.
        lab_name.text = cfg != null ? cfg.desc : string.Empty;
        lab_name.overflowMethod = UILabel.Overflow.ResizeFreely;

        lab_awardKey.text = LanguageManager.GetWord("NewServerCelebrationBloodView_AwardKey");


        // Exactly one of the two state panels is shown: go_state_1 for the Received state, and
        // go_state_0 for every other state.
        go_state_1.SetActive_EX(data.state == (int)BloodAwardState.Received);
        go_state_0.SetActive_EX(data.state != (int)BloodAwardState.Received);

        if (data.state != (int)BloodAwardState.Received)
        {
            // The button can be pressed only in the Canget state; any other state that is not
            // Received shows a disabled button with the alternative label.
            btn_get_state_0.isEnabled = data.state == (int)BloodAwardState.Canget;
            btn_get_state_0.label.text = LanguageManager.GetWord(data.state == (int)BloodAwardState.Canget ? "NewServerCelebrationBloodView_GetBtnKey_state1" : "NewServerCelebrationBloodView_GetBtnKey_state0");
            // The localized format string receives remain as {0} and max as {1}.
            lab_num_state_0.text = string.Format(LanguageManager.GetWord("NewServerCelebrationBloodView_AwardNumDesc"), data.remain, data.max);
        }

        ShowItemList(data.reward, goodsItem);
    }

    /// <summary>
    /// Row icons are pooled: existing grid children are reused by index, goodsItem is cloned only
    /// when there are more rewards than children, and leftover children are hidden. A null list
    /// therefore hides every icon.
    /// </summary>
    void ShowItemList(List<PCustomDataType.PGoodsSimple> list, GameObject goodsItem)
    {
        int i = 0;
        if (list != null)
        {
            foreach(var data in list)
            {
                Transform trans;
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
                // A count of 1 shows no number; any other count, 0 included, is printed.
                c.labelNumber.text = data.count == 1 ? string.Empty : data.count.ToString();
                c.updateGoodsSprite();
                c.setTipsActive(true);
                c.SetActive(true);
                trans.transform.localScale = Vector3.one * 0.85f;
            }
        }

        // Surplus children are hidden from the end back to index i, so the first i stay visible.
        // For example, with 5 children and 3 rewards, children 4 and 3 are deactivated.
        int j = grid_.transform.childCount;
        while (i < j)
        {
            ExtendUtils.SetActive_EX(grid_.transform.GetChild(--j).gameObject, false);
        }
        grid_.Reposition();
        // After Reposition, the grid is moved back to a fixed local offset inside the row.
        grid_.transform.localPosition = new Vector3(-245, -60, 0);
    }
}
