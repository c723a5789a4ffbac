using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class SkillTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public SkillTests()
        {
            ServerSession.Listen<RoleSkillViewControl>();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// The skill info asked for on entering the world (GetMySkillInfo(5), 13_1) is kept in
        /// RoleSkillModel: learned skills, those in the battle slots and the points left.
        /// </summary>
        [Fact]
        public void SkillInfoAskedOnEnteringTheWorldIsKept()
        {
            RoleSkillModel model = Singleton<RoleSkillModel>.Instance;
            model.SkillPoint = 0;
            Singleton<RoleSkillViewControl>.Instance.GetMySkillInfo(5);
            client.StepUntil(() => model.SkillPoint == 7);

            Assert.Equal(new List<uint> { 11001, 12001 }, model.MySkills);
            Assert.Equal(new List<uint> { 110011 }, model.UsingSkills);
        }

        /// <summary>
        /// A refused learn request (13_3) shows the error code's text.
        /// </summary>
        [Fact]
        public void RefusedLearnShowsTheErrorText()
        {
            Singleton<RoleSkillViewControl>.Instance.LearnSkill(13001, 0);
            client.StepUntil(() => MessageManager.messages.Contains("Skill: not enough skill points"));
        }
    }
}
