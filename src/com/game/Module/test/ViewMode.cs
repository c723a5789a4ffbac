namespace com.game.module.test
{
    /// <summary>
    /// Tells listeners that a view opened (VIEW_OPENED) or closed (VIEW_CLOSED), with the IView as
    /// the param of DataUpdateWithParam; strongerView hides its power label while a middle-layer
    /// view is up. ViewManager.OnViewOpened / OnViewClosed are the places that raise it.
    /// </summary>
    public class ViewMode : BaseMode<ViewMode>
    {
        public const int VIEW_OPENED = 0;
        public const int VIEW_CLOSED = 1;
    }
}
