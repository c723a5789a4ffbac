/*
 * Drives two login-time screens through their views, stepping the player loop by hand. The first
 * is the update notice: UpdateAnnounceControl fetches it from the path in UpdateAnnounceMode.URL
 * and opens it by itself only when the notice is new. The second is the start loading bar, whose
 * shown progress follows SetProgress from frame to frame. Each test starts from a reset loop.
 * Dispose closes every window, deletes the notice file and clears the URL, so the singletons carry
 * nothing into the next test.
 */
using System;
using System.IO;
using com.game.module.loading;
using com.game.module.test;
using Com.Game.Module.UpdateAnnounce;
using Game.Tests.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.Login
{
    // The update notice fetched at login and the loading bar, through their views.
    [Collection("UI")]
    public class LoginScreensTests : IDisposable
    {
        /// <summary>
        /// A temp path unique to each test instance, so runs never share a notice file.
        /// </summary>
        private string noticeFile = Path.Combine(Path.GetTempPath(), "login-notice-" + Guid.NewGuid().ToString("N") + ".json");

        public LoginScreensTests()
        {
            PlayerLoop.Reset();
        }

        public void Dispose()
        {
            UITest.CloseAllAndReset();
            File.Delete(noticeFile);
            Singleton<UpdateAnnounceMode>.Instance.URL = string.Empty;
        }

        [Fact]
        public void ANewNoticeOpensItsWindowOnceAndTheButtonShowsItAgain()
        {
            // The random suffix makes this run's content differ from any earlier notice.
            File.WriteAllText(noticeFile, "{\"title\": \"Update\", \"content\": \"New maps " + Guid.NewGuid().ToString("N") + "\"}");
            UpdateAnnounceMode mode = Singleton<UpdateAnnounceMode>.Instance;
            mode.URL = noticeFile;
            UpdateAnnounceView view = Singleton<UpdateAnnounceView>.Instance;

            Singleton<UpdateAnnounceControl>.Instance.GetAnnounce();
            UITest.StepUntil(() => view.IsOpened);
            Assert.Equal("Update", view.FindInChild<UILabel>("title/lab_title").text);
            Assert.StartsWith("New maps", view.FindInChild<UILabel>("content/lab_content").text);

            // The same notice again: fetched, not shown by itself.
            UICamera.Click(view.FindChild("btn_close"));
            Assert.False(view.IsOpened);
            Singleton<UpdateAnnounceControl>.Instance.GetAnnounce();
            // Five frames give the second fetch time to finish. The window must still be closed
            // and CanShowAnnounce false, because the notice did not change.
            for (int i = 0; i < 5; i++)
            {
                PlayerLoop.Step();
            }
            Assert.False(mode.CanShowAnnounce);
            Assert.False(view.IsOpened);

            // The login screen's notice button shows it anyway.
            Singleton<UpdateAnnounceControl>.Instance.ShowAnnounce(true);
            UITest.StepUntil(() => view.IsOpened);
        }

        [Fact]
        public void TheLoadingBarClimbsStepByStepOrJumps()
        {
            StartLoadingView view = Singleton<StartLoadingView>.Instance;
            view.OpenView();
            UITest.StepUntil(() => view.IsOpened);

            // With jump false, one frame shows 10 and three more frames reach 30, so the bar
            // climbs across frames instead of at once. The label shows the value as 30%.
            view.SetProgress(10, 30, false);
            PlayerLoop.Step();
            Assert.Equal(10f, view.Progress);
            PlayerLoop.Step();
            PlayerLoop.Step();
            PlayerLoop.Step();
            Assert.Equal(30f, view.Progress);
            Assert.Equal("30%", view.FindInChild<UILabel>("progress/lab_progress").text);

            // With jump true the value is set at once: it reads 90 with no frame stepped.
            view.SetProgress(90, 90, true);
            Assert.Equal(90f, view.Progress);
            // The format's {0} takes the current progress, so "Loading {0}%" becomes "Loading
            // 90%".
            view.SetLoadText("Loading {0}%");
            Assert.Equal("Loading 90%", view.FindInChild<UILabel>("progress/lab_progress").text);

            // Closing immediately closes the view without a step and also resets the progress to
            // 0.
            view.CloseImediately();
            Assert.False(view.IsOpened);
            Assert.Equal(0f, view.Progress);
        }
    }
}
