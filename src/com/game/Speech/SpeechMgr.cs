using com.game.sound;

namespace Com.Game.Speech
{
    /// <summary>
    /// 语音管理: the numbered voice lines of the player's character, played as speech sounds
    /// named by their number. IsAssassinSpeech is the assassin voice set, which adds the line
    /// played when the player dies (21); it is off until switched on.
    /// </summary>
    public class SpeechMgr
    {
        public static readonly SpeechMgr Instance = new SpeechMgr();

        public bool IsAssassinSpeech;

        public void PlaySpeech(int id)
        {
            SoundMgr.Instance.PlaySpeechAudio(id.ToString());
        }
    }
}
