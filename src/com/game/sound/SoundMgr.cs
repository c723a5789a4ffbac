using System;
using System.Collections;
using System.Collections.Generic;
using com.game.module.test;

namespace com.game.sound
{
    /// <summary>
    /// 声音管理. There is no audio output here: every sound is recorded instead, so what is
    /// playing (and what was played) can be read back. Looping sounds play until stopped; the
    /// others count as finished at once. A voice message (PlaySound) plays for one frame and then
    /// calls its callback.
    /// </summary>
    public class SoundMgr
    {
        public static readonly SoundMgr Instance = new SoundMgr();

        /// <summary>
        /// One played sound: its kind ("ui", "scene", "speech", "skill", "cg", "voice") and name.
        /// </summary>
        public class PlayedSound
        {
            public string kind;
            public string name;
            public bool loop;
        }

        /// <summary>
        /// Every sound played, in order (muted sounds are not played).
        /// </summary>
        public readonly List<PlayedSound> Played = new List<PlayedSound>();

        /// <summary>
        /// The looping sounds now playing.
        /// </summary>
        public readonly List<PlayedSound> Playing = new List<PlayedSound>();

        public bool Mute;
        public float SceneVolumn = 1f;
        public float EffectVolumn = 1f;

        private bool voicePlaying;

        public string GetUISoundAssetPath(string name)
        {
            return "Sound/UI/" + name + ".assetbundle";
        }

        public void PlayUIAudio(string name, float delay = 0f, bool loop = false, bool single = false)
        {
            if (single && IsPlaying(name)) return;
            Play("ui", name, loop);
        }

        /// <summary>
        /// Background music: it replaces the scene music playing before.
        /// </summary>
        public void PlaySceneAudio(string name, bool loop = true)
        {
            Playing.RemoveAll(s => s.kind == "scene");
            Play("scene", name, loop);
        }

        public void PlaySpeechAudio(string name)
        {
            Play("speech", name, false);
        }

        public void PlaySkillAudio(string name)
        {
            Play("skill", name, false);
        }

        public void PlayCGAudio(string name)
        {
            Play("cg", name, true);
        }

        /// <summary>
        /// A recorded voice message; onFinish is called when it has played.
        /// </summary>
        public void PlaySound(byte[] data, Action onFinish)
        {
            voicePlaying = true;
            Played.Add(new PlayedSound { kind = "voice", name = data != null ? data.Length + " bytes" : "0 bytes" });
            CoroutineManager.StartCoroutineNoManager(FinishVoice(onFinish));
        }

        public bool IsSoundPlaying()
        {
            return voicePlaying;
        }

        public void Stop(string name, bool fade = true, uint delay = 0u)
        {
            Playing.RemoveAll(s => s.name == name);
        }

        public void StopAll()
        {
            Playing.Clear();
            voicePlaying = false;
        }

        private void Play(string kind, string name, bool loop)
        {
            if (Mute) return;
            PlayedSound sound = new PlayedSound { kind = kind, name = name, loop = loop };
            Played.Add(sound);
            if (loop) Playing.Add(sound);
        }

        private bool IsPlaying(string name)
        {
            return Playing.Exists(s => s.name == name);
        }

        private IEnumerator FinishVoice(Action onFinish)
        {
            yield return null;
            voicePlaying = false;
            if (onFinish != null) onFinish();
        }
    }
}
