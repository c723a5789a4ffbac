/*
 * Checks the guardian list view: the constructor resets the mode and control, creates the tip and
 * list views by type name through Internal, records the mode's update codes, asks for the owned
 * guardians, and only then opens the list. The test reads rows by index under scrollView/grid,
 * clicks a row's button and waits for the equip update before reading labels.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.GratiaGiftShop;
using Com.Game.Module.Guard;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The guardian list (GuardListView, internal: reached through Internal), opened from the
    // role's equipment: one row a guardian, whose button sends it to fight or rests it (170_3).
    // The owned guardians come at the start (170_1). Answers come from companions.script.
    [Collection("AppNet")]
    public class GuardListViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private GuarderMode mode;
        private object view;
        private object tip;
        private List<int> codes;

        public GuardListViewTests()
        {
            mode = ServerSession.Fresh<GuarderMode>();
            ServerSession.Fresh<GuarderControl>();
            tip = Internal.Fresh("Assets.Scripts.com.game.module.Tips.GuardTipsView");
            view = Internal.Fresh("Assets.Scripts.com.game.module.Tips.GuardListView");
            // Recording starts before RequestInfo, so every update the mode raises during the test
            // is captured.
            codes = server.Record(mode);
            Singleton<GuarderControl>.Instance.RequestInfo();
            // The list is opened only once the owned guardians have arrived, so the rows exist
            // when the test reads them.
            server.StepUntil(() => mode.GetGuarderList() != null);
            Internal.Call(view, "OpenView", 0f, 0f);
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private Transform Row(int index)
        {
            GameObject root = (GameObject) Internal.Get(view, "gameObject");
            // Rows follow the grid's child order; GetChild throws if the index is past the last
            // row.
            return root.transform.Find("scrollView/grid").GetChild(index);
        }

        private string ButtonText(int index)
        {
            return Row(index).Find("btn").GetComponent<Button>().label.text;
        }

        [Fact]
        public void RowButtonSendsTheGuardianToFightAndThenRestsIt()
        {
            Assert.Equal("出战", ButtonText(0));
            // The first guardian's tip opens with the list.
            server.StepUntil(() => (bool) Internal.Get(tip, "IsOpened"));
            GameObject tipRoot = (GameObject) Internal.Get(tip, "gameObject");
            Assert.Equal("Lv.3", tipRoot.transform.Find("panel/table/growAttr/curLvl").GetComponent<UILabel>().text);
            Assert.Equal("40/150", tipRoot.transform.Find("panel/table/growAttr/curLvl/slider").GetComponent<UILabel>().text);
            Assert.Equal("Burns the nearest foe for 3 seconds.", tipRoot.transform.Find("panel/table/skill/desc").GetComponent<UILabel>().text);

            // The first click wears guardian 0 in pos 1 and changes its button text; codes are
            // cleared before the second click so that the next wait matches that click's own equip
            // update, not the first.
            UICamera.Click(Row(0).Find("btn").gameObject);
            server.StepUntil(() => codes.Contains(GuarderMode.EQUIP_GUARDER));
            Assert.Equal(1, mode.GetGuarderOnBody().pos);
            Assert.Equal("休息", ButtonText(0));

            codes.Clear();
            UICamera.Click(Row(0).Find("btn").gameObject);
            server.StepUntil(() => codes.Contains(GuarderMode.EQUIP_GUARDER));
            Assert.Null(mode.GetGuarderOnBody());
            Assert.Equal("出战", ButtonText(0));
        }
    }
}
