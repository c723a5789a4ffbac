/*
 * Drives the tile treasure views against a scripted server session. Each test first replaces the
 * model, the control and every treasure view with fresh instances, sets the map to 10000 and opens
 * the main view, then presses the top-right treasure button. After each click, the first test
 * waits for the model or view state that shows the reply was handled. The second test pushes raw
 * 165_1 frames straight into AppNet.main instead of using the script. Dispose ends the session and
 * puts the map id back to 0.
 */
using System;
using System.IO;
using com.game;
using com.game.manager;
using com.net;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The tile treasure from the main view's button: the view asks for the event (165_1) and,
    // opened by another player, shows the opened page with its join panel; joining (165_3) shows
    // the task list, a task's waiting score is taken from its row (165_5) and a reached path box
    // from its button (165_4). Answers come from teiltreasure.script.
    [Collection("AppNet")]
    public class TeilTreasureTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/teiltreasure.script");

        public void Dispose()
        {
            session.Dispose();
            // Both tests set the map id to 10000, so it is reset to stop that map carrying over to
            // other tests in the AppNet collection.
            MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void JoinedPlayerTakesATasksScoreAndAReachedBox()
        {
            TeilTreasureModel mode = ServerSession.Fresh<TeilTreasureModel>();
            ServerSession.Fresh<TeilTreasureControl>();
            TeilTreasure_Opened_ApplyView apply = ServerSession.Fresh<TeilTreasure_Opened_ApplyView>();
            TeilTreasure_Opened_ListView list = ServerSession.Fresh<TeilTreasure_Opened_ListView>();
            TeilTreasure_OpenedView opened = ServerSession.Fresh<TeilTreasure_OpenedView>();
            ServerSession.Fresh<TeilTreasure_NoOpenView>();
            ServerSession.Fresh<TeilTreasureView>();
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btn_TeilTreasure.gameObject);
            session.StepUntil(() => apply.IsOpened);
            // The owner label belongs to the opened page, which is open behind the join panel.
            Assert.Equal("Ann", opened.FindInChild<UILabel>("lab_ownerV").text);
            Assert.True(mode.ShowTips);

            UICamera.Click(apply.FindChild("btn_apply"));
            session.StepUntil(() => list.IsOpened);
            Transform task = list.FindChild("list/sv_/grid_").transform.GetChild(0);
            Assert.Equal("Clear the exp trial", task.Find("lab_k").GetComponent<UILabel>().text);
            Assert.Equal("领取", task.Find("btn_go").GetComponent<Button>().label.text);
            UICamera.Click(task.Find("btn_go").gameObject);
            // A score of 30 shows that the 165_5 reply reached the model; the label is checked
            // only after that.
            session.StepUntil(() => mode.GetScore() == 30);
            Assert.Equal("[39dc28]本周总夺宝贡献:30", opened.FindInChild<UILabel>("lab_score").text);

            UICamera.Click(opened.FindChild("go_info/20"));
            // The box's state changes only when the 165_4 reply is applied, so waiting on it
            // orders the ShowTips check after the claim.
            session.StepUntil(() => mode.BoxState(20) == 2);
            Assert.False(mode.ShowTips);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void ThePageClosedBeforeItsTitleEffectLoadsKeepsTheLoadedEffect()
        {
            ServerSession.Fresh<TeilTreasureModel>();
            ServerSession.Fresh<TeilTreasureControl>();
            ServerSession.Fresh<TeilTreasure_Opened_ApplyView>();
            ServerSession.Fresh<TeilTreasure_Opened_ListView>();
            TeilTreasure_OpenedView opened = ServerSession.Fresh<TeilTreasure_OpenedView>();
            TeilTreasure_NoOpenView noOpen = ServerSession.Fresh<TeilTreasure_NoOpenView>();
            ServerSession.Fresh<TeilTreasureView>();
            GameObject effect = null;
            // The effect is loaded here, and the wait below includes it, so it is already loaded
            // when the treasure page asks for it. The final check relies on Unity's overloaded
            // null test, which treats a destroyed object as null.
            AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/30110.assetbundle", o => effect = o);
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened && effect != null);
            UICamera.Click(Singleton<MainTopRightView>.Instance.btn_TeilTreasure.gameObject);
            session.StepUntil(() => opened.IsOpened);

            // Two infos (165_1) in one frame: the treasure shut (VIP 3, the effect title 30110),
            // whose page starts loading the title's effect, then open again, which closes it first.
            foreach (bool open in new[] { false, true })
            {
                // The body is built by hand: module 165, command 1, the open flag, owner, VIP and
                // title, then the remaining fields written as zero or false.
                MemoryStream body = new MemoryStream();
                proto_util.writeUByte(body, 165);
                proto_util.writeUByte(body, 1);
                proto_util.writeBool(body, open);
                proto_util.writeString(body, "Ann");
                proto_util.writeUInt(body, 3);
                proto_util.writeUInt(body, 30110);
                proto_util.writeBool(body, false);
                proto_util.writeUInt(body, 0);
                proto_util.writeUInt(body, 0);
                proto_util.writeShort(body, 0);
                proto_util.writeShort(body, 0);
                // The frame is sized to the body and filled with its bytes. PushData queues it as
                // if it had arrived, so both frames wait for the same step.
                NetData frame = new NetData((int)body.Length);
                Array.Copy(body.ToArray(), frame.GetBuffer(), body.Length);
                AppNet.main.PushData(frame);
            }
            // These steps dispatch both queued infos; the second, open one must leave the opened
            // page shown and the shut page closed.
            session.Step(2);

            Assert.True(opened.IsOpened);
            Assert.False(noOpen.IsOpened);
            Assert.True(effect != null);
        }
    }
}
