using com.game.module.test;

namespace com.game.module.ChangeName
{
    /// <summary>
    /// Renaming the character. The rename view and the rename request/reply are not in src yet,
    /// so OpenChangeMeNameView has nothing to open until they exist.
    /// </summary>
    public class ChangeNameControl : BaseControl<ChangeNameControl>
    {
        public void OpenChangeMeNameView()
        {
        }
    }
}
