/*
 * Entry popup for the robber raid, opened from an NPC dialog. Init binds the buttons and fills in
 * the localized labels. Each open shows the reward items from guild robber config row 1 and the
 * remaining reward count. A code 39 from the guild model refreshes only the count. The start and
 * auto-match buttons both pick the target map from misc config row 1010, keyed by the current NPC
 * id, and fall back to 97100. The invite and help buttons open the team selection and rules views.
 */
using UnityEngine;
using com.game.module.Team;
using com.game.module.NpcDialog;
using Com.Game.Module.TeamCopy;
using com.game.Public.Message;
using com.game.module.test;
using com.game.Public.Rules;
using com.game.manager;
using com.game.data;
using com.game.vo;
using System.Collections.Generic;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 强盗来袭view
    /// </summary>
    public class GuildRobberView : BaseView<GuildRobberView>
    {
        public override string url
        {
            get
            {
                return "UI/Guild/GuildRobberView.assetbundle";
            }
        }
        public override int panelID
        {
            get
            {
                // The help button also passes this id to RulesView to choose which rules to show.
                return 138;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        UILabel lab_title;
        Button btn_start;
        UILabel lab_startKey;
        Button btn_invite;
        UILabel lab_inviteKey;
        Button btn_help;
        UILabel lab_awardKey;
        UIScrollView sv_award;
        UIGrid grid_award;
        GameObject temp_goodsItem;
        UILabel lab_timesKey;
        UILabel lab_timesV;
        UILabel lab_CaptainReward;

        Button btn_close;
        Button btn_autoMatch;
        /// <summary>
        /// 匹配按钮
        /// </summary>
        /// <param name="obj"></param>
        private void OnAutoMatchClick(GameObject obj)
        {
            // A full team cannot match, so a message is shown and nothing is sent.
            if (TeamMode.Instance.IsTeamFull())
            {
                MessageManager.Show("队伍已满");
                return;
            }

            //进入强盗战场
            uint mapId = 97100;
            // num holds pairs of [npcId, mapId], and the first pair whose npcId equals
            // CurrentNpcId wins. For example, with pairs [5,200] and [7,300] and NPC 7, the map
            // becomes 300. If the row is missing or nothing matches, 97100 stays.
            SysMiscClient miscClient = BaseDataMgr.instance.GetDataById<SysMiscClient>(1010);
            if (miscClient != null)
            {
                for (int i = 0; i < miscClient.num.Length; i++)
                {
                    if (miscClient.num[i][0] == NpcDialogModel.Instance.CurrentNpcId)
                    {
                        mapId = miscClient.num[i][1];
                        break;
                    }
                }
            }
            uint mapID = mapId;
            // The map is stored on TeamCopyMode and also passed to Match, and then this popup
            // closes.
            TeamCopyMode.Instance.mapId = mapID;

            TeamCopyMode.Instance.Match(mapID);
            CloseView();
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = OnCloseBtnClick;

            lab_title = FindInChild<UILabel>("title");

            btn_start = FindInChild<Button>("btn_start");
            btn_start.onClick = OnStartBtnClick;
            lab_startKey = FindInChild<UILabel>("btn_start/label");

            btn_invite = FindInChild<Button>("btn_invite");
            btn_invite.onClick = OnInviteBtnClick;
            lab_inviteKey = FindInChild<UILabel>("btn_invite/label");

            btn_help = FindInChild<Button>("btn_help");
            btn_help.onClick = OnHelpBtnClick;

            lab_awardKey = FindInChild<UILabel>("go_awardRoot/lab_awardKey");

            sv_award = FindInChild<UIScrollView>("go_awardRoot/go_list/sv_list");
            grid_award = NGUITools.FindInChild<UIGrid>(sv_award.gameObject, "grid_award");
            temp_goodsItem = FindChild("go_awardRoot/temp_goodsItem");

            lab_timesKey = FindInChild<UILabel>("go_times/lab_timesKey");
            lab_timesV = FindInChild<UILabel>("go_times/lab_timesV");
            lab_CaptainReward = FindInChild<UILabel>("lab_CaptainReward");

            btn_autoMatch = FindInChild<Button>("btn_match");
            btn_autoMatch.onClick = OnAutoMatchClick;
            // The localized labels are set once here, not on each open.
            LangText();
        }
        private void LangText()
        {
            lab_title.text = LanguageManager.GetWord("GuildRobberView_Title");
            lab_startKey.text = LanguageManager.GetWord("GuildRobberView_BtnKey_Start");
            lab_inviteKey.text = LanguageManager.GetWord("GuildRobberView_BtnKey_Invite");
            lab_awardKey.text = LanguageManager.GetWord("GuildRobberView_Key_Award");
            lab_timesKey.text = LanguageManager.GetWord("GuildRobberView_Key_times");
            lab_CaptainReward.text = LanguageManager.GetWord("GuildRobberView_Key_CaptainReward");
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnCloseBtnClick(GameObject go)
        {
            CloseView();
        }
        /// <summary>
        /// 挑战按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnStartBtnClick(GameObject go)
        {
            // Starting needs a team list of at least two members, all of them on the same map. If
            // either check fails, an error shows and no request is sent.
            if (TeamMode.Instance.MyTeamInfo == null || TeamMode.Instance.MyTeamInfo.list.Count < 2)
            {
                MessageManager.ShowError(LanguageManager.GetWord("GuildRobberView_Condition_MemberNum"));
                return;
            }
            if (!TeamMode.Instance.IsTeamMemberInTheSameMap())
            {
                MessageManager.ShowError(LanguageManager.GetWord("GuildRobberView_Condition_MemberMapId"));
                return;
            }
            //进入强盗战场
            uint mapId = 97100;
            // This uses the same NPC-to-map lookup and 97100 default as auto-match.
            SysMiscClient miscClient = BaseDataMgr.instance.GetDataById<SysMiscClient>(1010);
            if (miscClient != null)
            {
                for (int i = 0; i < miscClient.num.Length; i++)
                {
                    if (miscClient.num[i][0] == NpcDialogModel.Instance.CurrentNpcId)
                    {
                        mapId = miscClient.num[i][1];
                        break;
                    }
                }
            }
            // The lookup key is CurrentNpcId, but NpcDialogModel's Id is what is sent along with
            // the map.
            TeamControl.Instance.IntoMap(mapId, NpcDialogModel.Instance.Id);
        }
        /// <summary>
        /// 邀请按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnInviteBtnClick(GameObject go)
        {
            //邀请入队
            CloseView();
            // The popup is closed before the team selection view opens with true and 0.
            TeamSelectView.Instance.OpenView(true, 0);
        }
        /// <summary>
        /// 规则按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnHelpBtnClick(GameObject go)
        {
            RulesView.instance.ShowWindow(panelID);
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowAward();
            ShowTimes();
        }

        private void ShowAward()
        {
            // The award scroll view is reset to the origin before the list is refilled.
            ExtendUtils._Reset_(sv_award, Vector3.zero);
            SysGuildRobberVo sysVo = BaseDataMgr.instance.GetGuideRobberVoList(1);
            int index = 0;
            if (null != sysVo)
            {
                // The three reward fields of config row 1 go to GetDropItems. If the row is
                // missing or the result is null, no items are shown and every existing child is
                // hidden below.
                List<uint> itemIds = BaseDataMgr.instance.GetDropItems(new uint[] { sysVo.reward, sysVo.reward_1, sysVo.reward_2 }, true);
                if (null != itemIds)
                {
                    for (int i = 0; i < itemIds.Count; i++)
                    {
                        Transform trans;
                        // index counts the children used so far. An existing grid child at that
                        // index is reused and shown; past the end, the template item is cloned and
                        // attached to the grid.
                        if (index < grid_award.transform.childCount)
                        {
                            trans = grid_award.transform.GetChild(index); ;
                            trans.gameObject.SetActive_EX(true);
                        }
                        else
                        {
                            GameObject dupGameObj = GameObject.Instantiate(temp_goodsItem);
                            trans = dupGameObj.transform;
                            UtilsHelper.AddChild(grid_award.transform, trans);
                        }
                        index++;

                        trans.name = itemIds[i].ToString();
                        // A clone may lack an ItemContainer, so one is added. Every container,
                        // reused or new, is reinitialized before its item id is set.
                        ItemContainer container = trans.GetComponent<ItemContainer>();
                        if (container == null)
                        {
                            container = trans.gameObject.AddComponent<ItemContainer>();
                        }
                        container.initContainer();
                        container.setGoods(itemIds[i], 0);
                        container.SetBind(0);
                        container.updateGoodsSprite();
                        container.setTipsActive(true);
                        container.SetActive(true);
                    }
                }
            }
            // Unused children are hidden from the last one back down to index. For example, 6
            // children and 4 items hides children 5 and then 4.
            int childCount = grid_award.transform.childCount;
            while (index < childCount)
            {
                grid_award.transform.GetChild(--childCount).gameObject.SetActive_EX(false);
            }
            grid_award.Reposition();
        }

        private void ShowTimes()
        {
            // The remaining reward count is inserted into the localized format string.
            lab_timesV.text = string.Format(LanguageManager.GetWord("GuildRobberView_Award_NoTimes"), GuildMode.Instance.RobberRemainAwardTimes);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            GuildMode.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            GuildMode.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == GuildMode.Instance)
            {
                // Only the times label depends on this code; the award list is built only when the
                // view opens.
                if (code == 39)
                {
                    ShowTimes();
                }
            }
        }
    }
}
