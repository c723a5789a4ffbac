using System;
using System.Collections.Generic;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // Skill changes made in the world through RoleSkillViewControl, RoleSkillModel and the skill
    // screen (SkillMainView), answered by the server stand-in from skillchange.script. After each
    // change the skill info is asked for again and the player's display reloads its skills, so
    // the player's display is made first, as entering a scene makes it.
    [Collection("AppNet")]
    public class SkillChangeTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/skillchange.script");
        private RoleSkillModel model;

        public SkillChangeTests()
        {
            ServerSession.Listen<RoleSkillViewControl>();
            model = ServerSession.Fresh<RoleSkillModel>();
            model.MySkills = new List<uint> { 11001, 12001 };
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
        }

        public void Dispose()
        {
            AppMap.Instance.me = null;
            client.Dispose();
        }

        /// <summary>
        /// A learn the server takes (13_3) asks for the skill info again (13_1): the learned skill
        /// joins RoleSkillModel's skills, the points left and the battle slots are the new ones,
        /// and the player's skills are those of the slots.
        /// </summary>
        [Fact]
        public void LearnedSkillJoinsTheRolesSkills()
        {
            Singleton<RoleSkillViewControl>.Instance.LearnSkill(13001, 0);
            client.StepUntil(() => model.SkillPoint == 6);

            Assert.Equal(new List<uint> { 11001, 12001, 13001 }, model.MySkills);
            Assert.Equal(new List<uint> { 110011, 120012, 130013 }, model.UsingSkills);
            Assert.Same(model.UsingSkills, MeVo.instance.skills);
        }

        /// <summary>
        /// The skill screen's setting tab asks for the skill info (13_1) and opens the setting
        /// view with it; putting a skill in the first skill slot (13_6) swaps it with the skill
        /// that was there.
        /// </summary>
        [Fact]
        public void SkillPutInTheFirstSlotSwapsWithTheSkillThere()
        {
            SkillMainView main = Singleton<SkillMainView>.Instance;
            // Opened on the life skill tab (any panel but 162): the learning tab's skill rows are
            // fixed children of its prefab, which a placeholder has not.
            main.OpenView(414);
            client.StepUntil(() => main.IsOpened);
            UICamera.Click(main.FindChild("menu/tog_skillSetting"));
            RoleSkillSettingMode setting = Singleton<RoleSkillSettingMode>.Instance;
            client.StepUntil(() => Singleton<RoleSkillSettingView>.Instance.IsOpened && setting.msg13_1 != null);
            Assert.Equal(new List<uint> { 110011, 120012, 130013 }, setting.msg13_1.onUse);

            List<int> codes = client.Record(setting);
            setting.MoveSkill(13001, 2);
            client.StepUntil(() => codes.Contains(RoleSkillSettingMode.UPDATE_SKILL_POS));
            Assert.Equal(new List<uint> { 110011, 120013, 130012 }, setting.msg13_1.onUse);
        }

        /// <summary>
        /// A slot move the server refuses (13_6 with a code other than 1329) shows the error
        /// code's text.
        /// </summary>
        [Fact]
        public void RefusedSlotMoveShowsTheErrorText()
        {
            Singleton<RoleSkillSettingMode>.Instance.MoveSkill(12001, 5);
            client.StepUntil(() => client.Shown.Contains("Skill: that battle slot is not open yet"));
        }
    }
}
