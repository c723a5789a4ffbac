/*
 * Declares an empty internal class named CopyConst.
 */
namespace Com.Game.Module.Copy
{
    class CopyConst
    {
    }
}
