using com.game.module.test;

namespace com.game.module.Quiz
{
    /// <summary>
    /// The quiz held in the goddess-light map (function 49, map 40003): whether it is getting ready
    /// or running, and the player's right/wrong answers and gold won, shown by GoddessLightView on
    /// UPDATE_INFO. No quiz message exists in Proto/ yet, so nothing fills these.
    /// </summary>
    public class QuizMode : BaseMode<QuizMode>
    {
        public const int UPDATE_INFO = 4;

        public bool IsReady;
        public bool IsStart;
        public uint bingoNum;
        public uint wrongNum;
        public uint totalGold;
    }
}
