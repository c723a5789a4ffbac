using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.KingWar;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king war's challenge tab (KingWarView's war tab, its phase-one panel
    // KingWarOneSimpleView): the inspire button, paid with a small potion from the bag
    // (SysMiscClient 1018), sends 155_6 and the panel shows the inspire bonus KingWarControl hands
    // to KingWarMode. Answers come from kinginspire.script.
    [Collection("AppNet")]
    public class KingInspireTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/kinginspire.script");
        private KingWarMode mode;
        private KingWarView view;

        public KingInspireTests()
        {
            mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            view = ServerSession.Fresh<KingWarView>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsGuideToGetView>();
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        private void OpenWarTab()
        {
            System.Collections.Generic.List<int> codes = session.Record(mode);
            view.OpenViewByType(KingWarView.KingWarEnum.war);
            // Code 4: the task bingo is in and the panel is built from it.
            session.StepUntil(() => view.IsOpened && mode.RoleSurfaceInfoList.Count == 1 && codes.Contains(4));
            PlayerLoop.Step();
        }

        private void PressInspire()
        {
            UICamera.Click(view.FindChild("KingWarView/PhaseOne/war/challenge/btn_guwu"));
        }

        [Fact]
        public void InspirePaidFromTheBagRaisesTheBonusShown()
        {
            ServerSession.Listen<GoodsControl>().RequestGoodsInfo(1);
            session.StepUntil(() => GoodsMode.Instance.getGoodsCountInBag(100001) == 1);
            OpenWarTab();
            Assert.Equal("鼓舞加成:0%", view.FindInChild<UILabel>("KingWarView/PhaseOne/war/lab_add").text);

            PressInspire();
            session.StepUntil(() => mode.inspire == 1500);
            PlayerLoop.Step();

            Assert.Equal("鼓舞加成:15%", view.FindInChild<UILabel>("KingWarView/PhaseOne/war/lab_add").text);
        }

        [Fact]
        public void WithNoPotionInspireSendsNothingAndShowsWhereToGetOne()
        {
            OpenWarTab();
            ushort inspire = mode.inspire;
            PressInspire();
            session.StepUntil(() => GoodsGuideToGetView.Instance.IsOpened);
            session.Step(30);

            Assert.Equal(inspire, mode.inspire);
        }
    }
}
