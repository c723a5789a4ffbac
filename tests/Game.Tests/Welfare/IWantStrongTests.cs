using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The "get stronger" guide (guide 107): its level tab lists the ways of config.txt
    // (SysGuideProduct 1) with the level each needs; a way the player's level reaches opens its
    // screen from its button (the new-server gift packs), one above it cannot be pressed.
    [Collection("AppNet")]
    public class IWantStrongTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/nsa_more.script");
        private int level = MeVo.instance.Level;

        public IWantStrongTests()
        {
            NewServerActivityMode mode = ServerSession.Fresh<NewServerActivityMode>();
            ServerSession.Fresh<NewServerActivityControl>();
            // The packs' screen stays open while the packs on sale last (29_139, nsa_more.script).
            session.StepUntil(() => mode.HasBuyedGiftTypeList() != null);
            ServerSession.Listen<RoleControl>();
            session.PushLevel(10);
            ServerSession.Fresh<NewServerLimitGiftView>();
        }

        public void Dispose()
        {
            MeVo.instance.Level = level;
            session.Dispose();
        }

        [Fact]
        public void LevelTabListsTheWaysAndAReachedOneOpensItsScreen()
        {
            // The view is internal to the game's assembly.
            object view = Internal.Fresh("com.game.module.IWantStrong.IWantStrongView");
            UIGuideConst.openByUIGuideID(107);
            session.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            GameObject root = (GameObject) Internal.Get(view, "gameObject");
            UICamera.Click(root.transform.Find("function/chb_2").gameObject);

            List<Transform> ways = new List<Transform>();
            foreach (Transform row in root.transform.Find("Container/grid"))
            {
                if (row.gameObject.activeSelf)
                {
                    ways.Add(row);
                }
            }
            Assert.Equal(2, ways.Count);
            Assert.Equal("New-server packs", ways[0].Find("name").GetComponent<UILabel>().text);
            Assert.Equal("Lv.1", ways[0].Find("lvl").GetComponent<UILabel>().text);
            Assert.Equal("Abyss trial", ways[1].Find("name").GetComponent<UILabel>().text);
            Assert.False(ways[1].Find("btn_go").GetComponent<Button>().isEnabled);

            Button go = ways[0].Find("btn_go").GetComponent<Button>();
            Assert.True(go.isEnabled);
            UICamera.Click(go.gameObject);
            session.StepUntil(() => Singleton<NewServerLimitGiftView>.Instance.IsOpened);

            Assert.False((bool) Internal.Get(view, "IsOpened"));
            Assert.Empty(session.Shown);
        }
    }
}
