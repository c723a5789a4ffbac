namespace com.game.basescript
{
    /// <summary>
    /// The basescript name of the game's singleton base. It shares com.game.module.test's
    /// instance, so Singleton&lt;X&gt;.Instance is the same object under either name.
    /// </summary>
    public class Singleton<T> : com.game.module.test.Singleton<T> where T : new()
    {
    }
}
