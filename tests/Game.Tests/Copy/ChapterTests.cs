using System;
using System.IO;
using Assets.Scripts.com.game.module.VIP;
using com.game.module.main;
using com.game.module.Mall;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The chapter targets as the program joins them: the server pushes the targets (150_1) to
    // ChapterControl, ChapterMode counts the claimed and claimable ones, and the head panel's VIP
    // button opens the chapter screen (ChapterView): a target's button claims it (150_2), and once
    // all are claimed the activate button (150_6) takes the hero to the next VIP level. Answered
    // by the server stand-in from chapter.script.
    [Collection("AppNet")]
    public class ChapterTests : IDisposable
    {
        private ServerSession session;
        private ChapterMode mode;
        private ChapterView view;
        private int level = MeVo.instance.Level;

        public ChapterTests()
        {
            mode = ServerSession.Fresh<ChapterMode>();
            session = new ServerSession("../Copy/chapter.script");
            ServerSession.Fresh<ChapterControl>();
            ServerSession.Fresh<VIPModel>();
            ServerSession.Fresh<VIPControl>();
            ServerSession.Fresh<MallMode>();
            view = ServerSession.Fresh<ChapterView>();
            ServerSession.Fresh<MainTopLeftView>();
            MeVo.instance.vip = 0;
            MeVo.instance.Level = 1;
            session.StepUntil(() => mode.info.list.Count == 2);
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopLeftView>.Instance.IsOpened);
        }

        public void Dispose()
        {
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
            MeVo.instance.vip = 0;
            MeVo.instance.Level = level;
        }

        private void OpenFromTheHeadPanel()
        {
            UICamera.Click(Singleton<MainTopLeftView>.Instance.FindChild("juese/btn_vip"));
            session.StepUntil(() => view.IsOpened);
        }

        [Fact]
        public void ClaimingTheLastTargetLetsTheChapterBeActivatedToTheNextVipLevel()
        {
            OpenFromTheHeadPanel();
            Assert.Equal("1/2", view.FindInChild<UILabel>("go/slider/value").text);
            GameObject btnGet = view.FindChild("go/task/btn_get");
            Assert.False(btnGet.activeSelf);

            // The claimable target sorts first.
            Assert.Equal("领取", view.FindInChild<UILabel>("go/task/scrollview/grid/0/btn/label").text);
            UICamera.Click(view.FindChild("go/task/scrollview/grid/0/btn"));
            session.StepUntil(() => mode.canGet);
            Assert.Equal("2/2", view.FindInChild<UILabel>("go/slider/value").text);
            Assert.True(btnGet.activeSelf);

            UICamera.Click(btnGet);
            session.StepUntil(() => MeVo.instance.vip == 1 && mode.info.list.Count == 2 && mode.info.list[0].id == 3);
            Assert.Equal("0/2", view.FindInChild<UILabel>("go/slider/value").text);
            Assert.Equal("2", view.FindInChild<UILabel>("go/lvl").text);
            Assert.False(btnGet.activeSelf);
        }

        [Fact]
        public void ARefusedActivationShowsItsError()
        {
            // The hero at VIP 1 with chapter 2's targets all claimed.
            MeVo.instance.vip = 1;
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 150);
            proto_util.writeUByte(ms, 1);
            proto_util.writeShort(ms, 2);
            foreach (ushort id in new ushort[] { 3, 4 })
            {
                new PCustomDataType.PMainChapter { id = id, state = 2, rate = 1, max = 1 }.write(ms);
            }
            session.Push(ms);
            OpenFromTheHeadPanel();

            UICamera.Click(view.FindChild("go/task/btn_get"));
            session.StepUntil(() => session.LastMessage == "This chapter is already activated");
            Assert.Equal(1u, MeVo.instance.vip);
        }
    }
}
