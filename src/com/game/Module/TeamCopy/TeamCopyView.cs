/*
 * Shows the team dungeon panel: a column of group tabs, a scrolling list of the chosen group's
 * dungeon entries, and buttons to start a solo match or go to team play for the selected entry.
 * TeamCopyMode supplies the data. Opening the view asks it for information, and its dataUpdated
 * event (hooked in RegisterUpdateHandler) drives the rest by code: rebuilding tabs and list,
 * toggling the matching popup, or refreshing the tip and zan labels. A rebuild runs ResetTab,
 * which may pick TeamCopyMode.group, then ChangeGroup, which fills the list and calls
 * AutoSelectItem. The selected entry is held in selectCopyItem, and its id in the static
 * selectCopyId so later rebuilds can restore it.
 */
using Com.Game.Module.Copy;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.Team;
using com.game.module.test;
using com.game.Public.Confirm;
using System.Collections.Generic;
using com.game.module.Experience;
using UnityEngine;
using com.game.vo;
using PCustomDataType;

namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyView : BaseView<TeamCopyView>
    {
        private UILabel labTime;
        private UILabel labTip;
        private UILabel zanNum;
        public Button btnSingleMatch;
        private Button btnMultiMatch;
        private Button btnClose;
        private ItemAsynCreater _itemList;
        private UIScrollView copyListScrollView;
        private ItemAsynCreater tabList;
        private GameObject matching;
        private UILabel matchTime;
        /// <summary>
        /// Static, so the last selected copy id outlives this view instance; 0 means there is
        /// nothing to restore.
        /// </summary>
        private static int selectCopyId = 0;

        /// <summary>
        /// Set only through ChangeSelectItem and only to an entry whose IsOpen is true; while it is
        /// null both match buttons do nothing.
        /// </summary>
        public TeamCopyItem selectCopyItem;

        private UICenterOnChild centerOnChild;
        private com.game.Public.UIArrowScrollMove ScrollArrow;

        public override int panelID
        {
            get { return 62; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// Binds widgets by child path and wires the button handlers. The two ItemAsynCreater pools
        /// use their existing "item" children as templates for tab and copy entries. The zan label
        /// starts hidden until showZanNum shows it.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("rule").onPress = (go, state) =>
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
            btnClose = FindInChild<Button>("btn_close");
            btnSingleMatch = FindInChild<Button>("btn_SingleMatch");
            btnSingleMatch.label.text = LanguageManager.GetWord("TeamCopyView_800");
            btnMultiMatch = FindInChild<Button>("btn_MultiMatch");
            btnClose.onClick    = CloseOnClick;
            btnSingleMatch.onClick = SingleMatchOnClick;
            btnMultiMatch.onClick    = MultiMatchOnClick;
            labTime = FindInChild<UILabel>("num");
            labTip = FindInChild<UILabel>("tip");
            NGUITools.SetActive(labTip, true);
            tabList = FindChild("left/panel/grid").AddMissingComponent<ItemAsynCreater>();
            tabList.itemTemplete = NGUITools.FindChild(tabList.gameObject, "item");

            _itemList = FindChild("scrollView/grid").AddMissingComponent<ItemAsynCreater>();
            _itemList.itemTemplete = FindChild("scrollView/grid/item");
            copyListScrollView = FindInChild<UIScrollView>("scrollView");
            // The arrow helper is tied to the copy list's scroll view and pool, and later scrolls
            // to an entry through AutoMoveAppointedPosion.
            ScrollArrow = FindChild("arrow").AddMissingComponent<com.game.Public.UIArrowScrollMove>().Init(copyListScrollView.gameObject, _itemList);
            zanNum = FindInChild<UILabel>("zan");
            NGUITools.SetActive(zanNum, false);
            centerOnChild = FindInChild<UICenterOnChild>("scrollView/grid");


        }
        
        /// <summary>
        /// Does nothing without a selection. If ExperienceMode.CheckShowQuitTips returns true the
        /// method stops, leaving the same fight-point check to the delegate it was handed;
        /// otherwise the check runs below. When the copy's required fight value exceeds the
        /// player's FightPoint, an OK/Cancel alert is shown with ConfirmSingleMatch as its
        /// callback; otherwise the match starts at once.
        /// </summary>
        private void SingleMatchOnClick(GameObject go)
        {
            if (selectCopyItem == null)
            {
                return;
            }
            if (ExperienceMode.CheckShowQuitTips(delegate
            {
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), "OK_CANCEL", ConfirmSingleMatch);
                }
                else
                {
                    ConfirmSingleMatch();
                }
            }))
            {
                return;
            }
            if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_100"), "OK_CANCEL", ConfirmSingleMatch);
                return;
            }
            else
            {
                ConfirmSingleMatch();                
            }
        }
        /// <summary>
        /// When MapParser reports IsShowQuitTips, the current copy is quit first, and the match
        /// call is stored in MapMode.changeMapFunc instead of running now. Otherwise the match
        /// request goes out directly. Either way the waiting view is opened against the single
        /// match button.
        /// </summary>
        private void ConfirmSingleMatch()
        {
            if (MapParser.Instance.IsShowQuitTips)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                Singleton<MapMode>.Instance.changeMapFunc = delegate
                {             
                    Singleton<TeamCopyMode>.Instance.Match((uint)selectCopyItem.TeamCopyVo.id);
                    Singleton<Waiting.WaitingView>.Instance.DelayOpenView(btnSingleMatch);
                };
            }
            else
            {
                Singleton<TeamCopyMode>.Instance.Match((uint)selectCopyItem.TeamCopyVo.id);
                Singleton<Waiting.WaitingView>.Instance.DelayOpenView(btnSingleMatch);               
            }
        }

        /// <summary>
        /// Uses the same fight-point guard as the solo path, with its own alert text, before
        /// ConfirmMultiMatch; it does nothing without a selection.
        /// </summary>
        private void MultiMatchOnClick(GameObject go)
        {
            if (selectCopyItem != null)
            {
                if ((ulong)selectCopyItem.NeedFight > MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyView_200"), "OK_CANCEL", ConfirmMultiMatch);

                }
                else
                {
                    ConfirmMultiMatch();
                }
            }

        }

        /// <summary>
        /// Checks the selection again because, as an alert callback, it can run after the selection
        /// changed. A team leader is asked to confirm switching the team target to this copy. On
        /// OK, the team map is changed, passing the map level and the player's level plus 750, and
        /// the team view opens on the copy. Anyone else opens the team view directly.
        /// </summary>
        private void ConfirmMultiMatch()
        {
            if (selectCopyItem == null)
            {
                return;
            }
            if (Singleton<TeamMode>.Instance.IsLeader())
            {
                // The team copy id is used directly as a SysMapVo id, and that row's name is
                // appended to the prompt.
                SysMapVo vo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)selectCopyItem.TeamCopyVo.id);
                ConfirmMgr.Instance.ShowOkCancelAlert2(LanguageManager.GetWord("TeamCopyView_900") + vo.name, "CHANGE_TEAM_TARGET",
                    delegate
                    {
                        Singleton<TeamControl>.Instance.ChangeMap((uint)selectCopyItem.TeamCopyVo.id, (ushort)vo.lvl, (ushort)(MeVo.instance.Level+750));
                        Singleton<TeamView>.Instance.OpenView((uint)selectCopyItem.TeamCopyVo.id);
                    });
            }
            else
            {
                Singleton<TeamView>.Instance.OpenView((uint)selectCopyItem.TeamCopyVo.id);
            }
        }

        private void TrumpChoiceCallBack()
        {
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Builds one tab per dungeonDic key from 1 up to the dictionary's count, using pool item
        /// key minus 1, and hides surplus pooled tabs. A key that is missing or holds an empty list
        /// leaves its tab untouched. Each tab is named after its key so OnTabChange can parse the
        /// group back. A tab whose first dungeon's map level is above the player's is locked: its
        /// collider is off, it gets a grey sprite and a darker label.
        /// </summary>
        private void ResetTab()
        {
            int tabCount = Singleton<TeamCopyMode>.Instance.dungeonDic.Count;
            if (tabCount <= 0)
            {
                // With an empty dictionary the existing tabs stay as they are and no group is
                // picked.
                return;
            }
            for (int i = tabCount; i < tabList.itemList.Count; i++)
            {
                tabList.itemList[i].SetActive(false);
            }
            for (int i = 1; i <= tabCount; i++)
            {
                List<PTeamDungeon> teamDungeon;
                if (!Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(i, out teamDungeon))
                {
                    continue;
                }
                if (teamDungeon.Count <= 0)
                {
                    continue;
                }
                UIToggle toggle = tabList.GetPoolItem<UIToggle>(i - 1);                                
                // Only tabs that are off get a white label here; the active tab keeps its current
                // label colour.
                if (!toggle.value)
                {
                    toggle.FindChild("label").GetComponent<UILabel>().color = Color.white;
                }
                toggle.name = i.ToString();
                // The group's first dungeon stands for the whole tab: its group name sets the
                // labels and its map level sets the lock.
                PTeamDungeon teamdungeon = teamDungeon[0];
                SysTeamDungeonVo sysTeamDungeonVo = BaseDataMgr.instance.GetDataById<SysTeamDungeonVo>(teamdungeon.id);
                SysMapVo sysMapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(teamdungeon.id);
                toggle.gameObject.FindInChild<UILabel>("label").text = sysTeamDungeonVo.group_name;
                toggle.gameObject.FindInChild<UILabel>("hightlight/label").text = sysTeamDungeonVo.group_name;
                toggle.onStateChange = OnTabChange;
                // A group is picked only while group is -1. It becomes the group before the first
                // locked one (at least group 1), or the last group if the player meets its level.
                // Example: groups at levels 10, 20, 30 and player level 25 lock group 3 first, so
                // group becomes 2.
                if (MeVo.instance.Level < sysMapVo.lvl || i == tabCount)
                {
                    if (Singleton<TeamCopyMode>.Instance.group == -1)
                    {
                        if (i == tabCount && MeVo.instance.Level >= sysMapVo.lvl)
                        {
                            Singleton<TeamCopyMode>.Instance.group = i;
                        }
                        else
                        {
                            Singleton<TeamCopyMode>.Instance.group = Mathf.Max(i - 1, 1);
                        }
                    }
                }

                if (MeVo.instance.Level >= sysMapVo.lvl)
                {
                    toggle.GetComponent<BoxCollider>().enabled = true;
                    toggle.gameObject.FindInChild<UISprite>("label/background").spriteName = "anniu7";
                }
                else
                {
                    toggle.GetComponent<BoxCollider>().enabled = false;
                    toggle.gameObject.FindInChild<UISprite>("label/background").spriteName = "anniu6_hui";
                    toggle.gameObject.FindInChild<UILabel>("label").color = new Color(0x3e / 255f, 0x3b / 255f, 0x39 / 255f);
                }

            }
            tabList.Reposition();
        }

        /// <summary>
        /// UIToggle.current is the toggle that raised the change, and its name holds the group key
        /// set in ResetTab. Turning a tab off does nothing.
        /// </summary>
        private void OnTabChange(bool state)
        {
            if (state)
            {
                ChangeGroup(int.Parse(UIToggle.current.name));
            }
        }


        /// <summary>
        /// Stores the group in TeamCopyMode, then fills the copy list from that group's dungeons,
        /// reusing pool slots by index and hiding extras. A missing or empty group returns right
        /// after being stored, leaving the old list and time label in place. After filling, the
        /// remaining/max label is refreshed and a selection is restored.
        /// </summary>
        private void ChangeGroup(int group)
        {
            Singleton<TeamCopyMode>.Instance.group = group;
            List<PTeamDungeon> teamDungeon;
            Singleton<TeamCopyMode>.Instance.dungeonDic.TryGetValue(Singleton<TeamCopyMode>.Instance.group, out teamDungeon);
            if (teamDungeon == null || teamDungeon.Count == 0)
            {
                return;
            }
            int itemCount = teamDungeon.Count;
            for (int i = itemCount; i < _itemList.itemList.Count; i++)
            {
                _itemList.itemList[i].SetActive(false);
            }
            for (int i = 0; i < itemCount; i++)
            {
                TeamCopyItem item = _itemList.GetPoolItem<TeamCopyItem>(i);
                item.Set(teamDungeon[i]);
            }
            _itemList.Reposition();
            // NGUI colour tags wrap the caption and the remaining/maximum counts separately.
            labTime.text = "[9d7354]"+LanguageManager.GetWord("TeamCopyView_500") + "[-][5b3818]"+ Singleton<TeamCopyMode>.Instance.remainTime+"/"+Singleton<TeamCopyMode>.Instance.maxTime +"[-]";           
            AutoSelectItem();
           
        }

        /// <summary>
        /// Runs on update code 1. ResetTab may choose TeamCopyMode.group, then the tab at index
        /// group minus 1 is switched on before the list is filled for that group.
        /// </summary>
        private void UpdateItemList()
        {
            ResetTab();
            if (tabList.itemList.Count > 0)
            {
                tabList.itemList[Singleton<TeamCopyMode>.Instance.group - 1].GetComponent<UIToggle>().value = true;
            }
            ChangeGroup(Singleton<TeamCopyMode>.Instance.group);
        }
        /// <summary>
        /// Always clears the previous selection first, and selects the new item only if IsOpen, so
        /// a closed copy leaves nothing selected. selectCopyId is written only on success and
        /// otherwise keeps its previous id.
        /// </summary>
        private void ChangeSelectItem(TeamCopyItem item)
        {
            if (selectCopyItem != null)
            {
                selectCopyItem.Selected(false);
                selectCopyItem = null;
            }
            if (item.IsOpen)
            {
                selectCopyItem = item;
                selectCopyItem.Selected(true);
                selectCopyId = selectCopyItem.TeamCopyVo.id;
            }
        }

        /// <summary>
        /// First tries to restore the copy whose id is in selectCopyId, resetting the id to 0 if
        /// the current list lacks it. With no id to restore, the first list entry goes to
        /// ChangeSelectItem as soon as any open entry exists. Finally the arrow helper scrolls to
        /// selectIndex.
        /// </summary>
        private void AutoSelectItem()
        {
            if (_itemList.itemList.Count > 0)
            {
                int selectIndex = 0;
                if (selectCopyId > 0)
                {
                    GameObject teamcopy = _itemList.itemList.Find(s => s.GetComponent<TeamCopyItem>().TeamCopyVo.id == selectCopyId);
                    if (teamcopy == null)
                    {
                        selectCopyId = 0;
                    }
                    else
                    {
                        TeamCopyItem item = teamcopy.GetComponent<TeamCopyItem>();
                        ChangeSelectItem(item);
                        // A scroll target is set only when the restored entry sits at index 2 or
                        // later, as its index plus one; index 4 gives 5, while index 0 or 1 leaves
                        // 0.
                        if (_itemList.itemList.IndexOf(teamcopy) > 1)
                        {
                            for (int i = 0; i < _itemList.itemList.Count; i++)
                            {
                                if (_itemList.itemList[i].GetComponent<TeamCopyItem>().TeamCopyVo.id ==
                                    selectCopyId)
                                {
                                    selectIndex = i + 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (selectCopyId == 0)
                {
                    for (int i = 0; i < _itemList.itemList.Count; i++)
                    {
                        TeamCopyItem item = _itemList.itemList[i].GetComponent<TeamCopyItem>();
                        if (item.IsOpen)
                        {
                            TeamCopyItem firstItem = _itemList.itemList[0].GetComponent<TeamCopyItem>();
                            ChangeSelectItem(firstItem);
                            break;
                        }
                    }
                }
                ScrollArrow.AutoMoveAppointedPosion(selectIndex);
            }
        }

        /// <summary>
        /// After the selection changes, the list is searched for selectCopyId, and the arrow helper
        /// scrolls to its index plus one, or to 0 if it is absent. A closed entry leaves
        /// selectCopyId unchanged, so clicking one scrolls to the previously selected copy.
        /// </summary>
        public void ClickSelectItem(TeamCopyItem item)
        {
            ChangeSelectItem(item);

            int selectIndex = 0;
            for (int i = 0; i < _itemList.itemList.Count; i++)
            {
                if (_itemList.itemList[i].GetComponent<TeamCopyItem>().TeamCopyVo.id == selectCopyId)
                {
                    selectIndex = i + 1;
                    break;
                }
            }
            ScrollArrow.AutoMoveAppointedPosion(selectIndex);            
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamCopyView;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamCopyView;
        }

        /// <summary>
        /// Dispatches TeamCopyMode's update codes. Code 2 opens the matching popup, whose cancel
        /// action cancels the match and closes it; 3 closes that popup; 1 rebuilds tabs and list; 9
        /// refreshes the tip; 10 and 11 refresh the zan count. Other codes are ignored.
        /// </summary>
        private void UpdateTeamCopyView(object sender, int code)
        {
            switch (code)
            {
                case 2:
                    Singleton<MatchingView>.Instance.OpenView(delegate
                    {
                        Singleton<TeamCopyMode>.Instance.CancelMatch();
                        Singleton<MatchingView>.Instance.CloseView();
                    });
                    Singleton<MatchingView>.Instance.content = LanguageManager.GetWord("TeamCopyView_700");
                    break;
                case 3:
                    Singleton<MatchingView>.Instance.CloseView();
                    break;
                case 1:
                    UpdateItemList();
                    break;
                case 9:
                    UpdateTip();
                    break;
                case 10:
                case 11:
                    showZanNum();
                    break;

            }
        }

        /// <summary>
        /// The tip is drawn at once; tabs and list are built only in UpdateItemList, which is
        /// reached through update code 1.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            UpdateTip();
            Singleton<TeamCopyMode>.Instance.GetTeamCopyInfo();
        }

        /// <summary>
        /// While IsDoubleTime is set, DifferentManager's double text is shown inside a colour tag;
        /// otherwise its second text is shown untagged.
        /// </summary>
        void UpdateTip()
        {
            if (Singleton<TeamCopyMode>.Instance.IsDoubleTime)
            {
                labTip.text = "[675446]" + DifferentManager.instance.GetTeamCopyDoubleText() + "[-]";
            }
            else
            {
                labTip.text = DifferentManager.instance.GetTeamCopyDoubleText2();
            }
        }
        /// <summary>
        /// A zero count leaves the label as it is, which is hidden from Init unless an earlier
        /// update showed it.
        /// </summary>
        void showZanNum()
        {
            uint zan = Singleton<TeamCopyMode>.Instance.zanNum;

            if (zan > 0)
            {
                NGUITools.SetActive(zanNum, true);
                zanNum.text = string.Format("[FFFFFF]{0}[-]", zan.ToString()) + LanguageManager.GetWord("TeamCopyView_600");
            }
        }
    }
}
