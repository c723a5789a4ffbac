using com.u3d.bases.display;

namespace com.u3d.bases.consts
{
    /// <summary>
    /// Called with the display once it has been created (its model loaded).
    /// </summary>
    public delegate void OnFinish(BaseDisplay display);
}
