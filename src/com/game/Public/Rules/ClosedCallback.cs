namespace com.game.Public.Rules
{
    /// <summary>
    /// Called once when the rules popup closes (RulesView.ShowWindow's callback).
    /// </summary>
    public delegate void ClosedCallback();
}
