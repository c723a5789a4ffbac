/*
 * Tests each workshop job by calling its control directly, mostly through Internal by type name,
 * and watching what its mode raises. Events hooks a mode's two update events into one list, so a
 * test can wait until the list fills and then check the code and payload that the script's reply
 * produced. Two tests go through the strengthen view instead, after loading the bag, worn set and
 * slot records as the start does. Refusals are checked through the messages shown and through the
 * absence of mode events. Dispose ends the session and clears the slot records and GoodsMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;
using Xunit;

namespace Game.Tests.Items
{
    // The equipment workshop's jobs through their Controls and Modes against workshop.script:
    // strengthen, refine, forge, equipment stars, reborn, equipment combining and goods synthesis
    // (the requests the workshop views send, with the arguments they pass).
    [Collection("AppNet")]
    public class WorkshopTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/workshop.script");

        public void Dispose()
        {
            test.Dispose();
            // The next tests find no slot records or stacks of the hub's.
            Singleton<RoleMode>.Instance.equipPos.Clear();
            ServerSession.Fresh<GoodsMode>();
        }

        // The (code, param) pairs an internal mode raises from now on.
        private static List<object[]> Events(object mode)
        {
            // Both events feed one list in arrival order. The handlers stay attached for the
            // mode's life, which is why every caller passes a freshly made mode.
            List<object[]> events = new List<object[]>();
            mode.GetType().GetEvent("dataUpdatedWithParam").AddEventHandler(mode, (DataUpateHandlerWithParam)((sender, code, param) => events.Add(new object[] { code, param })));
            // dataUpdated carries no parameter, so its entry gets null in the second place,
            // matching the pair shape of dataUpdatedWithParam.
            mode.GetType().GetEvent("dataUpdated").AddEventHandler(mode, (DataUpateHandler)((sender, code) => events.Add(new object[] { code, null })));
            return events;
        }

        [Fact]
        public void StrengthenReplyGivesTheModeTheSlotsNewLevel()
        {
            object control = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenControl");
            List<object[]> events = Events(Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode"));
            // startStren is called for part 1 with no extra key-value items. The reply arrives as
            // code 10002 with a payload whose star is 1 and whose strenBless is 20.
            Internal.Call(control, "startStren", (byte)1, new List<PKeyValue>());
            test.StepUntil(() => events.Count > 0);

            Assert.Equal(10002, events[0][0]);
            Assert.Equal((ushort)1, Internal.Get(events[0][1], "star"));
            Assert.Equal(20u, Internal.Get(events[0][1], "strenBless"));
        }

        [Fact]
        public void StrengthenPressedInTheWorkshopRaisesTheWeaponSlotsLevel()
        {
            // The hub's data as the start brings it: bag, worn set and slot records.
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            Singleton<RoleMode>.Instance.equipPos.Clear();
            test.PushLevel(20);
            AppNet.gameNet.send(Module_5.write_5_1(1));
            AppNet.gameNet.send(Module_5.write_5_1(2));
            Singleton<RoleMode>.Instance.SGetEquipPosList();
            test.StepUntil(() => Singleton<RoleMode>.Instance.equipPos.Count == 10 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenControl");

            // The workshop opens on its strengthen tab, on the weapon slot.
            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Internal.Call(hub, "OpenView");
            object strengthen = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView");
            test.StepUntil(() => (bool)Internal.Get(strengthen, "IsOpened"));
            Transform view = ((GameObject)Internal.Get(strengthen, "gameObject")).transform;
            Assert.Equal("0级", view.Find("normal/lvl_tip/curlvl").GetComponent<UILabel>().text);
            // The cost label reads bag count over cost: 5 potions held against the 2 that level 1
            // needs.
            Assert.Equal("5/2", view.Find("normal/cost/obj1/item/num").GetComponent<UILabel>().text);

            UICamera.Click(view.Find("normal/btn_qianghua").gameObject);
            // The weapon cell is taken from the part dictionary by key 1u. It serves only as a
            // handle for the wait, which ends when its dengji label reads 1.
            GameObject weapon = ((AlchemyEquipItem)((IDictionary)Internal.Get(strengthen, "m_equipPartListDic"))[1u]).m_thisObj;
            test.StepUntil(() => weapon.transform.Find("dengji").GetComponent<UILabel>().text == "1");

            // The page moves on to the next part the bag can strengthen (the helmet); the weapon
            // pressed again shows its level.
            Assert.Equal("pos2", view.Find("item_icon").GetComponent<UISprite>().spriteName);
            // Clicking the weapon selects it again, so the labels now show level 1 going to 2.
            UICamera.Click(weapon);
            Assert.Equal("1级", view.Find("normal/lvl_tip/curlvl").GetComponent<UILabel>().text);
            Assert.Equal("2级", view.Find("normal/lvl_tip/nextlvl").GetComponent<UILabel>().text);

            // Level 2 wants 6 of the 5 potions: the guide to get them opens, nothing is sent.
            Assert.Equal("5/6", view.Find("normal/cost/obj1/item/num").GetComponent<UILabel>().text);
            // With 5 held against 6 needed, the press opens GoodsGuideToGetView instead of
            // sending, and the level stays at 1. The guide is closed afterwards so it is not left
            // open for later tests.
            UICamera.Click(view.Find("normal/btn_qianghua").gameObject);
            test.StepUntil(() => Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            Assert.Equal("1级", view.Find("normal/lvl_tip/curlvl").GetComponent<UILabel>().text);
            Singleton<GoodsGuideToGetView>.Instance.CloseView();
        }

        [Fact]
        public void SuitBonusButtonShowsTheNextSuitFromTheTotalLevel()
        {
            ServerSession.Listen<RoleControl>();
            Singleton<RoleMode>.Instance.equipPos.Clear();
            test.PushLevel(20);
            Singleton<RoleMode>.Instance.SGetEquipPosList();
            test.StepUntil(() => Singleton<RoleMode>.Instance.equipPos.Count == 10);
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenControl");
            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Internal.Call(hub, "OpenView");
            object strengthen = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView");
            test.StepUntil(() => (bool)Internal.Get(strengthen, "IsOpened"));
            Transform view = ((GameObject)Internal.Get(strengthen, "gameObject")).transform;

            // Total level 0 is below the one suit row (level 10): no current suit, the next is grade 1.
            Transform popup = view.Find("equipList/JinJieView");
            Assert.False(popup.gameObject.activeSelf);
            // The popup starts hidden, and only this button shows it. With a total of 0 against
            // the row's 10, the cur part stays hidden and the next part names grade jj_1.
            UICamera.Click(view.Find("equipList/btn_jinjie").gameObject);
            Assert.True(popup.gameObject.activeSelf);
            Assert.False(popup.Find("cur").gameObject.activeSelf);
            Assert.Equal("jj_1", popup.Find("next/num").GetComponent<UILabel>().text);
            Assert.Equal("[d2ceb3]强化总等级: [ffdb7a]0/10", popup.Find("cur2Next").GetComponent<UILabel>().text);
        }

        [Fact]
        public void RefineReplyGivesTheModeTheSlotsNewStar()
        {
            object control = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineControl");
            // AlchemyMode is recorded as well. A successful refine raises exactly one event there
            // (code 1), besides RefineMode's code 2 with star 3.
            List<object[]> workshop = Events(Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.AlchemyMode"));
            List<object[]> events = Events(Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode"));
            Internal.Call(control, "Request14_3", (byte)1);
            test.StepUntil(() => events.Count > 0);

            Assert.Equal(2, events[0][0]);
            Assert.Equal((ushort)3, Internal.Get(events[0][1], "star"));
            Assert.Equal(1, Assert.Single(workshop)[0]);
        }

        [Fact]
        public void ForgeReplyShowsSuccessAndTellsTheWorkshop()
        {
            ServerSession.Listen<ForgeControl>();
            List<object[]> workshop = Events(Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.AlchemyMode"));
            // The success is observed in two ways: code 1 on AlchemyMode and the message shown by
            // the script's reply.
            ForgeControl.Instance.Request_14_49(1, 2);
            test.StepUntil(() => workshop.Count > 0);

            Assert.Equal(1, workshop[0][0]);
            Assert.Equal("打造成功", test.LastMessage);
        }

        [Fact]
        public void StarActivationRecordsTheChosenBonus()
        {
            ServerSession.Listen<EquipStarControl>();
            EquipStarMode mode = ServerSession.Fresh<EquipStarMode>();
            // Recording starts on the fresh mode before the request, so codes[0] is the reply's
            // UPDATE_STAR.
            List<int> codes = test.Record(mode);
            Singleton<EquipStarControl>.Instance.Sen_14_51(2, 3);
            test.StepUntil(() => codes.Count > 0);

            Assert.Equal(EquipStarMode.UPDATE_STAR, codes[0]);
            // After the reply, selectList holds one pair with key 3 and value 2, the reverse of
            // the order in which Sen_14_51 received the two numbers.
            PKeyValue chosen = Assert.Single(mode.selectList);
            Assert.Equal(3u, chosen.key);
            Assert.Equal(2u, chosen.val);
        }

        [Fact]
        public void RebornReplyNamesThePieceThatWasReborn()
        {
            object control = Internal.Fresh("game.module.Alchemy.Reborn.RebornControl");
            List<object[]> events = Events(Internal.Fresh("game.module.Alchemy.Reborn.RebornMode"));
            // Reborn is called with pieces 801 and 802 and the byte 1. The mode raises code 111
            // and passes 801 as the parameter.
            Internal.Call(control, "Reborn", 801u, 802u, (byte)1);
            test.StepUntil(() => events.Count > 0);

            Assert.Equal(111, events[0][0]);
            Assert.Equal(801u, events[0][1]);
        }

        [Fact]
        public void CombiningEquipmentKeepsTheNewPiecesStatsAndAFailedSynthesisSaysSo()
        {
            object control = Internal.Fresh("com.game.module.Synthesis.SynthesisControl");
            object mode = Internal.Fresh("com.game.module.Synthesis.SynthesisMode");
            List<object[]> events = Events(mode);
            // RequestCompose asks for target 101000301 from the three pieces 801 to 803. The reply
            // raises code 10 and leaves a single polish stat of 80 in polishList.
            Internal.Call(control, "RequestCompose", 101000301u, new List<uint> { 801, 802, 803 });
            test.StepUntil(() => events.Count > 0);

            Assert.Equal(10, events[0][0]);
            PPolish stat = Assert.Single((List<PPolish>)Internal.Get(mode, "polishList"));
            Assert.Equal(80u, stat.attrVal);

            // Two OnSynthetise calls follow, yet the test expects the failure text and a message
            // count of exactly 1. The pair may therefore produce only one message.
            Internal.Call(control, "OnSynthetise", (ushort)2001, (ushort)1, true);
            Internal.Call(control, "OnSynthetise", (ushort)2002, (ushort)1, true);
            test.StepUntil(() => test.LastMessage != null);
            Assert.Equal("合成失败", test.LastMessage);
            Assert.Equal(1, test.MessageCount);
        }

        [Fact]
        public void RefusedWorkshopRequestsShowTheirErrorsAndChangeNothing()
        {
            object strengthen = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenControl");
            object refine = Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineControl");
            ServerSession.Listen<ForgeControl>();
            List<object[]> strengthened = Events(Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenMode"));
            List<object[]> refined = Events(Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Refine.RefineMode"));
            List<int> forge = test.Record(ServerSession.Fresh<ForgeMode>());

            // All three refused requests are sent before any stepping and awaited by message
            // count. The last three messages are compared in the order the requests were sent.
            Internal.Call(strengthen, "startStren", (byte)2, new List<PKeyValue>());
            Internal.Call(refine, "Request14_3", (byte)2);
            ForgeControl.Instance.Request_14_49(2, 2);
            test.StepUntil(() => test.MessageCount == 3);

            Assert.Equal(new[] { "Not enough strengthening stones", "This equipment cannot be refined further", "Not enough materials to forge" },
                MessageManager.messages.GetRange(MessageManager.messages.Count - 3, 3).ToArray());
            Assert.Empty(strengthened);
            Assert.Empty(refined);
            // Unlike the other two modes, ForgeMode raises UPDATE_FORGE_ERROR on refusal. Its list
            // therefore holds one code while the others stay empty.
            Assert.Equal(new List<int> { ForgeMode.Instance.UPDATE_FORGE_ERROR }, forge);
        }
    }
}
