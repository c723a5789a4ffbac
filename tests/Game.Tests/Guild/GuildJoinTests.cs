using System;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Guild;
using Game.Tests.Net;
using Game.Tests.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The join screen against the server stand-in (guild.script): the guild list, searching a
    // guild by its id, applying to a guild and making one, through GuildJoinView, GuildMode and
    // GuildControl.
    [Collection("AppNet")]
    public class GuildJoinTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guild.script");

        public GuildJoinTests()
        {
            // Made here rather than through Singleton, so its handlers are on this Main.
            new GuildControl();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
            Singleton<GuildMode>.Instance.GuildOtherList = null;
        }

        public void Dispose()
        {
            session.Dispose();
            Singleton<GuildMode>.Instance.Clear();
            MeVo.instance.guildId = 0;
            MeVo.instance.guildPosition = 0;
        }

        /// <summary>
        /// Whether msg was shown after the first `from` messages (other test classes may show
        /// messages at the same time).
        /// </summary>
        internal static bool ShownSince(int from, string msg)
        {
            return MessageManager.messages.Count > from && MessageManager.messages.IndexOf(msg, from) >= 0;
        }

        private GuildJoinView OpenJoinViewWithList()
        {
            GuildJoinView view = Singleton<GuildJoinView>.Instance;
            view.OpenView();
            session.StepUntil(() => view.IsOpened && Singleton<GuildMode>.Instance.GuildOtherList != null);
            PlayerLoop.Step();
            return view;
        }

        [Fact]
        public void JoinScreenListsTheServersGuildsAndApplyMarksTheSelectedOne()
        {
            GuildJoinView view = OpenJoinViewWithList();

            Assert.Equal("Dragons", view.FindInChild<UILabel>("guildlist/ScrolView/grid/item_0000/fmlname").text);
            Assert.Equal("12/20", view.FindInChild<UILabel>("guildlist/ScrolView/grid/item_0000/num").text);
            Assert.Equal("Welcome all", view.FindInChild<UILabel>("menxun/content").text);
            Button apply = view.FindInChild<Button>("btn_apply");
            Assert.Equal("加入", apply.label.text);

            UICamera.Click(apply.gameObject);
            session.StepUntil(() => Singleton<GuildMode>.Instance.IsInApplyCD(7));
            Assert.True(Singleton<GuildMode>.Instance.GuildOtherList.list[0].isApply);
            Assert.Equal("已申请", apply.label.text);
            Assert.False(apply.isEnabled);
        }

        /// <summary>
        /// The find button with a guild's id typed in asks for it (31_20); the list then shows
        /// the guild found alone. An id no guild has is refused.
        /// </summary>
        [Fact]
        public void FindPressedWithAGuildsIdListsThatGuildAlone()
        {
            GuildJoinView view = OpenJoinViewWithList();
            view.FindInChild<UIInput>("search/inp_zongpaimingcheng").value = "12";
            UICamera.Click(view.FindChild("search/btn_ss"));
            session.StepUntil(() => Singleton<GuildMode>.Instance.findGuild != null);
            PlayerLoop.Step();

            Assert.Equal("Owls", view.FindInChild<UILabel>("guildlist/ScrolView/grid/item_0000/fmlname").text);
            Assert.Equal("5/30", view.FindInChild<UILabel>("guildlist/ScrolView/grid/item_0000/num").text);
            Assert.Equal("Night owls", view.FindInChild<UILabel>("menxun/content").text);

            // An id no guild has is refused (3103) and the list keeps the guild found.
            int shown = MessageManager.messages.Count;
            view.FindInChild<UIInput>("search/inp_zongpaimingcheng").value = "99";
            UICamera.Click(view.FindChild("search/btn_ss"));
            session.StepUntil(() => ShownSince(shown, "No guild has this id"));
            Assert.Equal("Owls", view.FindInChild<UILabel>("guildlist/ScrolView/grid/item_0000/fmlname").text);
        }

        /// <summary>The join screen with its create panel open and the name typed in.</summary>
        private GuildCrateView OpenCreateView(GuildJoinView join, string name)
        {
            // In the prefab, the create panel's four choice grids each hold a template entry and
            // its name input holds its label.
            foreach (string grid in new[] { "tog_flag", "tog_icon", "tog_flagColor", "tog_iconColor" })
            {
                join.FindChild("create/" + grid + "/item");
            }
            join.FindInChild<UILabel>("create/inp_zongpaimingcheng/label");
            UICamera.Click(join.FindChild("btn_create"));
            GuildCrateView create = Singleton<GuildCrateView>.Instance;
            session.StepUntil(() => create.IsOpened);
            create.FindInChild<UIInput>("inp_zongpaimingcheng").value = name;
            return create;
        }

        [Fact]
        public void CreatePressedOnJoinScreenMakesTheGuildAndOpensItsHall()
        {
            GuildJoinView join = OpenJoinViewWithList();
            GuildPrefab.Shape(Singleton<GuildView>.Instance.url, "main/log/scrollview/grid/item",
                "member/left/guild_info/list/sv_/grid/item", "depot/left/scrollview/item");
            GuildCrateView create = OpenCreateView(join, " Phoenix ");
            UICamera.Click(create.FindChild("btn_create"));

            GuildView hall = Singleton<GuildView>.Instance;
            // The info page draws the guild on the answer to its own 31_6, which may come after
            // the hall's.
            session.StepUntil(() => hall.IsOpened && Singleton<GuildMode>.Instance.GetGuildItem(9) != null
                && hall.FindInChild<UILabel>("main/left/guild_info/grid/0/left/labelLeft").text != string.Empty);
            PlayerLoop.Step();
            Assert.Equal(9u, MeVo.instance.guildId);
            Assert.Equal((byte)GuildPosition.LEADER, MeVo.instance.guildPosition);
            Assert.False(join.IsOpened);
            Assert.False(create.IsOpened);
            Assert.Equal("Phoenix", hall.FindInChild<UILabel>("main/left/guild_info/grid/0/left/labelLeft").text);
            Assert.Equal("1/20", hall.FindInChild<UILabel>("main/left/guild_info/grid/4/left/labelLeft").text);
        }

        [Fact]
        public void RefusedApplyAndCreateShowTheServersErrorAndChangeNothing()
        {
            GuildJoinView join = OpenJoinViewWithList();
            int shown = MessageManager.messages.Count;
            Singleton<GuildMode>.Instance.JoinGuild(8);
            session.StepUntil(() => ShownSince(shown, "This guild is full"));
            Assert.False(Singleton<GuildMode>.Instance.IsInApplyCD(8));

            GuildCrateView create = OpenCreateView(join, "Taken");
            shown = MessageManager.messages.Count;
            UICamera.Click(create.FindChild("btn_create"));
            session.StepUntil(() => ShownSince(shown, "This guild name is already taken"));
            Assert.Equal(0u, MeVo.instance.guildId);
            Assert.True(join.IsOpened);
            Assert.True(create.IsOpened);
        }

        [Fact]
        public void NameOfBadLengthOrWithASpaceIsRefusedBeforeSending()
        {
            GuildJoinView join = OpenJoinViewWithList();
            GuildCrateView create = OpenCreateView(join, "A");
            int shown = MessageManager.messages.Count;
            UICamera.Click(create.FindChild("btn_create"));
            Assert.True(ShownSince(shown, "公会名称长度不合适，请重新输入"));
            UIInput name = create.FindInChild<UIInput>("inp_zongpaimingcheng");
            name.value = "Red Fox";
            UICamera.Click(create.FindChild("btn_create"));
            Assert.True(ShownSince(shown, "公会名称含有敏感词，请重新输入"));
            Assert.Equal(string.Empty, name.label.text);

            // A create sent above would be answered (guild 9) before this apply's answer.
            Singleton<GuildMode>.Instance.JoinGuild(7);
            session.StepUntil(() => Singleton<GuildMode>.Instance.IsInApplyCD(7));
            Assert.Equal(0u, MeVo.instance.guildId);
        }
    }
}
