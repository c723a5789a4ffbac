namespace com.game.module.Guide
{
    /// <summary>
    /// The guide script a step belongs to, handed to every GuideScriptAction of the script.
    /// </summary>
    public class GuideScriptEntry
    {
        public int guideId;

        public GuideScriptEntry(int guideId)
        {
            this.guideId = guideId;
        }
    }
}
