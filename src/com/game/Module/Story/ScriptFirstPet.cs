/*
 * Entry with no fields of its own; any two ScriptFirstPet instances are equal.
 */
namespace Com.Game.Module.Story
{
    public class ScriptFirstPet : ScriptBaseEntry
    {
        public ScriptFirstPet()
            : base()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        public override bool Equals(object other)
        {
            // Base fields are not compared.
            return other is ScriptFirstPet;
        }
    }
}
