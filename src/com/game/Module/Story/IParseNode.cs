namespace Com.Game.Module.Story
{
    /// <summary>
    /// A story script element read from its xml node (actions, trigger entries).
    /// </summary>
    public interface IParseNode
    {
        void ParseNode(XMLNode node);
    }
}
