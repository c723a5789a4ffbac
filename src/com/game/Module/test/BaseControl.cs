/*
 * Singleton controller base whose constructor runs the overridable NetListener hook and then
 * registers the instance with Main.
 */
namespace com.game.module.test
{
    public class BaseControl<T> : Singleton<T> where T : new()
    {
        protected BaseControl()
        {
            NetListener();
            com.game.Main.Main.RegisterControl(this);
        }

        protected virtual void NetListener()
        {

        }

    } 
}
