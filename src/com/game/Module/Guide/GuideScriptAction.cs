/*
 * Defines the steps of a guide script. Each step type reads its settings from an XML node and then
 * runs: it points at a button, shows a line of text, calls a named game function, waits, sets
 * force mode, or plays a story. Create builds the subclass for a type and attaches the
 * GuideScriptEntry and a completion callback. Each step invokes that callback through RunEnd when
 * it finishes: the button step does so only after the player uses the control, while the others do
 * so right after their own work. Delays are given in milliseconds in the XML and converted to
 * seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Task;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;

using com.game;
using com.game.module.Guide;
using com.game.module.main;
using com.game.module.test;
using com.game.sound;
using com.u3d.bases.debug;


using UnityEngine;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using Com.Game.Module.Story;

namespace com.game.module.Guide
{
    internal abstract class GuideScriptAction
    {
        private vp_Timer.Callback runEnd;

        protected GuideScriptEntry entry;

        public abstract void ParseNode(XMLNode node);

        public abstract void AutoRun();

        /// <summary>
        /// Maps each listed action type to its subclass, then stores the completion callback and
        /// the entry on the new action.
        /// </summary>
        public static GuideScriptAction Create(GuideScriptActionType type, vp_Timer.Callback runEnd, GuideScriptEntry entry)
        {
            GuideScriptAction action = null;
            switch (type)
            {
                case GuideScriptActionType.BTN:
                    action = new GuideScriptAction_Button();
                    break;

                case GuideScriptActionType.FUNCTION:
                    action = new GuideScriptAction_Function();
                    break;

                case GuideScriptActionType.WAIT:
                    action = new GuideScriptAction_Wait();
                    break;

                case GuideScriptActionType.SAY:
                    action = new GuideScriptAction_Say();
                    break;

                case GuideScriptActionType.ISFORCE:
                    action = new GuideIsforceAction();
                    break;
                case GuideScriptActionType.STORY:
                    action = new GuideScriptAction_Story();
                    break;
            }
            action.runEnd = runEnd;
            action.entry = entry;
            return action;
        }

        protected void RunEnd()
        {
            // The callback is optional, so a step built without one simply ends.
            if (runEnd != null)
            {
                runEnd();
            }
        }

        public abstract void Run(bool isLastOne = false);
    }

    internal class GuideIsforceAction : GuideScriptAction
    {
        private string tvalue;

        public GuideIsforceAction()
        {

        }

        public override void ParseNode(XMLNode node)
        {
            this.tvalue = node.GetValue("@value");
        }

        public override void Run(bool isLastOne = false)
        {
            // "1" turns force mode on, and any other value, including a missing one, turns it off.
            // The step finishes immediately.
            if (this.tvalue == "1")
            {
                GuideScriptManager.Instance.Isforce = true;
            }
            else
            {
                GuideScriptManager.Instance.Isforce = false;
            }
            this.RunEnd();
        }


        public override void AutoRun()
        {
        }
    }

    internal class GuideScriptAction_Button : GuideScriptAction
    {
        //目标脚本地址
        private string path;

        private float delay;

        private string tip;

        private string music;

        private int guideId;

        private bool isLastOne;

        /// <summary>
        /// The control found by OpenGuide. AutoRun acts on it, so AutoRun only works after
        /// OpenGuide has found it.
        /// </summary>
        private GameObject gameObject;

        public GuideScriptAction_Button()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            this.path = node.GetValue("@path");
            this.tip = node.GetValue("@tip");
            // Convert.ToInt32 turns a missing guideId into 0, while the int.Parse for delay below
            // throws on a non-numeric value. A delay of "1500" becomes 1.5 seconds.
            this.guideId = Convert.ToInt32(node.GetValue("@guideId"));
            var temp = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(temp))
            {
                this.delay = int.Parse(temp) * 0.001f;
            }
            this.music = node.GetValue("@music");
        }

        public override void Run(bool isLastOne = false)
        {
            // Stored for OpenGuide, which skips opening the mask for the last step of a script.
            this.isLastOne = isLastOne;
            CoroutineManager.StartCoroutine(this.OpenGuide());
        }

        public override void AutoRun()
        {
            // Simulates a full tap for NGUI: press down, release, then click.
            UICamera.Notify(gameObject, "OnPress", true);
            UICamera.Notify(gameObject, "OnPress", false);
            UICamera.Notify(gameObject, "OnClick", null);
        }

        /// <summary>
        /// Finds the target control, shows the guide arrow on it, and hands it and RunEnd to
        /// GuideScriptManager. Every exit path clears IsInButtonGuide.
        /// </summary>
        IEnumerator OpenGuide()
        {
            Singleton<GuideModel>.Instance.IsInButtonGuide = true;

            Singleton<GuideView>.Instance.CloseView();

            var count = 0;

            gameObject = null;

            // Polls every 0.3 seconds. The first lookup is immediate and the tenth miss cancels
            // the guide, so the wait is about 2.7 seconds. While waiting, force mode shows the
            // mask (except on the last step), and non-force mode hides it.
            do
            {
                gameObject = ViewTree.go.FindChild(path);
                if (gameObject == null)
                {
                    count++;
                    if (count < 10)
                    {
                        if (GuideScriptManager.Instance.Isforce)
                        {
                            if (!isLastOne)
                                Singleton<GuideMaskView>.Instance.OpenView();
                        }
                        else
                        {
                            Singleton<GuideMaskView>.Instance.CloseView();
                        }
                        yield return new WaitForSeconds(0.3f);
                    }
                    else
                    {
                        GuideScriptManager.Instance.CacelGuideState();
                        Singleton<GuideModel>.Instance.IsInButtonGuide = false;
                        yield break;
                    }
                }
            } while (gameObject == null);

            // Game control is disabled for the length of the configured delay and restored
            // afterwards.
            PkStartCountdownControl.SetGameControl(false);
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            PkStartCountdownControl.SetGameControl(true);

            // Checked again after the delay because the Unity object may have been destroyed
            // meanwhile; Unity's bool conversion catches a destroyed object.
            if (!gameObject)
            {
                GuideScriptManager.Instance.CacelGuideState();
                Singleton<GuideModel>.Instance.IsInButtonGuide = false;
                yield break;
            }

            // Component preference is Button, then UIToggle, then UIWidgetContainer. A path with
            // none of them cancels the guide.
            var btn = gameObject.GetComponent<Button>();
            if (btn != null)
            {
                GuideScriptManager.Instance.SetCurrentGuideButton(btn, RunEnd);
            }
            else
            {
                var togBtn = gameObject.GetComponent<UIToggle>();
                if (togBtn != null)
                {
                    GuideScriptManager.Instance.SetCurrentGuideToggle(togBtn, RunEnd);
                }
                else
                {
                    var containerBtn = gameObject.GetComponent<UIWidgetContainer>();
                    if (containerBtn != null)
                    {
                        GuideScriptManager.Instance.SetCurrentGuideButton(containerBtn, RunEnd);
                    }
                    else
                    {
                        GuideScriptManager.Instance.CacelGuideState();
                        Singleton<GuideModel>.Instance.IsInButtonGuide = false;
                        yield break;
                    }
                }
            }

            // This one tip text opens its arrow 1.5 seconds later; every other tip opens it at
            // once.
            if (tip == "点击这里回到淘宝界面！")
            {
                vp_Timer.In(1.5f, () =>
                {
                    Singleton<GuideView>.Instance.OpenGuide(GuideScriptManager.Instance.CurrentGuideButton.transform, tip, null, guideId);
                });
            }
            else
            {
                Singleton<GuideView>.Instance.OpenGuide(GuideScriptManager.Instance.CurrentGuideButton.transform, tip, null, guideId);
            }

            if (!string.IsNullOrEmpty(music))
            {
                SoundMgr.Instance.PlaySpeechAudio(music);
            }

            Singleton<GuideModel>.Instance.IsInButtonGuide = false;
        }
    }

    internal class GuideScriptAction_Say : GuideScriptAction
    {
        private string tip;

        private float delay;

        private string music;

        public GuideScriptAction_Say()
        {

        }

        public override void ParseNode(XMLNode node)
        {
            this.tip = node.GetValue("@tip");
            var temp = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(temp))
            {
                this.delay = int.Parse(temp) * 0.001f;
            }
            this.music = node.GetValue("@music");
        }

        /// <summary>
        /// Shows a text-only guide after the delay, then finishes at once without waiting for the
        /// player. Its voice line, if any, starts after RunEnd has been called.
        /// </summary>
        public override void Run(bool isLastOne = false)
        {
            CoroutineManager.StartCoroutine(this.OpenGuide());
        }

        public override void AutoRun()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        IEnumerator OpenGuide()
        {
            Singleton<GuideView>.Instance.CloseView();

            PkStartCountdownControl.SetGameControl(false);
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            PkStartCountdownControl.SetGameControl(true);

            Singleton<GuideView>.Instance.OpenGuide(null, tip);
            this.RunEnd();

            if (!string.IsNullOrEmpty(music))
            {
                SoundMgr.Instance.PlaySpeechAudio(music);
            }
        }
    }

    internal class GuideScriptAction_Function : GuideScriptAction
    {
        private string name;

        private string id;

        private float delay;

        private XMLNode node;

        private string param;

        private static Dictionary<string, int> cve;

        public GuideScriptAction_Function()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            // The node is kept because the "Jump" function reads its @point attribute only when it
            // runs.
            this.node = node;

            this.name = node.GetValue("@name");
            this.id = node.GetValue("@id");
            var temp = node.GetValue("@delay");
            this.param = node.GetValue("@param");
            if (!string.IsNullOrEmpty(temp))
            {
                this.delay = int.Parse(temp) * 0.001f;
            }
        }

        public override void Run(bool isLastOne = false)
        {
            CoroutineManager.StartCoroutine(this.CallFunction());
        }

        IEnumerator CallFunction()
        {
            Singleton<GuideView>.Instance.CloseView();
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            var n = this.name;
            switch (n)
            {
                case "ShowMainIcons":
                    this.ShowMainIcons();
                    break;

                case "HideMainIcons":
                    this.HideMainIcons();
                    break;

                case "UIGuide":
                    this.UIGuide(param);
                    break;

                case "StopAI":
                    AppMap.Instance.me.StopMove();
                    AppMap.Instance.me.SetHalfAi(false);
                    break;

                case "RevertAI":
                    // Restores the half-auto setting held in
                    // GuideScriptManager.IsHalfAutoBeforeScript.
                    AppMap.Instance.me.SetHalfAi(GuideScriptManager.IsHalfAutoBeforeScript);
                    break;

                case "StartAI":
                    AppMap.Instance.me.SetHalfAi(true);
                    break;

                case "FindTask":
                    Singleton<TaskNavigator>.Instance.ResetTaskKey();
                    Singleton<TaskNavigator>.Instance.AutoDoMainTask();
                    break;

                case "LeaveTeam":
                    Singleton<com.game.module.Team.TeamControl>.Instance.QuitTeam();
                    break;

                case "OpenFirstSkill":
                    Singleton<Com.Game.Module.Role.SkillOpenView>.Instance.OpenTheView(SkillOpenView.Skill.Skill1, true, true);
                    break;
                case "Jump":
                    // The point attribute is parsed into tile coordinates and converted to pixels
                    // before the jump.
                    int[] tempPoint = GameUtils.ParsePoint(this.node.GetValue("@point"));
                    AppMap.Instance.me.JumpPoit(TileConstant.ToPiexls(tempPoint[0]), TileConstant.ToPiexls(tempPoint[1]));
                    break;
            }
            this.RunEnd();
        }

        public override void AutoRun()
        {
        }
        IEnumerator DelayGuide(int id, string param)
        {
            // Waits one frame before opening the UI guide with its parameter.
            yield return 0;

            UIGuideConst.openByUIGuideID2(id, param);
        }

        private void UIGuide(string param)
        {
            // The id comes from the @id attribute and int.Parse throws if it is not numeric. Id
            // 431 with a parameter opens one frame later; any other case opens at once with no
            // parameter.
            int id = int.Parse(this.id);
            if (id == 431 && !string.IsNullOrEmpty(param))
            {
                CoroutineManager.StartCoroutine(DelayGuide(id, param));
            }
            else
            {
                UIGuideConst.openByUIGuideID2(id, null);
            }
        }

        public void ShowMainIcons()
        {
            // Opens the one-second main-icon window, closes every view, makes sure the main view
            // is open, then shows the quick icons.
            Singleton<GuideModel>.Instance.IsInGuideMainIcon = true;
            ViewManager.CloseAllView(false);
            if (!Singleton<MainView>.Instance.IsOpened)
                Singleton<MainView>.Instance.OpenView();
            Singleton<MainBottomRightView>.Instance.QuickSetIconsVisible(true);

        }

        public void HideMainIcons()
        {
            // Same as ShowMainIcons, but hides the quick icons.
            Singleton<GuideModel>.Instance.IsInGuideMainIcon = true;
            ViewManager.CloseAllView(false);
            if (!Singleton<MainView>.Instance.IsOpened)
                Singleton<MainView>.Instance.OpenView();
            Singleton<MainBottomRightView>.Instance.QuickSetIconsVisible(false);
        }
    }

    internal class GuideScriptAction_Wait : GuideScriptAction
    {
        private float delay;

        public GuideScriptAction_Wait()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            // @delay is required here; int.Parse throws if it is missing. "2000" waits two
            // seconds.
            this.delay = int.Parse(node.GetValue("@delay")) * 0.001f;
        }

        public override void Run(bool isLastOne = false)
        {
            // Game control stays disabled for the whole wait and is restored just before the step
            // finishes.
            PkStartCountdownControl.SetGameControl(false);
            vp_Timer.In(delay, () =>
            {
                PkStartCountdownControl.SetGameControl(true);
                RunEnd();
            });
        }

        public override void AutoRun()
        {
        }
    }

    internal class GuideScriptAction_Story : GuideScriptAction
    {
        private string name;

        private float delay;

        public GuideScriptAction_Story()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            this.name = node.GetValue("@name");
            var temp = node.GetValue("@delay");
            if (!string.IsNullOrEmpty(temp))
            {
                this.delay = int.Parse(temp) * 0.001f;
            }
        }

        public override void Run(bool isLastOne = false)
        {
            CoroutineManager.StartCoroutine(this.OpenStory());
        }

        public override void AutoRun()
        {
        }
        /// <summary>
        /// RunEnd is called right after PlayStory returns, so the next step does not wait for the
        /// story to end.
        /// </summary>
        IEnumerator OpenStory()
        {
            Singleton<GuideView>.Instance.CloseView();
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            Singleton<StoryControl>.Instance.PlayStory(this.name);
            RunEnd();
        }
    }
}
