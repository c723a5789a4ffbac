using System;
using System.Collections.Generic;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.SystemSetting;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>
    /// Changing line as the program joins it: the main screen's line button asks the lines
    /// (4_32 type 2), SystemSettingControl opens ChangeLineView with them, and pressing a line
    /// fills the progress bar, asks for it (4_33) and the server puts the player on the same map
    /// on that line (4_1).
    /// </summary>
    [Collection("AppNet")]
    public class ChangeLineTests : IDisposable
    {
        private ServerSession session = new ServerSession("../World/world.script");
        private List<int> codes;

        public ChangeLineTests()
        {
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            ServerSession.Fresh<SystemSettingMode>();
            ServerSession.Fresh<SystemSettingControl>();
            ServerSession.Fresh<ChangeLineView>();
            ServerSession.Fresh<ChangeLineProgressView>();
            ServerSession.Fresh<MapControl>();
            Singleton<MapMode>.Instance.Clear();
            codes = session.Record(Singleton<MapMode>.Instance);
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            // Alive, so the hero stands idle while the line change's progress bar fills.
            MeVo.instance.Hp = 800;
            MeVo.instance.CurHp = 800;
            // The player starts on line 1 of the main city.
            Singleton<MapMode>.Instance.changeScene(10000u);
            session.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER) && Singleton<MainLeftView>.Instance.IsOpened);
            codes.Clear();
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            session.Dispose();
            AppMap.Instance.me = null;
        }

        [Fact]
        public void PressingALineTakesThePlayerToThatLineOfTheSameMap()
        {
            Button lineButton = Singleton<MainLeftView>.Instance.FindInChild<Button>("map/line");
            UICamera.Click(lineButton.gameObject);
            session.StepUntil(() => Singleton<ChangeLineView>.Instance.IsOpened);
            Assert.Equal(1u, Singleton<SystemSettingMode>.Instance.My_instance);

            Button line2 = Singleton<ChangeLineView>.Instance.m_grid.transform.GetChild(1).GetComponent<Button>();
            UICamera.Click(line2.gameObject);
            session.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
            Assert.Equal(2u, Singleton<MapMode>.Instance.Line);
            Assert.Equal(10000u, MapParser.Instance.MapId);
        }
    }
}
