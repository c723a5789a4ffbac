using System;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    // The raid logs of the lords event as the program joins them: the log page
    // (ChallengeTheLordsLogView) asks LootControl for the others' log (127_14) and the player's own
    // log (127_13) when it opens; LootModel keeps them and the page shows a line for each raid.
    [Collection("AppNet")]
    public class LootLogTests : IDisposable
    {
        private ServerSession session = new ServerSession("../PvP/pvp.script");

        public LootLogTests()
        {
            ServerSession.Fresh<LootControl>();
            ServerSession.Fresh<LootModel>();
            ServerSession.Fresh<ChallengeTheLordsLogView>();
        }

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void OpenedLogPageShowsTheOthersRaidsAndTheOwnRaidsMadeAndSuffered()
        {
            ChallengeTheLordsLogView view = Singleton<ChallengeTheLordsLogView>.Instance;
            // A page of the lords screen has no prefab of its own: the screen gives it its object.
            view.gameObject = UnityEngine.Object.Instantiate(GameObject.CreatePlaceholder("ChallengeTheLordsLogView"));
            view.OpenView();
            GameObject table = view.gameObject.FindChild("go_person/list/sv_/tab_");
            session.StepUntil(() => view.gameObject.FindInChild<UILabel>("lab_other").text != string.Empty
                && table.transform.childCount == 2 && table.transform.GetChild(1).gameObject.activeSelf);

            Assert.Equal("Ann raided Bob\nBob raided Cid", view.gameObject.FindInChild<UILabel>("lab_other").text);
            Assert.Equal("我成功夺走【Ann】[fff550]120[-]点积分\n本次挑战领主获得[fff550]120[-]点积分", table.transform.GetChild(0).GetComponent<UILabel>().text);
            Assert.Equal("【Bob】掠夺你[fff550]失败[-]", table.transform.GetChild(1).GetComponent<UILabel>().text);
        }
    }
}
