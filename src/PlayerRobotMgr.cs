/*
 * Holds a list of robot entries until CreateRobot turns each one into a machine-flagged player,
 * gives it a random name when it has none, attaches the stored callback and adds it through
 * PlayerMgr. SetRobot has to come first, because CreateRobot clears the list afterwards: a second
 * call creates nothing and sets IsPVPRobot to false.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.login.rolecreate;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;

class PlayerRobotMgr : Singleton<PlayerRobotMgr>
{
    private List<PRobot> robotlist;
    private Action<RoleDisplay> createCallBack;

    public bool IsPVPRobot { get; private set; }

    public void SetRobot(List<PRobot> list, Action<RoleDisplay> createCallBack)
    {
        if ( list == null || list.Count == 0)
        {
            robotlist = null;
            createCallBack = null;
        }
        else
        {
            robotlist = list;
           this.createCallBack = createCallBack;
        }
    }

    public void CreateRobot()
    {
        // Set on every call, so it tells whether this particular call had robots to create.
        IsPVPRobot = robotlist != null;
        if (robotlist != null)
        {
            foreach (PRobot o in robotlist)
            {
                PlayerVo playerVo = VoUtils.ToPlayerVo(o);
                playerVo.isMachine = true;
                if (string.IsNullOrEmpty(playerVo.Name))
                {
                    playerVo.Name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0);
                }
                playerVo.CreateCallBack = createCallBack;
                PlayerMgr.instance.addPlayer(playerVo);
            }
        }
        robotlist = null;
    }
}
