using System;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    // Raiding (loot) in the lords event as the program joins it: LootView asks LootControl for the
    // target list when it opens (127_2), LootModel keeps it and the view shows a LootItem row for
    // each target; a row's raid button sends the raid (127_3). Answered from pvp.script.
    [Collection("AppNet")]
    public class LootTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");
        private LootModel model;

        public LootTests()
        {
            ServerSession.Fresh<LootControl>();
            ServerSession.Fresh<LootView>();
            model = Singleton<LootModel>.Instance;
            model.Clear();
        }

        public void Dispose()
        {
            model.Clear();
            session.Dispose();
        }

        private GameObject OpenLootView()
        {
            Singleton<LootView>.Instance.OpenView();
            session.StepUntil(() => model.GetSnatchInfoList().Count == 2 && Row(1) != null);
            return Row(0);
        }

        /// <summary>
        /// The shown row of the target at index (a list that arrives again makes its rows anew).
        /// </summary>
        private static GameObject Row(int index)
        {
            GameObject grid = Singleton<LootView>.Instance.gameObject.FindChild("list/sv_/grid_");
            foreach (Transform child in grid.transform)
            {
                if (child.name == index.ToString() && child.gameObject.activeSelf && child.GetComponent<LootItem>() != null)
                {
                    return child.gameObject;
                }
            }
            return null;
        }

        private static void Press(GameObject row)
        {
            Button raid = row.FindInChild<Button>("btn_loot");
            UICamera.Click(raid.gameObject);
        }

        [Fact]
        public void OpenedLootViewShowsTheTargetsAndARaidMarksTheRowBeingRaided()
        {
            GameObject row = OpenLootView();
            Assert.Equal(2, model.GetSnatchInfoList().Count);
            Assert.Equal("[402d27]Ann", row.FindInChild<UILabel>("lab_name").text);
            Assert.Equal("[925d3c]积分:[129f31]1200", row.FindInChild<UILabel>("lab_score").text);
            Assert.Equal("掠夺", row.FindInChild<Button>("btn_loot").label.text);

            Press(row);
            session.StepUntil(() => model.GetSnatchInfoList()[0].protectedCd == 1 && Row(0) != null && Row(0).FindInChild<Button>("btn_loot").label.text == "掠夺中");
            Assert.Equal("Ann", model.vsPlayerAttr.Name);
            Assert.Equal(40, model.vsPlayerAttr.Level);
            Assert.Null(session.LastMessage);
        }

        [Fact]
        public void RefusedRaidShowsItsErrorCodeAndAProtectedRowSendsNothing()
        {
            OpenLootView();
            GameObject row = Row(1);
            Press(row);
            session.StepUntil(() => session.LastMessage != null);
            Assert.Equal("This player is under raid protection", session.LastMessage);

            // A row under protection (protectedCd above 0) ignores the press.
            model.GetSnatchInfoList()[1].protectedCd = 1;
            Press(row);
            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(5);
                PlayerLoop.Step();
            }
            Assert.Equal(1, session.MessageCount);
        }
    }
}
