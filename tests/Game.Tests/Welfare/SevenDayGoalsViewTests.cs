using System;
using com.game.manager;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The seven-day goals view (GiftSevenDayView, internal, reached by name) opened through its
    // guide id 286 with the goals info the server sends on connecting (sevenday.script): day 1's
    // goal rows list its goals, and a row's claim button takes the goal's reward (29_64), after
    // which the row shows it taken.
    [Collection("AppNet")]
    public class SevenDayGoalsViewTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/sevenday.script");
        private object view;
        private GameObject prefab;
        private byte job = MeVo.instance.job;

        public SevenDayGoalsViewTests()
        {
            MeVo.instance.job = 1;
            ServerSession.Fresh(Internal.Type("com.game.module.GiftSevenDay.GiftSevenDayMode"));
            ServerSession.Fresh(Internal.Type("com.game.module.GiftSevenDay.GiftSevenDayControl"));
            object mode = Internal.Instance("com.game.module.GiftSevenDay.GiftSevenDayMode");
            Internal.Instance("com.game.module.GiftSevenDay.GiftSevenDayControl");
            view = Internal.Fresh("com.game.module.GiftSevenDay.GiftSevenDayView");
            session.StepUntil(() => Internal.Get(mode, "Info") != null);
            AssetManager.Instance.LoadAsset<GameObject>((string) Internal.Get(view, "url"), p => prefab = p);
            session.StepUntil(() => prefab != null);
            // Init reads the prefab's existing children, which a blank placeholder lacks: day 1's
            // toggle (named by its day, with its label, lock, red dot and collider) and the goal
            // row template under list/grid. The category button type/1 is made on lookup.
            Transform day = prefab.transform.Find("left/panel/grid/1");
            day.Find("label");
            day.Find("disable");
            day.Find("hhhd");
            day.gameObject.GetComponent<UIToggle>();
            day.gameObject.GetComponent<BoxCollider>();
            prefab.transform.Find("list/grid/0");
            // The seven day-reward cells; reachAll after them is the whole week's (day 8).
            for (int i = 0; i < 7; i++)
            {
                prefab.transform.Find("reachs/grid/" + i);
            }
        }

        public void Dispose()
        {
            MeVo.instance.job = job;
            session.Dispose();
        }

        private GameObject Row(int i)
        {
            return ((UIGrid) Internal.Get(view, "itemsGrid")).transform.GetChild(i).gameObject;
        }

        [Fact]
        public void RowsShowDayOnesGoalsAndARowsClaimMarksItTaken()
        {
            UIGuideConst.openByUIGuideID(286);
            session.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));

            Assert.Equal("Reach level 10", Row(0).FindInChild<UILabel>("name").text);
            Assert.Equal("1/1", Row(0).FindInChild<UILabel>("progress").text);
            Assert.Equal("Win one arena fight", Row(1).FindInChild<UILabel>("name").text);
            Assert.True(Row(0).FindChild("btn_get").activeSelf);
            Assert.False(Row(0).FindChild("isget").activeSelf);

            UICamera.Click(Row(0).FindChild("btn_get"));
            session.StepUntil(() => Row(1).FindChild("isget").activeSelf);
            // The taken goal sorts after the one still to take.
            Assert.Equal("Reach level 10", Row(1).FindInChild<UILabel>("name").text);
            Assert.False(Row(1).FindChild("btn_get").activeSelf);
            Assert.Equal("Win one arena fight", Row(0).FindInChild<UILabel>("name").text);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void DayRewardCellsShowEachDaysRewardAndDayOnesIsClaimed()
        {
            UIGuideConst.openByUIGuideID(286);
            session.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            GameObject dayOne = ((GameObject) Internal.Call(view, "FindChild", "reachs/grid/0"));

            Assert.Equal("(1/2)", ((GameObject) Internal.Call(view, "FindChild", "reachs/grid/1")).FindInChild<UILabel>("reach").text);
            Assert.Equal("(1/8)", ((GameObject) Internal.Call(view, "FindChild", "reachAll")).FindInChild<UILabel>("reach").text);
            Assert.False(dayOne.GetComponent<ItemContainer>().IsGray);

            UICamera.Click(dayOne);
            session.StepUntil(ClaimedDayOne);
            Assert.Empty(session.Shown);
        }

        private bool ClaimedDayOne()
        {
            object info = Internal.Get(Internal.Instance("com.game.module.GiftSevenDay.GiftSevenDayMode"), "Info");
            foreach (object day in (System.Collections.IList) Internal.Get(info, "dailyReward"))
            {
                if ((byte) Internal.Get(day, "day") == 1)
                {
                    return (uint) Internal.Get(day, "state") == 2;
                }
            }
            return false;
        }
    }
}
