using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The skill screen's learning tab (RoleSkillLearnView) opened as the player opens it: the skill
    // screen on panel 162 turns its learning toggle on. Answers come from skillchange.script.
    [Collection("AppNet")]
    public class RoleSkillLearnViewTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/skillchange.script");
        private RoleSkillModel model;

        public RoleSkillLearnViewTests()
        {
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<RoleSkillViewControl>();
            model = ServerSession.Fresh<RoleSkillModel>();
            model.MySkills = new List<uint> { 11001, 12001 };
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            client.PushLevel(10);
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
        }

        /// <summary>
        /// The skill screen as the player opens it: the head's function menu's skills entry, which
        /// opens it on its learning tab.
        /// </summary>
        private RoleSkillLearnView OpenSkills()
        {
            Game.Tests.UI.UITest.OpenMainViewInTheCity(client);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_jineng");
            RoleSkillLearnView view = Singleton<RoleSkillLearnView>.Instance;
            client.StepUntil(() => view.IsOpened);
            return view;
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            client.Dispose();
        }

        /// <summary>
        /// The top row shows the job's skills (12001 learned and selected, 13001 not yet); pressing
        /// 13001's slot and then the upgrade button learns it (13_3) and its slot shows it learned.
        /// </summary>
        [Fact]
        public void PressedSkillIsLearnedAndItsRowShowsIt()
        {
            RoleSkillLearnView view = OpenSkills();
            // Slot 0 (position 1) holds no skill: Slash is the normal attack and the mount's Gallop has no slot.
            Assert.Equal("", view.FindInChild<UILabel>("left/scrollview/line/go_top/0/name").text);
            Assert.Equal("Whirlwind", view.FindInChild<UILabel>("left/scrollview/line/go_top/1/name").text);
            Assert.Equal("Charge", view.FindInChild<UILabel>("left/scrollview/line/go_top/2/name").text);
            Assert.Equal("Whirlwind", view.FindInChild<UILabel>("right/lab_skillName").text);

            UICamera.Click(view.FindInChild<Button>("left/scrollview/line/go_top/2").gameObject);
            Assert.Equal("Charge", view.FindInChild<UILabel>("right/lab_skillName").text);
            Assert.Equal("Lv.0/1", view.FindInChild<UILabel>("left/scrollview/line/go_top/2/level").text);
            UICamera.Click(view.FindInChild<Button>("right/btn_upgrade").gameObject);
            client.StepUntil(() => model.MySkills.Contains(13001));
            client.StepUntil(() => view.FindInChild<UILabel>("left/scrollview/line/go_top/2/level").text == "Lv.1/1");
        }

        /// <summary>
        /// The next level of a learned skill is its id + 1: Whirlwind's level 2 (12002) wants player
        /// level 10, so at level 5 the upgrade opens the guide to levelling and nothing is learned.
        /// </summary>
        [Fact]
        public void NextLevelAboveTheHerosLevelOpensTheGuide()
        {
            client.PushLevel(5);
            RoleSkillLearnView view = OpenSkills();
            Assert.Equal("Lv.1/2", view.FindInChild<UILabel>("left/scrollview/line/go_top/1/level").text);

            UICamera.Click(view.FindInChild<Button>("right/btn_upgrade").gameObject);
            client.StepUntil(() => Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Equal(new List<uint> { 11001, 12001 }, model.MySkills);
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.CloseView();
        }
    }
}
