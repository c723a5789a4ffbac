using com.game.vo;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Text helpers of the story scripts.
    /// </summary>
    public class StoryConst
    {
        /// <summary>
        /// Puts the names into a line of a script: {0} becomes the player's name and {1}
        /// otherName. Other text is kept as written.
        /// </summary>
        public static string ConvertTalkString(string words, string otherName)
        {
            if (string.IsNullOrEmpty(words))
            {
                return words;
            }
            return words.Replace("{0}", MeVo.instance.Name).Replace("{1}", otherName);
        }
    }
}
