/*
 * Drives real game views through the frame loop and checks their lifecycle: the prefab loads on a
 * later frame, each view sits under its layer, a view is destroyed or hidden on close, open views
 * are ticked, a full-screen view hides the main view, mode updates reach views, and alerts and UI
 * effects can be answered. Views are singletons shared across tests, so the constructor resets the
 * loop and empties the alert queue, and Dispose closes every view. Every wait steps frames with
 * StepUntil until the checked state appears, since nothing arrives in the same frame.
 */
using System;
using com.game.module;
using com.game.module.DungeonEnter;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using UnityEngine;
using Xunit;

namespace Game.Tests.UI
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, so tests that share these singletons and
    /// the frame loop do not interleave.
    /// </summary>
    [Collection("UI")]
    public class ViewTests : IDisposable
    {
        public ViewTests()
        {
            PlayerLoop.Reset();
            // Alerts an earlier test left waiting go.
            ConfirmMgr.Instance.alertList.Clear();
        }

        public void Dispose()
        {
            // Closes every view a test left open, including one left open by a failed assertion,
            // so the next test finds its singletons closed.
            UITest.CloseAllAndReset();
        }

        [Fact]
        public void RealViewOpensUnderItsLayerPressesItsButtonAndIsDestroyedOnClose()
        {
            DailyDoubleAward view = Singleton<DailyDoubleAward>.Instance;
            int okCount = 0;
            // The third argument is the OK callback, and counting its calls proves it runs once
            // for each press.
            view.OpenView("content text", "title text", () => okCount++);

            // The prefab arrives on a later frame.
            Assert.Null(view.gameObject);
            UITest.StepUntil(() => view.IsOpened);

            Assert.True(view.IsOpened);
            GameObject go = view.gameObject;
            Assert.NotNull(go);
            // The layer name is checked as the code spells it, and so is the layer's own parent,
            // the ViewTree root, so both levels of the hierarchy are proved.
            Assert.Equal("TopUILabyer", go.transform.parent.name);
            Assert.Same(ViewTree.go.transform, go.transform.parent.parent);
            Assert.Equal("content text", view.FindInChild<UILabel>("lab_content").text);
            Assert.Equal("title text", view.FindInChild<UILabel>("lab_title").text);
            Assert.Contains(view, ViewManager.openViewList);

            // Pressing OK closes the view (isDestroy: its object goes) and runs the callback.
            UICamera.Click(view.FindChild("btn_queding"));
            Assert.Equal(1, okCount);
            Assert.False(view.IsOpened);
            Assert.Null(view.gameObject);
            Assert.DoesNotContain(view, ViewManager.openViewList);
            // Unity destroys objects only at the end of a frame, so the object still exists until
            // a step has run.
            PlayerLoop.Step();
            // The check is written as go == null because Unity's overloaded equality reports a
            // destroyed object as null while this reference still holds it.
            Assert.True(go == null);

            // Opening again loads a new object and runs Init on it.
            view.OpenView("second", "title", null);
            UITest.StepUntil(() => view.IsOpened);
            Assert.True(view.IsOpened);
            Assert.NotNull(view.gameObject);
            // Unity equality against the destroyed object proves that a new instance was loaded
            // and not the old one revived.
            Assert.False(view.gameObject == go);
            Assert.Equal("second", view.FindInChild<UILabel>("lab_content").text);
            UICamera.Click(view.FindChild("btn_queding"));
            // The second open passed a null callback, so this press must leave okCount at 1.
            Assert.Equal(1, okCount);
        }

        [Fact]
        public void KeptViewIsHiddenOnCloseAndInitRunsOnceAcrossReopens()
        {
            // These counters live on a singleton that earlier tests may have opened, so each check
            // compares against the values saved here and not against zero.
            TestCountView view = Singleton<TestCountView>.Instance;
            int inits = view.initCount, opens = view.afterOpenCount, closes = view.beforeCloseCount;
            view.OpenView();
            UITest.StepUntil(() => view.IsOpened);
            GameObject go = view.gameObject;
            Assert.Equal("HighLayer", go.transform.parent.name);
            Assert.Equal(inits + 1, view.initCount);
            Assert.Equal(opens + 1, view.afterOpenCount);

            // Open views are ticked every frame.
            int ticks = view.updateCount;
            PlayerLoop.Step();
            PlayerLoop.Step();
            // Two steps give exactly two more updates, one for each frame while the view is open.
            Assert.Equal(ticks + 2, view.updateCount);

            view.CloseView();
            Assert.False(view.IsOpened);
            Assert.Equal(closes + 1, view.beforeCloseCount);
            PlayerLoop.Step();
            // go != null uses Unity equality: the object survives the close and a frame, but it is
            // inactive, so this view is kept and not destroyed.
            Assert.True(go != null);
            Assert.False(go.activeSelf);
            ticks = view.updateCount;
            PlayerLoop.Step();
            // A hidden view is no longer ticked, so a further step leaves updateCount unchanged.
            Assert.Equal(ticks, view.updateCount);

            // The kept object opens again at once, without a new Init.
            view.OpenView();
            // No StepUntil is needed because the kept object opens again at once.
            Assert.True(view.IsOpened);
            Assert.Same(go, view.gameObject);
            Assert.True(go.activeSelf);
            Assert.Equal(inits + 1, view.initCount);
            Assert.Equal(opens + 2, view.afterOpenCount);
        }

        [Fact]
        public void CloseBeforeThePrefabArrivesCancelsTheOpen()
        {
            TestCountView view = Singleton<TestCountView>.Instance;
            // Destroying the object first makes the next OpenView start a real load, so the close
            // arrives while the prefab is still pending.
            view.Destroy();
            int inits = view.initCount;
            view.OpenView();
            view.CloseView();
            PlayerLoop.Step();
            PlayerLoop.Step();
            // After two frames the late load has been dropped: the view has no object and
            // initCount is unchanged.
            Assert.False(view.IsOpened);
            Assert.True(view.gameObject == null);
            Assert.Equal(inits, view.initCount);
        }

        [Fact]
        public void FullScreenViewHidesTheMainViewUntilItCloses()
        {
            TestMainView main = Singleton<TestMainView>.Instance;
            TestFullView full = Singleton<TestFullView>.Instance;
            main.OpenView();
            UITest.StepUntil(() => main.IsOpened);
            // The main view sits under LowLayer and stays active until a full-screen view has
            // finished opening.
            Assert.Equal("LowLayer", main.transform.parent.name);
            Assert.True(main.gameObject.activeInHierarchy);

            int tweens = full.tweenFinished;
            full.OpenView();
            UITest.StepUntil(() => full.IsOpened);
            Assert.True(full.gameObject.activeInHierarchy);

            // The open tween grows the view to full size, then OpenTweenFinished runs.
            Assert.Equal(tweens, full.tweenFinished);
            UITest.StepUntil(() => full.tweenFinished > tweens, 30);
            Assert.Equal(tweens + 1, full.tweenFinished);
            Assert.Equal(Vector3.one, full.transform.localScale);
            // The main view is hidden only after the tween, and it stays logically open: IsOpened
            // is true while its object is inactive.
            Assert.False(main.gameObject.activeInHierarchy);
            Assert.True(main.IsOpened);
            Assert.True(ViewManager.hasOpen);

            full.CloseView();
            // Closing the full view shows the main view again at once, without a frame.
            Assert.True(main.gameObject.activeInHierarchy);

            // CloseAllView leaves the main view (IsCloseCantrol false) open.
            full.OpenView();
            // The full view was kept, so opening it again hides the main view at once, with no
            // load and no wait.
            Assert.False(main.gameObject.activeInHierarchy);
            ViewManager.CloseAllView();
            Assert.False(full.IsOpened);
            Assert.True(main.IsOpened);
            Assert.True(main.gameObject.activeInHierarchy);
            // hasOpen is false once only the main view remains.
            Assert.False(ViewManager.hasOpen);
        }

        [Fact]
        public void ModeDataUpdateReachesAnOpenViewAndNotAClosedOne()
        {
            TestCountView view = Singleton<TestCountView>.Instance;
            TestMode mode = Singleton<TestMode>.Instance;
            // The singleton view may still hold codes from an earlier test.
            view.codes.Clear();

            mode.SetValue(1);
            Assert.Empty(view.codes);

            view.OpenView();
            UITest.StepUntil(() => view.IsOpened);
            mode.SetValue(2);
            // One SetValue on the open view gives exactly one code, UPDATE_VALUE.
            Assert.Equal(new[] { TestMode.UPDATE_VALUE }, view.codes.ToArray());

            // Closing cancels the handler: later updates no longer reach the view.
            view.CloseView();
            mode.SetValue(3);
            mode.DataUpdate(7);
            // Neither SetValue(3) nor an explicit DataUpdate(7) arrives after the close, so the
            // single code from SetValue(2) remains.
            Assert.Single(view.codes);
        }

        [Fact]
        public void MessagesAndConfirmAlertsCanBeReadAndAnswered()
        {
            MessageManager.Show("hello", MessageManager.ShowType.NORMAL);
            MessageManager.ShowError("bad");
            // The messages are read from the end because earlier tests may have added messages;
            // the error follows the normal message, in the order of the calls.
            Assert.Equal("bad", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Equal("hello", MessageManager.messages[MessageManager.messages.Count - 2]);

            // An unknown language key comes back unchanged as the word.
            Assert.Equal("ConfirmView.Missing_Key", LanguageManager.GetWord("ConfirmView.Missing_Key"));

            int ok = 0, cancel = 0;
            ConfirmMgr.Instance.ShowCommonAlert("sure?", ConfirmCommands.OK_CANCEL, () => ok++, null, () => cancel++);
            // current exists right after the call, even though the dialog's GameObject is built on
            // a later frame.
            ConfirmView alert = ConfirmMgr.Instance.current;
            Assert.NotNull(alert);
            Assert.Equal("sure?", alert.msg);

            // Answered by pressing its button once the dialog is built.
            UITest.StepUntil(() => alert.gameObject != null);
            // The cancel button is reached by its path under the dialog's tanchuang1 child.
            UICamera.Click(alert.gameObject.transform.Find("tanchuang1/btn_cancel").gameObject);
            Assert.Equal(0, ok);
            Assert.Equal(1, cancel);
            // Answering the alert clears current.
            Assert.Null(ConfirmMgr.Instance.current);

            // Or answered from code.
            ConfirmMgr.Instance.ShowOkCancelAlert("again?", ConfirmCommands.OK_CANCEL, () => ok++);
            // Ok() answers without a built GameObject, so no frames are stepped here.
            ConfirmMgr.Instance.current.Ok();
            Assert.Equal(1, ok);
            // Both alerts have been answered, and the constructor emptied the queue, so nothing is
            // left waiting.
            Assert.Empty(ConfirmMgr.Instance.alertList);
        }
    
        [Fact]
        public void UIEffectArrivesOnALaterFramePlaysAndRemovesItself()
        {
            GameObject made = null;
            int played = 0;
            // Arguments: effect id, position, the finish callback, false, and a callback that
            // receives the created object once it is loaded.
            EffectMgr.Instance.CreateUIEffect("30021", Vector3.zero, () => played++, false, obj => made = obj);
            Assert.Null(made);
            UITest.StepUntil(() => made != null);
            Assert.NotNull(made);
            // The object is named after the asset bundle path built from the id: "30021" becomes
            // "Effect/UI/30021.assetbundle".
            Assert.Equal("Effect/UI/30021.assetbundle", made.name);
            Assert.Same(ViewTree.go.transform, made.transform.parent);
            Assert.NotNull(made.GetComponent<EffectControler>());

            // A one-shot effect plays for a second, then calls back and goes.
            UITest.StepUntil(() => played > 0, 60);
            // A one-shot effect calls back exactly once.
            Assert.Equal(1, played);
            PlayerLoop.Step();
            // The effect removes itself a frame after calling back, which is checked again with
            // Unity's == null.
            Assert.True(made == null);
        }
    }
}
