using System;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// A story trigger of the story entry file: &lt;entry type="enter_scene" story="first_move"
    /// scriptId=".." mapId=".."&gt;&lt;condition .../&gt;&lt;/entry&gt;. The game builds an entry of
    /// the same kind for what just happened (StoryFactory.GetEntry) and plays the story of the
    /// file entry that Equals it; each subclass compares its own fields.
    /// </summary>
    public class ScriptBaseEntry : IParseNode
    {
        /// <summary>
        /// The trigger type name, as StoryFactory.GetEntry takes it.
        /// </summary>
        public String Type;

        /// <summary>
        /// The story played when the entry matches.
        /// </summary>
        public String StoryName;

        protected int scriptId;
        protected uint mapId;

        public ScriptBaseEntry()
        {
        }

        public virtual void ParseNode(XMLNode node)
        {
            Type = node.GetValue("@type");
            StoryName = node.GetValue("@story");
        }

        /// <summary>
        /// Any entry matches at this level; subclasses add their kind and fields.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is ScriptBaseEntry;
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
    }
}
