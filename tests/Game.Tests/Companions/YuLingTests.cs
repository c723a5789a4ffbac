using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Companions
{
    // Spirit jades (module 148) through YuLingControl and YuLingModel, answered by the server
    // stand-in from companions.script.
    [Collection("AppNet")]
    public class YuLingTests : IDisposable
    {
        private CompanionsServer server = new CompanionsServer();
        private YuLingControl control;
        private YuLingModel mode = Singleton<YuLingModel>.Instance;
        private List<int> codes = new List<int>();

        public YuLingTests()
        {
            control = new YuLingControl();
            mode.YuLingLevel = 1;
            mode.m_pearList = new List<PPearlInlay>();
            mode.dataUpdated += Record;
            mode.dataUpdatedWithParam += RecordWithParam;
        }

        public void Dispose()
        {
            mode.dataUpdated -= Record;
            mode.dataUpdatedWithParam -= RecordWithParam;
            server.Dispose();
        }

        private void Record(object sender, int code)
        {
            codes.Add(code);
        }

        private void RecordWithParam(object sender, int code, object param)
        {
            codes.Add(code);
        }

        [Fact]
        public void LevelUpRaisesTheJadeLevel()
        {
            control.YuLingUpgrade();
            CompanionsServer.StepUntil(() => codes.Contains(YuLingModel.Update_Level));
            Assert.Equal(2u, mode.YuLingLevel);
        }

        [Fact]
        public void InlaidJadeFillsItsGroupSlotAndRemovingItEmptiesTheGroup()
        {
            control.UseCard(1, 60001, 1);
            CompanionsServer.StepUntil(() => codes.Contains(YuLingModel.Update_AddCard));
            PPearlInlay group = mode.m_pearList.Find(o => o.type == 1);
            Assert.Single(group.inlayList);
            Assert.Equal(1u, group.inlayList[0].key);
            Assert.Equal(60001u, group.inlayList[0].val);

            control.PickUpInfo(1, 1);
            CompanionsServer.StepUntil(() => codes.Contains(YuLingModel.Update_RemoveCard));
            Assert.Empty(mode.m_pearList);
        }

        [Fact]
        public void InlayIntoALockedSlotIsRefusedWithItsError()
        {
            int shown = MessageManager.messages.Count;
            control.UseCard(2, 60002, 1);
            CompanionsServer.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("This jade slot is locked", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Empty(mode.m_pearList);
            Assert.DoesNotContain(YuLingModel.Update_AddCard, codes);
        }
    }
}
