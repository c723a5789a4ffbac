/*
 * Groups a voice clip's key with its progress tween, play button and cover flag.
 */
using UnityEngine;

namespace Com.Game.Module.Chat
{
    public class ChatSoundGetVo
    {
        public string key;
        public TweenAlpha progress;
        public Button btnSound;
        public bool playCover = true;
    }
}
