using UnityEngine;

namespace com.game.sound
{
    /// <summary>
    /// Access to the scene's sound output for views that switch it on before playing or sending
    /// voice (FriendView's send button).
    /// </summary>
    public class SoundPlayer
    {
        /// <summary>
        /// The scene's AudioListener, or null when no object carries one.
        /// </summary>
        public static AudioListener GetAudioListener()
        {
            return Object.FindObjectOfType<AudioListener>();
        }
    }
}
