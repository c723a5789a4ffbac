/*
 * Checks that random role and robot names are drawn from the shipped name lists, that CheckName
 * trims a name, and how SelectServerMode splits a server list into area tabs and picks a default.
 * Role names must be loaded through LoadRandomNameData before getRandomName is called.
 * SelectServerMode reports the list through its dataUpdated event.
 */
using com.game.module.login;
using com.game.module.login.rolecreate;
using com.game.module.test;
using Xunit;

namespace Game.Tests.Login
{
    // Names drawn from the shipped Resources/Config/RoleRandomName.txt and RobotRandomName.txt.
    public class RandomNameTests
    {
        [Fact]
        public void RoleNamesAreAFamilyNameAndAGivenNameOfTheSex()
        {
            bool loaded = false;
            // The assert right after the call means the callback must have run before
            // LoadRandomNameData returns.
            Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(() => loaded = true);
            Assert.True(loaded);

            // Twenty rounds, because a single random draw could land on an allowed length by
            // chance.
            for (int i = 0; i < 20; i++)
            {
                string single = Singleton<RoleRandomNameMode>.Instance.getRandomName(2, 1);
                string twice = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 2);
                // One-character family names and given names of one or two characters.
                Assert.InRange(single.Length, 2, 3);
                Assert.InRange(twice.Length, 3, 4);
            }
            // CheckName strips the surrounding whitespace: here ordinary spaces, an ideographic
            // space (U+3000) and a newline.
            Assert.Equal("Hero", Singleton<RoleRandomNameMode>.Instance.CheckName("  Hero\u3000\n"));
        }

        [Fact]
        public void RobotNamesComeFromTheListOfTheSex()
        {
            Singleton<RobotrandomnameMode>.Instance.LoadRandomNameData();
            // Only non-emptiness is checked for each sex value, because the list's content is not
            // fixed here.
            Assert.NotEqual(string.Empty, Singleton<RobotrandomnameMode>.Instance.getRandomName(1));
            Assert.NotEqual(string.Empty, Singleton<RobotrandomnameMode>.Instance.getRandomName(2));
        }

        [Fact]
        public void AreaTabsHoldFiftyServersEach()
        {
            SelectServerMode mode = new SelectServerMode();
            System.Collections.Generic.List<ServerInfo> list = new System.Collections.Generic.List<ServerInfo>();
            // There are 120 servers, all in area 1, and only server 7 is recommended. Split fifty
            // per tab, they fill two tabs and leave 20; the test expects those 20, ids 101 to 120,
            // in tab 2.
            for (int i = 1; i <= 120; i++)
            {
                list.Add(new ServerInfo { Id = i, Area = 1, Recommend = i == 7 });
            }
            int code = 0;
            // The event passes an update code, and SetServerList must raise it with LoginMode's
            // UPDATE_SERVER.
            mode.dataUpdated += (sender, c) => code = c;
            mode.SetServerList(list);

            Assert.Equal(Singleton<LoginMode>.Instance.UPDATE_SERVER, code);
            Assert.Equal(50, mode.GetAreaServerList(1, 1).Count);
            Assert.Equal(101, mode.GetAreaServerList(1, 2)[0].Id);
            Assert.Equal(20, mode.GetAreaServerList(1, 2).Count);
            // The default is the recommended server, id 7, not the first in the list.
            Assert.Equal(7, mode.GetDefaultServer().Id);
        }
    }
}
