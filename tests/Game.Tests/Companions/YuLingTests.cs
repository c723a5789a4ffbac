/*
 * Tests level-up, inlay and removal of spirit jades through a new YuLingControl and the shared
 * YuLingModel singleton, with replies from companions.script. The constructor resets the jade
 * level to 1 and the inlay list to empty before it starts recording, because the singleton keeps
 * both between tests. Codes come from two sources into one list: the mode's plain update event
 * through Record, and its dataUpdatedWithParam event through RecordWithParam. Dispose removes the
 * second handler.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using PCustomDataType;
using Xunit;

namespace Game.Tests.Companions
{
    // Spirit jades (module 148) through YuLingControl and YuLingModel, answered by the server
    // stand-in from companions.script.
    [Collection("AppNet")]
    public class YuLingTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private YuLingControl control;
        private YuLingModel mode = Singleton<YuLingModel>.Instance;
        private List<int> codes;

        public YuLingTests()
        {
            control = new YuLingControl();
            // Starting at level 1 means the level-up shows as a level of 2.
            mode.YuLingLevel = 1;
            mode.m_pearList = new List<PPearlInlay>();
            codes = server.Record(mode);
            // Both events feed the same list, so a wait does not depend on which of the two events
            // raises a code.
            mode.dataUpdatedWithParam += RecordWithParam;
        }

        public void Dispose()
        {
            mode.dataUpdatedWithParam -= RecordWithParam;
            server.Dispose();
        }

        private void RecordWithParam(object sender, int code, object param)
        {
            codes.Add(code);
        }

        [Fact]
        public void LevelUpRaisesTheJadeLevel()
        {
            control.YuLingUpgrade();
            server.StepUntil(() => codes.Contains(YuLingModel.Update_Level));
            Assert.Equal(2u, mode.YuLingLevel);
        }

        [Fact]
        public void InlaidJadeFillsItsGroupSlotAndRemovingItEmptiesTheGroup()
        {
            // UseCard(1, 60001, 1) yields a type-1 group holding one inlay, with key 1 and val
            // 60001.
            control.UseCard(1, 60001, 1);
            server.StepUntil(() => codes.Contains(YuLingModel.Update_AddCard));
            PPearlInlay group = mode.m_pearList.Find(o => o.type == 1);
            Assert.Single(group.inlayList);
            Assert.Equal(1u, group.inlayList[0].key);
            Assert.Equal(60001u, group.inlayList[0].val);

            control.PickUpInfo(1, 1);
            // Taking out the only jade removes the whole group, so the list ends up empty.
            server.StepUntil(() => codes.Contains(YuLingModel.Update_RemoveCard));
            Assert.Empty(mode.m_pearList);
        }

        [Fact]
        public void InlayIntoALockedSlotIsRefusedWithItsError()
        {
            int shown = MessageManager.messages.Count;
            // Group 2 is locked in the script, so the reply is an error and the list stays empty.
            control.UseCard(2, 60002, 1);
            server.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("This jade slot is locked", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Empty(mode.m_pearList);
            Assert.DoesNotContain(YuLingModel.Update_AddCard, codes);
        }
    }
}
