namespace com.game.module.hud
{
    /// <summary>
    /// Text styles of head-up texts.
    /// </summary>
    public class BaseText
    {
        /// <summary>
        /// Font sizes by use (the number is the size).
        /// </summary>
        public enum BaseFontType
        {
            ROLE_NAME = 20
        }
    }
}
