using System;
using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class RankTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private RankControl control;

        public RankTests()
        {
            Singleton<RankModel>.Instance.ClearRankDic();
            control = new RankControl();
        }

        public void Dispose()
        {
            server.Dispose();
            Singleton<RankModel>.Instance.ClearRankDic();
        }

        /// <summary>
        /// Opening the leaderboard (as the game's links do, by guide id 14) asks for the
        /// fight-power board of every job (20-1, id 30100); the reply is kept in RankModel and the
        /// view shows my place on it and its rows; the level button shows the level board (30200).
        /// </summary>
        [Fact]
        public void OpeningTheRankViewAsksForTheBoardAndShowsMyPlace()
        {
            RankView view = Singleton<RankView>.Instance;
            // The prefab's row template carries its head icon.
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(view.url, p => prefab = p);
            server.StepUntil(() => prefab != null);
            prefab.transform.Find("go_rankInfo/temp_rank/sp_icon");
            UIGuideConst.openByUIGuideID(14);
            server.StepUntil(() => Singleton<RankModel>.Instance.HasData(30100));
            Assert.True(view.IsOpened);

            Assert.Equal(3, Singleton<RankModel>.Instance.GetMyPos(30100));
            Assert.Equal("Bo", Singleton<RankModel>.Instance.GetRankData(30100, 0).name);
            Assert.Equal("我的排名:3", view.FindInChild<UILabel>("go_rankInfo/go_selfInfo/lab_self_rank").text);
            Transform grid = view.FindChild("go_rankInfo/list/sv_/grid_").transform;
            Func<int, string, string> Row = (i, label) => grid.childCount > i ? grid.GetChild(i).Find(label).GetComponent<UILabel>().text : null;
            server.StepUntil(() => Row(0, "lab_name") == "Bo");
            Assert.Equal("[e9c984]战力:[-]55000", Row(0, "lab_value"));

            UICamera.Click(view.FindChild("go_rankBtns/btn_rank_lv"));
            server.StepUntil(() => Row(1, "lab_name") == "Hero");
            Assert.Equal("我的排名:2", view.FindInChild<UILabel>("go_rankInfo/go_selfInfo/lab_self_rank").text);
            Assert.Equal("[e9c984]等级:[-]50", Row(0, "lab_value"));
        }

        /// <summary>
        /// A like already given today (20-3) is refused with code 1202, shown from the error table.
        /// </summary>
        [Fact]
        public void LikingTheTopPlayersTwiceIsRefused()
        {
            control.DoRankWorkShip();
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("You have already liked the top players today", MessageManager.messages[0]);
        }
    }
}
