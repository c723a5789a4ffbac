/*
 * Empty class with only a public constructor; it holds no constants or state.
 */
namespace com.game.consts
{
    class MallConst
    {
        public MallConst()
        {
        }
    }
}
