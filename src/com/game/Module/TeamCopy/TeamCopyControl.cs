/*
 * Receives team-dungeon replies and pushes their data into the client. Every handler builds its
 * message object and reads it from the received memory stream, then passes the decoded fields on.
 * The data goes to TeamCopyMode, opens or closes views, or shows a message; a nonzero code is
 * generally sent to ErrorCodeManager.ShowError instead. Matching runs in three steps: the match
 * reply opens the match view and sets isMatching, the match result clears it and closes that view,
 * and a cancel goes to UpdateMatchCancel. The grade list is sorted by damage and stored, and later
 * praise replies look up names in it.
 */
using System;
using com.game.vo;
using Proto;
using com.game.manager;
using com.net.interfaces;
using PCustomDataType;
using com.game.data;
using com.game.Public.Message;
using com.game;
using Com.Game.Module.Dungeon;
using Assets.Scripts.com.game.module.BloodTask;
using com.game.module.test;
using Com.Game.Module.Waiting;
namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyControl :BaseControl<TeamCopyControl>
    {
        public TeamCopyControl()
        {

        }

        /// <summary>
        /// Pairs each numeric command code with the handler that decodes that reply; a handler is
        /// reached from the network only through a code registered here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(12546u, Fun_49_2);
            AppNet.main.addCMD(12547u, Fun_49_3);
            AppNet.main.addCMD(12548u, Fun_49_4);
            AppNet.main.addCMD(12551u, CMD_49_7);
            AppNet.main.addCMD(12555u, CMD_49_11);
            AppNet.main.addCMD(12557u, CMD_49_13);
            AppNet.main.addCMD(12558u, CMD_49_14);
            AppNet.main.addCMD(12559u, CMD_49_15);
            AppNet.main.addCMD(12560u, CMD_49_16);
            AppNet.main.addCMD(12561u, CMD_49_17);
            AppNet.main.addCMD(12563u, Fun_49_19);
            AppNet.main.addCMD(12564u, Fun_49_20);
            AppNet.main.addCMD(12565u, Fun_49_21);
            AppNet.main.addCMD(12566u, Fun_49_22);
            AppNet.main.addCMD(12571u, Fun_49_27);
            AppNet.main.addCMD(12572u, Fun_49_28);
            AppNet.main.addCMD(12573u, Fun_49_29);
            AppNet.main.addCMD(12574u, Fun_49_30);
            AppNet.main.addCMD(12576u, Fun_49_32);
        }

        private void Fun_49_32(INetData receiveData)
        {
            TeamDungeonUpdateMirrorOwerMsg_49_32 vo = new TeamDungeonUpdateMirrorOwerMsg_49_32();
            // The message must be read from the stream before any of its fields are used; every
            // handler below follows the same order.
            vo.read(receiveData.GetMemoryStream());

            TeamCopyMode.Instance.UpdateRobotMaster(vo);
        }

        private void Fun_49_30(INetData receiveData)
        {
            TeamDungeonQuitFlagMsg_49_30 vo = new TeamDungeonQuitFlagMsg_49_30();
            vo.read(receiveData.GetMemoryStream());

            TeamCopyMode.Instance.UpdateTeamDungeonQuitFlag(vo.flag);
        }

        private void Fun_49_28(INetData receiveData)
        {
            TeamDungeonNotifyEnterMapMsg_49_28 vo = new TeamDungeonNotifyEnterMapMsg_49_28();
            vo.read(receiveData.GetMemoryStream());

            TeamCopyMode.Instance.ShowIntoCopyTips(vo.mapId);
        }
        
        private void Fun_49_29(INetData receiveData)
        {
            TeamDungeonHalfwayEnterMapMsg_49_29 vo = new TeamDungeonHalfwayEnterMapMsg_49_29();
            vo.read(receiveData.GetMemoryStream());

            // Only a failure is acted on here; a zero code produces no client-side change in this
            // handler.
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        private void Fun_49_27(INetData receiveData)
        {
            TeamDungeonTaskCountMsg_49_27 vo = new TeamDungeonTaskCountMsg_49_27();
            vo.read(receiveData.GetMemoryStream());
            TeamCopyMode.Instance.UpdateTeamDungeonTaskCount(vo);
        }


        private void Fun_49_22(INetData receiveData)
        {
            TeamDungeonEnterMapMsg_49_22 vo = new TeamDungeonEnterMapMsg_49_22();
            vo.read(receiveData.GetMemoryStream());

            if (vo.code !=0 )
            {
                ErrorCodeManager.ShowError(vo.code);
                return;
            }
        }

        private void Fun_49_21(INetData receiveData)
        {
            TeamDungeonDamageRankMsg_49_21 vo = new TeamDungeonDamageRankMsg_49_21();
            vo.read(receiveData.GetMemoryStream());

        }

        private void Fun_49_20(INetData receiveData)
        {
            TeamDungeonResultMsg_49_20 vo = new TeamDungeonResultMsg_49_20();
            vo.read(receiveData.GetMemoryStream());
        }

        private void Fun_49_19(INetData receiveData)
        {
            TeamDungeonMirrorMsg_49_19 vo = new TeamDungeonMirrorMsg_49_19();
            vo.read(receiveData.GetMemoryStream());

            TeamCopyMode.Instance.UpdateRobot(vo.list);
        }

        private void Fun_49_2(INetData data)
        {
            TeamDungeonMatchMsg_49_2 vo = new TeamDungeonMatchMsg_49_2();
            vo.read(data.GetMemoryStream());
            // The waiting indicator is closed before the code is checked, so it goes away on
            // success and failure alike.
            Singleton<WaitingView>.Instance.CloseView();
            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
                Singleton<WaitingView>.Instance.CloseView();
                return;
            }

            (TeamCopyMatchView.Instance).OpenView();
            (TeamCopyMode.Instance).isMatching = true;
            (DragonBallView.Instance).CloseView();
            (DungeonView.Instance).CloseView();
            (BloodTaskView.Instance).CloseView();
        }


        private void Fun_49_3(INetData data)
        {
            TeamDungeonCancelMatchMsg_49_3 vo = new TeamDungeonCancelMatchMsg_49_3();
            vo.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateMatchCancel();
        }

        /// <summary>
        /// 匹配成功
        /// </summary>
        /// <param name="data"></param>
        private void Fun_49_4(INetData data)
        {
            TeamDungeonMatchResultMsg_49_4 vo = new TeamDungeonMatchResultMsg_49_4();
            vo.read(data.GetMemoryStream());

            // Matching ends here whatever the message holds; the team-full check and closing the
            // match view follow.
            Singleton<TeamCopyMode>.Instance.isMatching = false;

            Singleton<TeamConfirmControl>.Instance.IsTeamFull();

            if (TeamCopyMatchView.Instance.IsOpened)
            {
                Singleton<TeamCopyMatchView>.Instance.CloseView();
            }
        }

        private void CMD_49_5(INetData data)
        {
            TeamDungeonTeamInfoMsg_49_5 vo = new TeamDungeonTeamInfoMsg_49_5();
            vo.read(data.GetMemoryStream());

            TeamCopyMode.Instance.TeamInfo = vo;
        }

        private void CMD_49_6(INetData data)
        {
            TeamDungeonQuitTeamMsg_49_6 vo = new TeamDungeonQuitTeamMsg_49_6();
            vo.read(data.GetMemoryStream());
            // The quit is applied first; reasons 1, 2 and 3 each add a different notice, and any
            // other reason shows nothing extra.
            TeamCopyMode.Instance.QuitTeamOk();
            if (vo.reason == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"), MessageManager.ShowType.NORMAL);
            }
            else if (vo.reason == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"), MessageManager.ShowType.NORMAL);
            }
            else if(vo.reason == 3)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1000"), MessageManager.ShowType.NORMAL);
            }
        }

        private void CMD_49_7(INetData data)
        {
            TeamDungeonMemberDamageMsg_49_7 vo = new TeamDungeonMemberDamageMsg_49_7();
            vo.read(data.GetMemoryStream());


            TeamCopyMode.Instance.UpdateMemberDamage(vo.list);
        }

        private void CMD_49_8(INetData data)
        {
        }

        private void CMD_49_10(INetData data)
        {
            TeamDungeonKickOtherMsg_49_10 vo = new TeamDungeonKickOtherMsg_49_10();
            vo.read(data.GetMemoryStream());
        }


        private void CMD_49_11(INetData data)
        {
            TeamDungeonFirstKillerMsg_49_11 vo = new TeamDungeonFirstKillerMsg_49_11();
            vo.read(data.GetMemoryStream());

            TeamCopyFirstKillView.Instance.OpenView(vo);
        }

        private void CMD_49_12(INetData data)
        {
            TeamDungeonCanInvitePeopleMsg_49_12 vo = new TeamDungeonCanInvitePeopleMsg_49_12();
            vo.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateCanInviteList(vo.relationList,vo.guildMemberList);
        }

        private void CMD_49_13(INetData data)
        {
            TeamDungeonActivityStateMsg_49_13 vo = new TeamDungeonActivityStateMsg_49_13();
            vo.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateActivityState(vo.state);
            
        }


        private void CMD_49_14(INetData data)
        {
            
            TeamDungeonGradeInfoMsg_49_14 vo = new TeamDungeonGradeInfoMsg_49_14();
            vo.read(data.GetMemoryStream());

            // Sorted before storing, so teamCopyRateList is always in descending damage order.
            vo.list.Sort(SortList);
            TeamCopyMode.Instance.teamCopyRateList = vo.list;
            

        }

        private void CMD_49_15(INetData data)
        {
            TeamDungeonPraiseMemberMsg_49_15 vo = new TeamDungeonPraiseMemberMsg_49_15();
            vo.read(data.GetMemoryStream());

            if (vo.code == 0)
            {
                // On success the notice is built from the name of each grade entry whose id
                // matches the praised role; with no match nothing is shown.
                foreach (PMemberGrade p in TeamCopyMode.Instance.teamCopyRateList)
                {
                    if (p.id == vo.roleId)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_700") + p.name + LanguageManager.GetWord("TeamCopyControl_800"), MessageManager.ShowType.NORMAL);
                    }
                }
            }
            else
            {
                ErrorCodeManager.ShowError(vo.code);
            }
        }

        private void CMD_49_16(INetData data)
        {
            TeamDungeonPraiseInfoMsg_49_16 vo = new TeamDungeonPraiseInfoMsg_49_16();
            vo.read(data.GetMemoryStream());

            TeamCopyMode.Instance.zanNum = vo.num;
            // Notifies listeners with code 10 after the praise count is replaced; a received
            // praise uses code 11 after adding one.
            TeamCopyMode.Instance.DataUpdate(10);
            
        }

        private void CMD_49_17(INetData data)
        {
            TeamDungeonRecvPraiseMsg_49_17 vo = new TeamDungeonRecvPraiseMsg_49_17();
            vo.read(data.GetMemoryStream());

            TeamCopyMode.Instance.zanNum++;
            MessageManager.Show(vo.name + LanguageManager.GetWord("TeamCopyControl_900"), MessageManager.ShowType.NORMAL);
            TeamCopyMode.Instance.DataUpdate(11);
        }

        private void CMD_49_18(INetData data)
        {
            TeamDungeonChangeMapMsg_49_18 vo = new TeamDungeonChangeMapMsg_49_18();
            vo.read(data.GetMemoryStream());

            if (vo.code != 0)
            {
                ErrorCodeManager.ShowError(vo.code);
                return;
            }

            // The copy is switched before the notice, which names the new map by looking up its
            // SysMapVo.
            TeamCopyMode.Instance.ChangeCopy(vo.mapId);

            MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1100") + BaseDataMgr.instance.GetDataById<SysMapVo>(vo.mapId).name, MessageManager.ShowType.NORMAL);
        }


        /// <summary>
        /// Comparator that puts higher damage first: for damages 500 and 300 it returns -1, so 500
        /// sorts ahead; equal damage returns 0.
        /// </summary>
        private int SortList(PMemberGrade left, PMemberGrade right)
        {
            if (left.damage < right.damage)
            {
                return 1;
            }
            else if (left.damage > right.damage)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

    }
}
