using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.LocalVar;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情. A story is the xml file "Xml/Story/&lt;name&gt;.assetbundle": a root element whose
    /// &lt;action type=".."&gt; children (StoryFactory.GetAction names the types) play in order.
    /// The triggers that start stories by themselves are the &lt;entry&gt; elements of
    /// "Xml/Story/entry.assetbundle" (see ScriptBaseEntry).
    /// </summary>
    public class StoryControl : BaseControl<StoryControl>
    {
        public const string StoryPath = "Xml/Story/";
        public const string EntryFile = "entry";

        private List<ScriptBaseEntry> entries;

        public StoryControl()
            : base()
        {
        }

        /// <summary>
        /// Loads and plays the story; callback runs when it has ended (played or skipped). Nothing
        /// happens while another story loads or plays, or when the file has no action.
        /// </summary>
        public void PlayStory(string storyName, Action callback = null)
        {
            StoryMode mode = Singleton<StoryMode>.Instance;
            if (string.IsNullOrEmpty(storyName) || mode.IsLoadingStory || StoryActionMgr.Instance.CurAction != null)
            {
                return;
            }
            mode.IsLoadingStory = true;
            AssetManager.Instance.LoadAsset<TextAsset>(StoryPath + storyName + ".assetbundle", text =>
            {
                mode.IsLoadingStory = false;
                XMLNode root = ParseRoot(text);
                List<BaseAction> actions = root != null ? mode.GetActionListByXmlNode(root, "action") : null;
                if (actions == null || actions.Count == 0)
                {
                    return;
                }
                StoryActionMgr.Instance.Play(storyName, actions, callback);
            });
        }

        /// <summary>
        /// Plays the story of the first entry of the entry file (read once, when first needed) that
        /// matches entry; true when one matched.
        /// </summary>
        public bool TriggerStory(ScriptBaseEntry entry, Action callback = null)
        {
            foreach (ScriptBaseEntry item in GetEntries())
            {
                if (item.Equals(entry))
                {
                    PlayStory(item.StoryName, callback);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Plays the story of the entry of type (quest_add on a task accepted, quest_finished on a
        /// task handed in) whose condition is the task taskId; true when one matched.
        /// </summary>
        public bool TriggerTaskStory(string type, uint taskId)
        {
            ScriptBaseTaskEntry entry = StoryFactory.GetEntry(type) as ScriptBaseTaskEntry;
            if (entry == null)
            {
                return false;
            }
            entry.TaskId = taskId.ToString();
            return TriggerStory(entry);
        }

        /// <summary>
        /// Plays the wedding story of the current wedding stage (marriage_start1..3); callback runs
        /// when it ends, or at once when no story belongs to the stage.
        /// </summary>
        public void MarryStart(Action callback)
        {
            int stage = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.orderType;
            ScriptBaseEntry entry = StoryFactory.GetEntry("marriage_start" + stage);
            if (entry == null || !TriggerStory(entry, callback))
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// Records that the story step storyId has been reached (a story synchronisation step).
        /// </summary>
        public void SaveStory(uint storyId)
        {
            LocalVarManager.SetBool("STORY_SAVED_" + storyId, true);
        }

        private List<ScriptBaseEntry> GetEntries()
        {
            if (entries != null)
            {
                return entries;
            }
            entries = new List<ScriptBaseEntry>();
            XMLNode root = ParseRoot(Resources.Load<TextAsset>(StoryPath + EntryFile));
            XMLNodeList list = root != null ? root.GetNodeList("entry") : null;
            if (list != null)
            {
                foreach (XMLNode node in list)
                {
                    ScriptBaseEntry entry = StoryFactory.GetEntry(node.GetValue("@type"));
                    if (entry != null)
                    {
                        entry.ParseNode(node);
                        entries.Add(entry);
                    }
                }
            }
            return entries;
        }

        /// <summary>
        /// The root element of a script file; null for a missing or malformed file.
        /// </summary>
        private static XMLNode ParseRoot(TextAsset text)
        {
            if (text == null || string.IsNullOrEmpty(text.text))
            {
                return null;
            }
            XMLNode doc = XMLParser.Parse(text.text);
            if (doc == null)
            {
                return null;
            }
            foreach (object root in doc.Values)
            {
                return (XMLNode)((XMLNodeList)root)[0];
            }
            return null;
        }
    }
}
