using System;
using System.Collections;
using System.Collections.Generic;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.LocalVar;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Plays the actions of a story one after the other: an action runs, is updated each frame
    /// until it lets the story go on (CanInterrupt), then the next one runs. A skip skips the
    /// rest. A story plays once: its name is remembered when it starts.
    /// </summary>
    public class StoryActionMgr : Singleton<StoryActionMgr>
    {
        private List<BaseAction> actions;
        private Action endCallback;
        private bool skipping;
        private Queue<FunAction> waitStories = new Queue<FunAction>();

        /// <summary>
        /// The action that holds the story now; null when no story plays.
        /// </summary>
        public BaseAction CurAction { get; private set; }

        /// <summary>
        /// The story script of that name has been played on this device.
        /// </summary>
        public bool HavePlayedScript(string storyName)
        {
            return LocalVarManager.GetBool("STORY_PLAYED_" + storyName);
        }

        /// <summary>
        /// A "play a story" step that came while another story ran; it is tried again when that
        /// story ends.
        /// </summary>
        public void AddPlayStoryAction(FunAction action)
        {
            waitStories.Enqueue(action);
        }

        public void Play(string storyName, List<BaseAction> list, Action callback)
        {
            LocalVarManager.SetBool("STORY_PLAYED_" + storyName, true);
            actions = list;
            endCallback = callback;
            skipping = false;
            MapMode.InStory = true;
            CoroutineManager.StartCoroutine(RunActions());
        }

        /// <summary>
        /// Skips the rest of the playing story: every action left is told to skip and the story
        /// ends at once.
        /// </summary>
        public void SkipCG()
        {
            if (actions != null)
            {
                skipping = true;
            }
        }

        private IEnumerator RunActions()
        {
            List<BaseAction> list = actions;
            for (int i = 0; i < list.Count; i++)
            {
                BaseAction action = list[i];
                CurAction = action;
                if (skipping)
                {
                    action.skip();
                    continue;
                }
                action.Run();
                while (!action.CanInterrupt && !skipping)
                {
                    action.Update();
                    yield return null;
                }
                if (skipping)
                {
                    action.skip();
                    continue;
                }
                action.AfterPlayed();
            }
            EndStory(list);
        }

        private void EndStory(List<BaseAction> list)
        {
            foreach (BaseAction action in list)
            {
                action.Clear();
            }
            actions = null;
            CurAction = null;
            skipping = false;
            MapMode.InStory = false;
            Singleton<StoryMode>.Instance.ClearStory();
            Action callback = endCallback;
            endCallback = null;
            if (callback != null)
            {
                callback();
            }
            if (waitStories.Count > 0 && CurAction == null)
            {
                waitStories.Dequeue().PlayStory();
            }
        }
    }
}
