/*
 * Empty compose control that inherits all its behaviour from BaseControl.
 */
using com.game.module.test;
using com.net;

namespace Assets.Scripts.com.game.module.Alchemy.Compose
{
    class ComposeControl : BaseControl<ComposeControl>
    {
    }
}
