using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Waiting;
using com.game.Public.LocalVar;
using UnityEngine;

namespace com.game.module.Guide
{
    /// <summary>
    /// 指引脚本. A guide script is the xml file "Xml/Guide/&lt;id&gt;.assetbundle": a root element
    /// holding &lt;step type="BTN|FUNCTION|WAIT|SAY|ISFORCE|STORY" .../&gt; elements (one element
    /// name, so their order is kept), run one after the other; each step ends through its RunEnd.
    /// A finished script sets its guide flag, so it does not run again.
    /// </summary>
    public class GuideScriptManager : Singleton<GuideScriptManager>
    {
        public const string GuideScriptPath = "Xml/Guide/";

        /// <summary>
        /// The half-auto state of the player when the running script began; the RevertAI step
        /// restores it.
        /// </summary>
        public static bool IsHalfAutoBeforeScript;

        /// <summary>
        /// 强制指引: the mask covers the screen and only the guided button answers.
        /// </summary>
        public bool Isforce;

        /// <summary>
        /// Id of the running script, 0 when none runs.
        /// </summary>
        public int curGuideType;

        private List<GuideScriptAction> actions;
        private int actionIndex;
        private vp_Timer.Callback guideButtonEnd;
        private UIWidgetContainer.VoidDelegate guideButtonClick;
        private UIToggle.OnStateChange guideToggleChange;

        /// <summary>
        /// The button (or toggle) the current BTN step waits for.
        /// </summary>
        public UIWidgetContainer CurrentGuideButton { get; private set; }

        public bool IsInGuide
        {
            get { return actions != null; }
        }

        /// <summary>
        /// Runs the script of a trigger a story named (GuideAction, a skill cast).
        /// </summary>
        public static void StoryTriggerGuide(int guideId)
        {
            Instance.BeginScript(guideId);
        }

        /// <summary>
        /// Runs a script whatever its guide flag says (the first-map battle guides).
        /// </summary>
        public static void TriggerGuideForTest(int guideId)
        {
            Instance.StartScript(guideId);
        }

        /// <summary>
        /// Starts the script unless it has already been done or another script runs.
        /// </summary>
        public void BeginScript(int guideId)
        {
            if (GetGuideFlag(guideId))
            {
                return;
            }
            StartScript(guideId);
        }

        /// <summary>
        /// Starts the first not yet done guide whose trigger type is type and whose condition's
        /// first number is id (a task id, a function trailer id). True when one started.
        /// </summary>
        public bool TriggerGuide(uint id, TriggerType type)
        {
            List<SysGuideVo> list = BaseDataMgr.instance.GetDataListByType<SysGuideVo>();
            if (list == null || IsInGuide)
            {
                return false;
            }
            foreach (SysGuideVo guide in list)
            {
                if (guide.trigger_type != (int)type || string.IsNullOrEmpty(guide.condition))
                {
                    continue;
                }
                int[] cond = StringUtils.GetArrayStringToInt(guide.condition);
                if (cond.Length > 0 && cond[0] == id && !GetGuideFlag(guide.guideID))
                {
                    StartScript(guide.guideID);
                    return IsInGuide;
                }
            }
            return false;
        }

        private void StartScript(int guideId)
        {
            if (IsInGuide)
            {
                return;
            }
            AssetManager.Instance.LoadAsset<TextAsset>(GuideScriptPath + guideId + ".assetbundle", text => OnScriptLoaded(guideId, text));
        }

        private void OnScriptLoaded(int guideId, TextAsset text)
        {
            if (IsInGuide || text == null || string.IsNullOrEmpty(text.text))
            {
                return;
            }
            XMLNode doc = XMLParser.Parse(text.text);
            if (doc == null)
            {
                return;
            }
            List<GuideScriptAction> list = new List<GuideScriptAction>();
            GuideScriptEntry entry = new GuideScriptEntry(guideId);
            foreach (object root in doc.Values)
            {
                XMLNodeList steps = ((XMLNode)((XMLNodeList)root)[0]).GetNodeList("step");
                if (steps == null)
                {
                    continue;
                }
                foreach (XMLNode node in steps)
                {
                    GuideScriptActionType type = (GuideScriptActionType)Enum.Parse(typeof(GuideScriptActionType), node.GetValue("@type"), true);
                    GuideScriptAction action = GuideScriptAction.Create(type, RunNext, entry);
                    action.ParseNode(node);
                    list.Add(action);
                }
            }
            if (list.Count == 0)
            {
                return;
            }
            actions = list;
            actionIndex = -1;
            curGuideType = guideId;
            Isforce = false;
            IsHalfAutoBeforeScript = Singleton<BattleMode>.Instance.IsHalfAutoSystem;
            RunNext();
        }

