/*
 * Drives the workshop's strengthen view over all ten equipment parts against the default script.
 * The test loads the bag and the ten slot records, opens the workshop from the city's function
 * menu, clicks each part and checks its level labels. It then strengthens parts 3 and 7, closes
 * the workshop and reopens it to see the levels kept. Dispose ends the session, then clears the
 * slot records and GoodsMode.
 */
using System;
using System.Collections;
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The workshop's strengthen page on each of its ten parts, answered by default.script as on a
    // player's start: every part has its strengthening rows (SysEnhance), and the strengthen press
    // (14_1) is answered for the part it names, with the part's record and the potions left.
    [Collection("AppNet")]
    public class StrengthenPartsTests : IDisposable
    {
        private ServerSession test = new ServerSession("../../../stubs/GameServer/default.script");

        public void Dispose()
        {
            test.Dispose();
            Singleton<RoleMode>.Instance.equipPos.Clear();
            ServerSession.Fresh<GoodsMode>();
        }

        [Fact]
        public void EachPartChosenIsShownAndTheStrengthenedPartsKeepTheirLevelsWhenReopened()
        {
            // The hero's bag and slot records as the start brings them.
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Fresh<GoodsMode>();
            Singleton<RoleMode>.Instance.equipPos.Clear();
            test.PushLevel(20);
            AppNet.gameNet.send(Module_5.write_5_1(1));
            Singleton<RoleMode>.Instance.SGetEquipPosList();
            // Both conditions are awaited because the later checks rely on them: ten cells in the
            // part dictionary, and a cost label counting from 5 potions.
            test.StepUntil(() => Singleton<RoleMode>.Instance.equipPos.Count == 10 && Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) == 5);
            Internal.Fresh("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenControl");

            object hub = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.AlchemyView");
            Game.Tests.UI.UITest.OpenMainViewInTheCity(test);
            Game.Tests.UI.UITest.PressFunctionMenu("btn_qianghua");
            object strengthen = Internal.Instance("Assets.Scripts.com.game.module.Alchemy.Strengthen.StrengthenView");
            test.StepUntil(() => (bool)Internal.Get(hub, "IsOpened") && (bool)Internal.Get(strengthen, "IsOpened"));
            Transform view = ((GameObject)Internal.Get(strengthen, "gameObject")).transform;
            Func<string, string> label = path => view.Find(path).GetComponent<UILabel>().text;
            // m_equipPartListDic is read by reflection. It is keyed by uint part position 1 to 10
            // and gives each part's cell, whose dengji label holds the part's level.
            IDictionary parts = (IDictionary)Internal.Get(strengthen, "m_equipPartListDic");
            Func<uint, string> level = pos => ((AlchemyEquipItem)parts[pos]).m_thisObj.transform.Find("dengji").GetComponent<UILabel>().text;

            // Every part starts at level 0, so each click must show the part's icon (pos1 to
            // pos10) with 0 as the current level and 1 as the next.
            for (uint pos = 1; pos <= 10; pos++)
            {
                UICamera.Click(((AlchemyEquipItem)parts[pos]).m_thisObj);
                Assert.Equal("pos" + pos, view.Find("item_icon").GetComponent<UISprite>().spriteName);
                Assert.Equal("0级", label("normal/lvl_tip/curlvl"));
                Assert.Equal("1级", label("normal/lvl_tip/nextlvl"));
            }
            // Parts 3 and 7 strengthened, 2 of the 5 potions each.
            foreach (uint pos in new uint[] { 3, 7 })
            {
                UICamera.Click(((AlchemyEquipItem)parts[pos]).m_thisObj);
                UICamera.Click(view.Find("normal/btn_qianghua").gameObject);
                // The press is answered asynchronously. Stepping until the cell reads 1 keeps the
                // next part's click from landing before the reply.
                test.StepUntil(() => level(pos) == "1");
            }
            // Two parts at level 1 give a total of 2 out of 10. Five potions minus 2 per press
            // leaves 1, shown against the cost of 2, hence 1/2.
            Assert.Equal("[eccb9e]强化总等级: 2/10", label("equipList/btn_jinjie/lvl"));
            Assert.Equal("1/2", label("normal/cost/obj1/item/num"));

            // The workshop closed and opened again.
            UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).transform.Find("btn_close").gameObject);
            test.StepUntil(() => !(bool)Internal.Get(hub, "IsOpened"));
            Game.Tests.UI.UITest.PressFunctionMenu("btn_qianghua");
            test.StepUntil(() => (bool)Internal.Get(strengthen, "IsOpened"));
            Assert.Equal("[eccb9e]强化总等级: 2/10", label("equipList/btn_jinjie/lvl"));
            // The reopened view must show the levels from before closing: 1 at positions 3 and 7,
            // and 0 everywhere else.
            Assert.Equal(new[] { "0", "0", "1", "0", "0", "0", "1", "0", "0", "0" }, Array.ConvertAll(new uint[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, pos => level(pos)));
        }
    }
}
