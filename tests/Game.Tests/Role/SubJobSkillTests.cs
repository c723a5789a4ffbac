using System;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class SubJobSkillTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public SubJobSkillTests()
        {
            ServerSession.Listen<SubJobSkillControl>();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Choosing a life profession (141_2, what the confirm of the profession view sends) makes
        /// it the role's profession in SubJobSkillModel.
        /// </summary>
        [Fact]
        public void ChosenProfessionBecomesTheRoles()
        {
            Singleton<SubJobSkillModel>.Instance.SubJobId = 0;
            Singleton<SubJobSkillControl>.Instance.StudySkill(2);
            client.StepUntil(() => Singleton<SubJobSkillModel>.Instance.SubJobId == 2);
        }

        /// <summary>
        /// A refused choice shows the error code's text and leaves the profession as it was.
        /// </summary>
        [Fact]
        public void RefusedChoiceShowsTheErrorText()
        {
            Singleton<SubJobSkillModel>.Instance.SubJobId = 0;
            Singleton<SubJobSkillControl>.Instance.StudySkill(9);
            client.StepUntil(() => MessageManager.messages.Contains("Life profession: no such profession"));
            Assert.Equal(0u, Singleton<SubJobSkillModel>.Instance.SubJobId);
        }
    }
}
