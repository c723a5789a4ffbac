using System;
using System.Collections.Generic;
using com.game;
using com.game.module;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The clan war's battle panel (GuildWarBattleView, on the war map 23201 during the fight):
    // the player stepping onto the totem point (x between 33 and 40) sends 55_6, the server's
    // live update (55_4) gives totem 1 to the player's guild and the panel shows it held;
    // stepping off sends 55_7. FamilyWarControl hands the replies to FamilyWarModel. Answers
    // come from guildwar.script.
    [Collection("AppNet")]
    public class GuildWarTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guildwar.script");
        private FamilyWarModel mode;
        private GuildWarBattleView view;
        private uint mapId;

        public GuildWarTests()
        {
            mapId = MapParser.Instance.MapId;
            MapParser.Instance.MapId = 23201;
            MeVo.instance.guildId = 9;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            mode = ServerSession.Fresh<FamilyWarModel>();
            ServerSession.Fresh<FamilyWarControl>();
            AppMap.Instance.me = null;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            // The live info the server pushes on entering the war map: no totem held yet.
            Proto.GuildWarLiveInfoMsg_55_3 live = new Proto.GuildWarLiveInfoMsg_55_3();
            for (uint key = 1; key <= 3; key++)
            {
                PKeyValue totem = new PKeyValue();
                totem.key = key;
                live.totemInfo.Add(totem);
            }
            mode.UpdateWarInfo(live);
            // The UI root (made with the main view in the game) ticks the open views' Update.
            ViewTree.go.SetActive(true);
            // BattleView gives the panel its child of that name and opens it on the war map.
            view = ServerSession.Fresh<GuildWarBattleView>();
            view.gameObject = GameObject.CreatePlaceholder("GuildWarBattleView");
            view.OpenView();
            session.StepUntil(() => view.IsOpened);
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            MeVo.instance.guildId = 0;
            MapParser.Instance.MapId = mapId;
            session.Dispose();
        }

        [Fact]
        public void SteppingOntoTheTotemPointTakesItForTheGuildAndThePanelShowsItHeld()
        {
            UISprite totem = view.FindInChild<UISprite>("container/panel/task/0");
            Assert.Equal("tuteng_0", totem.spriteName);

            AppMap.Instance.me.transform.localPosition = new Vector3(35f, 0f, 0f);
            session.StepUntil(() => mode.warInfo.totemInfo[0].val == 9);

            Assert.Equal("tuteng_1", totem.spriteName);
        }
    }
}