        private void RunNext()
        {
            if (actions == null)
            {
                return;
            }
            actionIndex++;
            if (actionIndex >= actions.Count)
            {
                EndScript();
                return;
            }
            actions[actionIndex].Run(actionIndex == actions.Count - 1);
        }

        private void EndScript()
        {
            SetGuideFlag(curGuideType, true);
            CacelGuideState();
        }

        /// <summary>
        /// Stops the running script: the guide view and the mask close and the guided button gets
        /// its own click back.
        /// </summary>
        public void CacelGuideState()
        {
            ReleaseGuideButton();
            actions = null;
            curGuideType = 0;
            Isforce = false;
            Singleton<GuideView>.Instance.CloseView();
            Singleton<GuideMaskView>.Instance.CloseView();
        }

        /// <summary>
        /// Points the guide at btn: its next click runs the button's own handler, then ends the
        /// step through runEnd.
        /// </summary>
        public void SetCurrentGuideButton(UIWidgetContainer btn, vp_Timer.Callback runEnd)
        {
            ReleaseGuideButton();
            CurrentGuideButton = btn;
            guideButtonEnd = runEnd;
            guideButtonClick = btn.onClick;
            btn.onClick = OnGuideButtonClick;
        }

        /// <summary>
        /// As SetCurrentGuideButton, for a toggle: its next state change ends the step.
        /// </summary>
        public void SetCurrentGuideToggle(UIToggle toggle, vp_Timer.Callback runEnd)
        {
            ReleaseGuideButton();
            CurrentGuideButton = toggle;
            guideButtonEnd = runEnd;
            guideToggleChange = toggle.onStateChange;
            toggle.onStateChange = OnGuideToggleChange;
        }

        private void OnGuideButtonClick(GameObject go)
        {
            UIWidgetContainer.VoidDelegate click = guideButtonClick;
            vp_Timer.Callback runEnd = guideButtonEnd;
            ReleaseGuideButton();
            if (click != null)
            {
                click(go);
            }
            Singleton<GuideView>.Instance.CloseView();
            if (runEnd != null)
            {
                runEnd();
            }
        }

        private void OnGuideToggleChange(bool state)
        {
            UIToggle.OnStateChange change = guideToggleChange;
            vp_Timer.Callback runEnd = guideButtonEnd;
            ReleaseGuideButton();
            if (change != null)
            {
                change(state);
            }
            Singleton<GuideView>.Instance.CloseView();
            if (runEnd != null)
            {
                runEnd();
            }
        }

        private void ReleaseGuideButton()
        {
            if (CurrentGuideButton != null)
            {
                UIToggle toggle = CurrentGuideButton as UIToggle;
                if (toggle != null && toggle.onStateChange == OnGuideToggleChange)
                {
                    toggle.onStateChange = guideToggleChange;
                }
                else if (CurrentGuideButton.onClick == OnGuideButtonClick)
                {
                    CurrentGuideButton.onClick = guideButtonClick;
                }
            }
            CurrentGuideButton = null;
            guideButtonEnd = null;
            guideButtonClick = null;
            guideToggleChange = null;
        }

        /// <summary>
        /// A guide done once (or a one-time hint shown) is remembered on this device.
        /// </summary>
        public bool GetGuideFlag(int guideId)
        {
            return LocalVarManager.GetBool("GUIDE_FLAG_" + guideId);
        }

        public void SetGuideFlag(int guideId, bool value)
        {
            LocalVarManager.SetBool("GUIDE_FLAG_" + guideId, value);
        }
    }
}
