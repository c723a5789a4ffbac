/*
 * Drives a bingo panel from BingoModel task groups. Group 1 fills the board of cells, groups 2 and
 * 3 fill two award grids, and group 4 fills one final award; help text is looked up by panelID.
 * HandleAfterOpenView hides the tip and draws everything, and a model update with code 1 redraws
 * cells and awards. Each drawn object is named after its task id so click handlers can parse the
 * id back from the GameObject name. Clicking a cell opens a tip that records curSelectCellID,
 * which the tip buttons use to change scene or send a request. Award clicks send a request only
 * when GetRest returns 2.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.test;
using com.game.data;
using com.game.module.map;
using com.game.module.battle;
using com.game.manager;
using com.game.Public.Confirm;
using com.game;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;

namespace com.game.module.Bingo
{
    public class BingoView : BaseView<BingoView>
    {
        public override string url
        {
            get
            {
                return "UI/Bingo/BingoView.assetbundle";
            }
        }

        public override int panelID
        {
            get
            {
                // The same number keys the SysGuideLimitVo that ShowHelpInfo reads for the help
                // title and rules.
                return 449;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        /// <summary>
        /// Task id of the cell whose tip was last opened. ShowTips sets it, the tip buttons read
        /// it, and closing the view resets it to 0.
        /// </summary>
        private uint curSelectCellID = 0;

        private UILabel lab_helpTitle;
        private UILabel lab_helpDesc;
        private UIGrid grid_bag;
        private GameObject temp_bagItem;
        private UIGrid grid_award_1;
        private UIGrid grid_award_2;
        private UIGrid grid_award_3;
        private GameObject go_award_3;
        private GameObject temp_awardItem;
        private GameObject temp_award3Item;
        private UILabel lab_award3Target;
        private UILabel lab_award3Pro;
        private UILabel lab_award3Title;
        private Button btn_award3Get;
        private GameObject go_tip;
        private UILabel lab_tipTitle;
        private GameObject temp_tipItem;
        private UILabel lab_tipItemName;
        private UILabel lab_tipItemDesc;
        private Button btn_tip_gotoGet;
        private Button btn_tip_commit;
        private Button btn_tip_commit_cb;
        private Button btn_tipClose;
        private GameObject go_award;
        private GameObject go_bag;
        private GameObject go_help;

        protected override void Init()
        {
            base.Init();
            fdi = this.FindInChild<Button>("btn_close");
            fdi.onClick = OnCloseBtnClick;

            lab_helpTitle = this.FindInChild<UILabel>("M/go_help/lab_helpTitle");
            lab_helpDesc = this.FindInChild<UILabel>("M/go_help/lab_helpDesc");

            grid_bag = this.FindInChild<UIGrid>("M/go_bag/grid_bag");
            temp_bagItem = FindChild("M/go_bag/temp_item");

            grid_award_1 = this.FindInChild<UIGrid>("M/go_award/grid_award_1");
            grid_award_2 = this.FindInChild<UIGrid>("M/go_award/grid_award_2");
            grid_award_3 = this.FindInChild<UIGrid>("M/go_award/go_award_3/grid_award_3");
            go_award_3 = FindChild("M/go_award/go_award_3");
            temp_awardItem = FindChild("M/go_award/temp_awardItem");
            temp_award3Item = FindChild("M/go_award/go_award_3/temp_award3Item");
            btn_award3Get = go_award_3.FindInChild<Button>("btn_award3Get");
            btn_award3Get.onClick = OnAward3Click;
            lab_award3Target = this.FindInChild<UILabel>("M/go_award/go_award_3/lab_targetKey");
            lab_award3Title = this.FindInChild<UILabel>("M/go_award/go_award_3/lab_award3Title");
            lab_award3Pro = this.FindInChild<UILabel>("M/go_award/go_award_3/lab_bingoPro");

            go_tip = FindChild("M/go_tips");
            lab_tipTitle = go_tip.FindInChild<UILabel>("lab_tipTitle");
            lab_tipItemName = go_tip.FindInChild<UILabel>("lab_goodsName");
            lab_tipItemDesc = go_tip.FindInChild<UILabel>("lab_goodsDesc");
            btn_tip_gotoGet = go_tip.FindInChild<Button>("btn_gotoGet");
            btn_tip_gotoGet.onClick = OnTipGotoGetBtnClick;
            btn_tipClose = go_tip.FindInChild<Button>("btn_tipClose");
            btn_tipClose.onClick = OnTipCloseBtnClick;

            btn_tip_commit = go_tip.FindInChild<Button>("btn_commit");
            btn_tip_commit.onClick = OnTipCommitBtnClick;

            btn_tip_commit_cb = go_tip.FindInChild<Button>("btn_commit_cb");
            btn_tip_commit_cb.onClick = OnTipCBCommitBtnClick;

            go_award = FindChild("M/go_award");
            go_bag = FindChild("M/go_bag");
            go_help = FindChild("M/go_help");

            temp_tipItem = go_tip.FindChild("temp_item");
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            go_tip.SetActive_EX(false);

            ShowHelpInfo();
            ShowCellInfo();
            ShowAwardInfo();
        }
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            curSelectCellID = 0;
        }

        #region Update handle

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // This subscription must be matched by the removal in CancelUpdateHandler, otherwise
            // DataUpdated stays attached to the model's event.
            Singleton<BingoModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<BingoModel>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            // Only code 1 triggers a redraw; help text is drawn once on open and is not refreshed
            // here.
            if (code == 1)
            {
                ShowCellInfo();
                ShowAwardInfo();
            }
        }

        #endregion

        private void OnCellBtnClick(GameObject go)
        {
            uint cellID = 0;
            // Cell names are task ids written in ShowCellInfo. A name that does not parse leaves
            // the click doing nothing.
            if (uint.TryParse(go.name, out cellID))
            {
                // When GetBoolRest for key 1 and this cell returns true, no tip is shown.
                if (!Singleton<BingoModel>.Instance.GetBoolRest(1u, cellID))
                    ShowTips(cellID);
            }
        }

        private void OnAwardClick(GameObject go)
        {
            uint cellID = 0;
            if (uint.TryParse(go.name, out cellID))
            {
                uint key = Singleton<BingoModel>.Instance.GetKey(cellID);
                // The sibling index stands in for the loop index i that SetAward passed to GetRest
                // when drawing this cell, since rows are filled in child order.
                int rest = Singleton<BingoModel>.Instance.GetRest(key, cellID, go.transform.GetSiblingIndex());
                if (rest == 2)
                {
                    // Ids are narrowed to byte and ushort for the request, which uses mode 2 and
                    // the key from GetKey.
                    Singleton<BingoControl>.Instance.RequestBingoAward(2, (byte)key, (ushort)cellID);
                }
            }
        }

        private void OnAward3Click(GameObject go)
        {
            uint cellID = 0;
            // btn_award3Get carries the final award's task id as its name, written by ShowAward3.
            // Index 0 matches the index ShowAward3 uses.
            if (uint.TryParse(go.name, out cellID))
            {
                uint key = Singleton<BingoModel>.Instance.GetKey(cellID);
                int rest = Singleton<BingoModel>.Instance.GetRest(key, cellID, 0);
                if (rest == 2)
                {
                    Singleton<BingoControl>.Instance.RequestBingoAward(2, (byte)key, (ushort)cellID);
                }
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {
            CloseView();
        }

        private void ShowHelpInfo()
        {
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);
            if (vo != null)
            {
                lab_helpTitle.text = vo.name;
                // vo.rules becomes part of the format string after the colour placeholder, so any
                // braces in the rules text are read as format items.
                lab_helpDesc.text = string.Format("[{0}]" + vo.rules, "603c18");
            }
            else
            {
                lab_helpTitle.text = string.Empty;
                lab_helpDesc.text = string.Empty;
            }
        }

        private void ShowCellInfo()
        {
            List<PCustomDataType.PBingoTask> list = Singleton<BingoModel>.Instance.GetGroupBingoData(1u);
            // A null group hides the whole bag area rather than clearing its grid.
            if (list != null)
            {
                go_bag.SetActive_EX(true);
                int validCnt = 0;
                for (int i = 0; i < list.Count; ++i)
                {
                    Transform t;
                    // Rows reuse grid children by position and clone temp_bagItem only beyond the
                    // existing count. Leftovers are switched off after the loop.
                    if (validCnt < grid_bag.transform.childCount)
                    {
                        t = grid_bag.transform.GetChild(validCnt);
                        t.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject bagItemClone = GameObject.Instantiate(temp_bagItem);
                        t = bagItemClone.transform;
                        grid_bag.transform.AddChild(t, true);
                    }
                    validCnt++;
                    // The name becomes the task id so OnCellBtnClick can recover it.
                    t.name = list[i].id.ToString();
                    uint count = list[i].sum;
                    ItemContainer ic = t.GetComponent<ItemContainer>();
                    if (ic == null)
                    {
                        ic = t.gameObject.AddComponent<ItemContainer>();
                    }
                    ic.initContainer();
                    ic.setGoods(list[i].propId, 0, true);
                    ic.SetBind(0);
                    ic.updateGoodsSprite();
                    ic.setTipsActive(true);
                    ic.onClick = OnCellBtnClick;
                    // Progress shows collected sum over required count: sum 3 with itemNum 5 gives
                    // "3/5".
                    t.Find("lab_num").GetComponent<UILabel>().text = string.Format("{0}/{1}", count, list[i].itemNum);
                    //获取状态
                    int rest = Singleton<BingoModel>.Instance.GetRest(1u, list[i].id, i);
                    t.Find("go_bingoFlag").gameObject.SetActive_EX(rest == 1);
                    // hhhd appears only in state 0 once the sum reaches the required count, for
                    // example sum 5 of 5.
                    t.Find("hhhd").gameObject.SetActive_EX(rest == 0 && (list[i].sum >= list[i].itemNum));
                    //数量背景
                    t.Find("go_numbg").GetComponent<UISprite>().spriteName = (count < list[i].itemNum) ? ((rest == 1) ? "dj_diban_1" : "dj_diban_5") : "dj_diban_1";
                    // State 1 hides the count and its background. The dj_diban_5 sprite can
                    // therefore only be seen while the count is short and the state is not 1.
                    if (rest == 1)
                    {
                        t.Find("lab_num").gameObject.SetActive_EX(false);
                        t.Find("go_numbg").gameObject.SetActive_EX(false);
                    }
                    else
                    {
                        t.Find("lab_num").gameObject.SetActive_EX(true);
                        t.Find("go_numbg").gameObject.SetActive_EX(true);
                    }
                }
                // With 10 children and 8 tasks, children 9 and 8 are hidden before the grid is
                // repositioned.
                int childCount = grid_bag.transform.childCount;
                while (validCnt < childCount)
                {
                    childCount--;
                    grid_bag.transform.GetChild(childCount).gameObject.SetActive_EX(false);
                }
                grid_bag.Reposition();
            }
            else
            {
                go_bag.SetActive_EX(false);
            }
        }

        private void ShowAwardInfo()
        {
            //Award1
            List<PCustomDataType.PBingoTask> list = Singleton<BingoModel>.Instance.GetGroupBingoData(2u);
            if (list != null)
            {
                // Groups 2 and 3 share the temp_awardItem template. A null group leaves its grid
                // as it was last drawn.
                SetAward(list, grid_award_1, temp_awardItem);
            }
            
            //Award2
            list = Singleton<BingoModel>.Instance.GetGroupBingoData(3u);
            if (list != null)
            {
                SetAward(list, grid_award_2, temp_awardItem);
            }
            list = Singleton<BingoModel>.Instance.GetGroupBingoData(4u);
            if (list != null)
            {
                go_award_3.SetActive_EX(true);
                ShowAward3(list);
            }
            else
            {
                go_award_3.SetActive_EX(false);
            }
        }

        private void SetAward(List<PCustomDataType.PBingoTask> list, UIGrid grid, GameObject prefab)
        {
            int validCnt = 0;
            if (list != null)
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    Transform t;
                    if (validCnt < grid.transform.childCount)
                    {
                        t = grid.transform.GetChild(validCnt);
                        t.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        GameObject awardCell = GameObject.Instantiate(prefab);
                        t = awardCell.transform;
                        grid.transform.AddChild(t, true);
                        // Only new clones get the click hook here; reused children keep whatever
                        // hook they already had.
                        awardCell.GetComponent<Button>().onClick = OnAwardClick;
                    }
                    validCnt++;
                    t.name = list[i].id.ToString();
                    ItemContainer ic = t.GetComponent<ItemContainer>();
                    if (ic == null)
                    {
                        ic = t.gameObject.AddComponent<ItemContainer>();
                    }
                    ic.initContainer();
                    ic.setGoods(list[i].propId, 0, true);
                    ic.SetBind(0);
                    ic.updateGoodsSprite();
                    ic.setTipsActive(true);
                    t.Find("lab_num").GetComponent<UILabel>().text = list[i].itemNum.ToString();
                    //获取状态
                    int rest = Singleton<BingoModel>.Instance.GetRest(list[i].type, list[i].id, i);
                    // State 2 shows the effect and state 1 shows the flag; any other state shows
                    // neither.
                    t.Find("ui_effect").gameObject.SetActive_EX(rest == 2);
                    t.Find("go_flag").gameObject.SetActive_EX(rest == 1);
                    UISprite other = t.Find("other").GetComponent<UISprite>();
                    // Type 2 puts the other sprite 50 units to the right, unrotated. Any other
                    // type puts it 50 units above, turned 90 degrees about z.
                    if (list[i].type == 2)
                    {
                        other.transform.localPosition = Vector3.right * 50f;
                        other.transform.localEulerAngles = Vector3.zero;
                    }
                    else
                    {
                        other.transform.localPosition = Vector3.up * 50f;
                        other.transform.localEulerAngles = Vector3.forward * 90f;
                    }
                    other.spriteName = rest == 1 ? "bingo_xian_2" : "bingo_xian_1";
                    // Resizes the sprite to the native size of whichever line sprite was just
                    // assigned.
                    other.MakePixelPerfect();
                }
            }
            int childCount = grid.transform.childCount;
            while (validCnt < childCount)
            {
                childCount--;
                grid.transform.GetChild(childCount).gameObject.SetActive_EX(false);
            }
            grid.Reposition();
        }

        private void ShowAward3(List<PCustomDataType.PBingoTask> list)
        {
            // Only the first task is used, so the list must hold at least one entry. Its id is
            // stored as the button name for OnAward3Click.
            uint cellId = list[0].id;
            btn_award3Get.name = cellId.ToString();
            int rest = Singleton<BingoModel>.Instance.GetRest(list[0].type, cellId, 0);
            // The format arguments are the colour string followed by the two counts from
            // BingoModel, the first passed before the second.
            lab_award3Pro.text = string.Format(LanguageManager.GetWord("BingoView_Progress_Desc"), "603c18", Singleton<BingoModel>.Instance.GetAwardCanGetCount_2_3(), Singleton<BingoModel>.Instance.GetAwardCount_2_3());
            lab_award3Title.text = string.Format(LanguageManager.GetWord("BingoView_Award3_Title"), "96612d");
            lab_award3Target.text = LanguageManager.GetWord("BingoView_Progress_Title");
            // The button is enabled only in state 2. State 1 and any other state each get their
            // own label key.
            if (rest == 2)
            {
                btn_award3Get.isEnabled = true;
                btn_award3Get.label.text = LanguageManager.GetWord("BingoView_Award3_GetBtnStateKey_2");
            }
            else
            {
                btn_award3Get.isEnabled = false;
                if (rest == 1)
                {
                    btn_award3Get.label.text = LanguageManager.GetWord("BingoView_Award3_GetBtnStateKey_1");
                }
                else
                {
                    btn_award3Get.label.text = LanguageManager.GetWord("BingoView_Award3_GetBtnStateKey_0");
                }
            }
            
            // The grid always shows exactly one cell: child 0 is reused or a clone is added, and
            // every later child is hidden.
            int validCnt = 0;
            Transform t;
            if (validCnt < grid_award_3.transform.childCount)
            {
                t = grid_award_3.transform.GetChild(validCnt);
                t.gameObject.SetActive_EX(true);
            }
            else
            {
                GameObject awardCell = GameObject.Instantiate(temp_award3Item);
                t = awardCell.transform;
                grid_award_3.transform.AddChild(t, true);
            }
            validCnt++;
            ItemContainer ic = t.GetComponent<ItemContainer>();
            if (ic == null)
            {
                ic = t.gameObject.AddComponent<ItemContainer>();
            }
            ic.initContainer();
            ic.setGoods(list[0].propId, 0, true);
            ic.SetBind(0);
            ic.updateGoodsSprite();
            t.Find("lab_num").GetComponent<UILabel>().text = list[0].itemNum.ToString();
            t.Find("lab_name").GetComponent<UILabel>().text = GoodsConst.GetItemName(list[0].propId, true);
            //获取状态
            t.Find("go_flag").gameObject.SetActive_EX(rest == 1);

            int childCount = grid_award_3.transform.childCount;
            while (validCnt < childCount)
            {
                childCount--;
                grid_award_3.transform.GetChild(childCount).gameObject.SetActive_EX(false);
            }
            grid_award_3.Reposition();
        }

        private void ShowTips(uint cellId)
        {
            curSelectCellID = cellId;
            go_tip.SetActive_EX(true);
            // The result is used without a null check, so the cell id must be known to BingoModel.
            PCustomDataType.PBingoTask vo = Singleton<BingoModel>.Instance.GetBingoInfo(cellId);
            UISprite sp = temp_tipItem.FindChild("sp_icon").GetComponent<UISprite>();
            sp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            sp.spriteName = GoodsConst.GetIconByGoodsId(vo.propId).ToString();

            //颜色
            int[] data = GoodsConst.GetGoodsOrEquipColorTypes((int)vo.propId);
            // The frame uses the first colour type returned, or 1 when none are returned.
            temp_tipItem.GetComponent<UISprite>().spriteName = UIUtils.getItemFrameBorder(data != null ? data[0] : 1);
            go_tip.FindInChild<UILabel>("lab_goodsName").text = GoodsConst.GetItemName(vo.propId, true);
            go_tip.FindInChild<UILabel>("lab_goodsDesc").text = "[96612d]" + GoodsConst.GetItemDesc(vo.propId);
        }

        private void OnTipCloseBtnClick(GameObject go)
        {
            go_tip.SetActive_EX(false);
        }

        private void OnTipGotoGetBtnClick(GameObject go)
        {
            SysBingoVo vo = BaseDataMgr.instance.GetSysBingoVo(curSelectCellID);
            if (vo != null)
            {
                // The delegate handed to changeScene turns on half-auto battle, enables half AI on
                // the player and clears the task monster.
                Singleton<MapMode>.Instance.changeScene(vo.guide_id, true, 0, 0, 0, delegate() { 
                    Singleton<BattleMode>.Instance.IsHalfAutoSystem = true;
                    AppMap.Instance.me.SetHalfAi(true);
                    AppMap.Instance.me.SetTaskMonster(null);
                }, false, false, true);
            }
        }

        private void OnTipCommitBtnClick(GameObject go)
        {
            PCustomDataType.PBingoTask vo = Singleton<BingoModel>.Instance.GetBingoInfo(curSelectCellID);
            if (vo != null)
            {
                // Sends mode 0 with key 1 for the selected cell only when BingoModel knows it,
                // then hides the tip.
                Singleton<BingoControl>.Instance.RequestBingoAward(0, 1, (ushort)curSelectCellID);
                OnTipCloseBtnClick(null);
            }
            else
            {
                MessageManager.ShowError(LanguageManager.GetWord("BingoView_DataExpcetion"));
            }
        }

        private void OnTipCBCommitBtnClick(GameObject go)
        {
            PCustomDataType.PBingoTask vo = Singleton<BingoModel>.Instance.GetBingoInfo(curSelectCellID);
            if (vo != null)
            {
                SysBingoVo sysVo = BaseDataMgr.instance.GetSysBingoVo(curSelectCellID);
                // cost[1] fills the dialog text. The confirm lambda reads curSelectCellID when
                // pressed, not when the dialog opened, then sends mode 1 with key 1 and hides the
                // tip.
                ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("BingoView_DiamondCommit_Desc"), sysVo.cost[1]), "SELECT_ONE", () => {
                    Singleton<BingoControl>.Instance.RequestBingoAward(1, 1, (ushort)curSelectCellID);
                    OnTipCloseBtnClick(null);
                }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"), 0, null);
            }
            else
            {
                MessageManager.ShowError(LanguageManager.GetWord("BingoView_DataExpcetion"));
            }
        }
    }
}
