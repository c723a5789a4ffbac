using System;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Social
{
    // A teammate's urge to team up: the server pushes it (50-21) and TeamControl, made on the
    // start path, shows the urging player's name with the urge word. Answers come from
    // teamurge.script.
    [Collection("AppNet")]
    public class TeamUrgeTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/teamurge.script");

        public TeamUrgeTests()
        {
            typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Team.TeamControl")).Invoke(null, null);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// An urge without a name shows nothing; Bo's urge shows his name with the urge word.
        /// </summary>
        [Fact]
        public void UrgeFromBoIsShownAndOneWithoutANameIsNot()
        {
            string urge = "Bo" + LanguageManager.GetWord("TeamControl_500");
            server.StepUntil(() => server.Shown.Contains(urge));
            Assert.Equal(new[] { urge }, server.Shown);
        }
    }
}
