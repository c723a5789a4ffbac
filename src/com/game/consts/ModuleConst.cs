/*
 * Module identifiers as short string codes; some contain letters, so they are not numeric ids.
 */
namespace com.game.consts
{
    public class ModuleConst
    {
        public const string M_100 = "100";
        public const string M_600 = "600";
        public const string M_B00 = "B00";
        public const string M_700 = "700";
        public const string M_H00 = "H00";
        public const string M_T00 = "T00";
        public const string M_M00 = "M00"; //game
    }
}
