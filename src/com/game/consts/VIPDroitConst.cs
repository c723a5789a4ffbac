/*
 * Groups non-contiguous integer constants under VIPDroitConst; being const, their values are
 * compiled into each caller.
 */
namespace com.game.consts
{
    public class VIPDroitConst
    {

        public const int AlchemyLevel1                         = 16;
        public const int AlchemyLevel2                         = 17;
        public const int AlchemyLevel3                         = 18;
        public const int Strengthen_ten                        = 23;
       
    }
}
