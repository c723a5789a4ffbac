/*
 * Base of every story action. It parses the shared block flag, holds the finished and skipped
 * flags, and offers empty virtual hooks (Run, Stop, Update, Clear, AfterPlayed) for subclasses to
 * fill. It also turns a create id into a display: either the player's own or the display of a
 * StoryMode create action.
 */
using com.game;
using com.game.module.test;
using com.u3d.bases.display;

namespace Com.Game.Module.Story
{
    public class BaseAction : IParseNode
    {
        /// <summary>
        /// Set from the "block" node; subclasses return true from CanInterrupt when this is set,
        /// without waiting for finished.
        /// </summary>
        protected bool block;
        protected bool finished;
        protected bool isSkiped;

        protected virtual void Finish()
        {
            finished = true;
        }

        public virtual bool CanInterrupt
        {
            get { return true; }
        }

        public virtual bool IsSkiped
        {
            get { return this.isSkiped; }
        }

        public virtual bool MannualSwitch
        {
            get { return false; }
        }

        public virtual bool CanMannualSwitch
        {
            get { return false; }
        }

        public virtual void Run()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual void skip()
        {
            this.isSkiped = true;
        }

        public virtual void AfterPlayed()
        {
        }

        public virtual void ParseNode(XMLNode node)
        {
            // Convert.ToBoolean reads "true" or "false" in any letter case and throws
            // FormatException on other text.
            block = System.Convert.ToBoolean(GetString(node.GetNode("block>0")));
        }

        public virtual void Clear()
        {
        }

        public virtual void Update()
        {
        }


        protected string GetString(XMLNode node)
        {
            return StoryMode.GetString(node);
        }

        public bool IsSelf(string id)
        {
            // Both a null reference and "-1" mean the player's own role.
            return id == null || id == "-1";
        }

        public BaseDisplay GetDisplay(string createId)
        {
            // The literal text "null" yields no display, and is checked before IsSelf; a real null
            // reference maps to the player instead.
            if (createId == "null") return null;
            BaseDisplay show = null;
            if (IsSelf(createId))
            {
                show = AppMap.Instance.me;
            }
            else
            {
                // Any other id is looked up among create actions, and an unknown id returns null.
                CreateAction it = Singleton<StoryMode>.Instance.GetCreateAction(createId);
                if (it != null)
                {
                    show = it.display;
                }
            }
            return show;
        }
    }
}
