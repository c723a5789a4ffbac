using System;
using com.game.module.map;
using com.game.module.test;
using Com.Game.Module.Story;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.UI
{
    /// <summary>
    /// A cutscene as a guide step, a trap or a wedding starts it (StoryControl.PlayStory): the
    /// story Resources/Xml/Story/lords_intro.xml opens the story view, slides the black bars in
    /// and shows its subtitle over the hidden main screen; the bars' skip button ends the story at once.
    /// </summary>
    [Collection("AppNet")]
    public class StoryTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");

        public StoryTests()
        {
            ServerSession.Fresh<StoryControl>();
            ServerSession.Fresh<StoryMode>();
            ServerSession.Fresh<StoryView>();
            ServerSession.Fresh<BlackSlideStoryView>();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<com.game.module.main.MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<com.game.module.main.MainView>.Instance.IsOpened);
            // The player's display, as entering a scene makes it (the main screen hides with it).
            com.game.vo.MeVo.instance.job = 1;
            com.game.vo.MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
        }

        public void Dispose()
        {
            MapMode.InStory = false;
            com.game.AppMap.Instance.me = null;
            com.game.MapParser.Instance.MapId = 0;
            session.Dispose();
        }

        [Fact]
        public void StoryShowsItsSubtitleAndSkipEndsIt()
        {
            bool ended = false;
            Singleton<StoryControl>.Instance.PlayStory("lords_intro", () => ended = true);
            session.StepUntil(() => Singleton<BlackSlideStoryView>.Instance.IsOpened && Singleton<StoryView>.Instance.IsOpened && Singleton<StoryView>.Instance.SubtitleWindow.activeSelf);
            Assert.Equal("The lords gather at the gate", Singleton<StoryView>.Instance.SubtitleText.text);
            Assert.True(MapMode.InStory);

            Button skip = Singleton<BlackSlideStoryView>.Instance.FindInChild<Button>("skip");
            UICamera.Click(skip.gameObject);
            session.StepUntil(() => ended);
            Assert.False(MapMode.InStory);
            Assert.Null(StoryActionMgr.Instance.CurAction);
        }

        [Fact]
        public void SpellOfAMissingStoryPetLetsTheStoryEnd()
        {
            bool ended = false;
            Play("<story><action type=\"spell\"><a1>-2</a1><a2>attack</a2></action></story>", () => ended = true);
            session.StepUntil(() => ended);
            Assert.False(MapMode.InStory);
        }

        [Fact]
        public void LookAtAnIdWithNoCreateStepLetsTheStoryEnd()
        {
            bool ended = false;
            Play("<story><action type=\"lookat\"><a1>-1</a1><a2>7</a2></action></story>", () => ended = true);
            session.StepUntil(() => ended);
            Assert.False(MapMode.InStory);
        }

        [Fact]
        public void SecondPictureOfAStoryClosesAndLetsTheStoryEnd()
        {
            bool ended = false;
            string pic = "<action type=\"showpic\"><a1>gate</a1><a2>0.1</a2></action>";
            Play("<story>" + pic + pic + "</story>", () => ended = true);
            session.StepUntil(() => ended);
            Assert.False(Singleton<FadeView>.Instance.IsOpened);
        }

        // Plays a story given as text, as PlayStory does with a story file once it has loaded.
        private static void Play(string xml, Action callback)
        {
            XMLNode root = (XMLNode)((XMLNodeList)XMLParser.Parse(xml)["story"])[0];
            StoryActionMgr.Instance.Play("test", Singleton<StoryMode>.Instance.GetActionListByXmlNode(root, "action"), callback);
        }
    }
}
