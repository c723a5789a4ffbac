/*
 * A lazily created shared instance that starts and stops speech capture, hands recorded bytes to
 * ChatView, and plays voice clips through SoundMgr. Game sound stays muted while clips play. Clips
 * that arrive while one is already playing wait in two parallel lists. StopPlayCallback, which
 * SoundMgr calls when a clip ends, plays the next waiting clip or, once the queue is empty,
 * unmutes and resets the last progress tween.
 */
using System.Collections.Generic;
using System.IO;
using static com.game.AppNet;
using com.game.sound;
using com.game.module.test;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class ChatSpeakSender
{
    private bool recording;

    /// <summary>
    /// Created on the first read of Instance and kept for the rest of the run.
    /// </summary>
    private static ChatSpeakSender _instance;

    public static ChatSpeakSender Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ChatSpeakSender();
            }
            return ChatSpeakSender._instance;
        }        
    }
    public static string Testpath
    {
        get { return "/sdcard/myabc.pcm"; }
    }

    /// <summary>
    /// True starts the recognizer. False stops it and passes Testpath, the same path that
    /// USpeakOnSerializeAudio(int, string) reads back.
    /// </summary>
    public void DoRecording(bool value)
    {
        recording = value;
        if (recording)
        {
            
            main.Recognizer();
        }
            
        else
            main.StopRecognizer(Testpath);
    }

    public bool GetRecording()
    {
        return recording;
    }

    /// <summary>
    /// Reads the whole file at Testpath and forwards it through the byte-array overload.
    /// </summary>
    public  void USpeakOnSerializeAudio(int dataLength,string word)
    {
        byte[] data = File.ReadAllBytes(Testpath);

        USpeakOnSerializeAudio(data, word);
    }

    public void USpeakOnSerializeAudio(byte[] bytes,string word)
    {
        Singleton<Com.Game.Module.Chat.ChatView>.Instance.SetSoundData(bytes,word);
    }

    /// <summary>
    /// Mutes game sound for the whole playback. With cover, the previous clip's tween is reset to
    /// full alpha and disabled, and the new one becomes _lastProgress. Without cover, the clip
    /// waits if anything is already playing.
    /// </summary>
    public void PlaySound(byte[] data,bool cover,TweenAlpha progress)
    {
        SoundMgr.Instance.Mute = true;
        if (cover)
        {
            if (_lastProgress != null)
            {
                _lastProgress.cachedRect.alpha = 1;
                _lastProgress.enabled = false;
                _lastProgress = null;
            }
            if (progress)
            {
                progress.enabled = true;
            }
            _lastProgress = progress;
        }
        // Queued data and tweens are kept at matching indexes so StopPlayCallback can pop them as
        // pairs.
        if(!cover && SoundMgr.Instance.IsSoundPlaying())
        {
            cachedDatas.Add(data);
            cachedProgresses.Add(progress);
        }
        else
        {
            SoundMgr.Instance.PlaySound(data,StopPlayCallback);
        }
    }

    /// <summary>
    /// Replays the oldest queued clip with cover set to true, so its tween takes over from the one
    /// that just finished. It then drops index 0 from both lists. With an empty queue it ends the
    /// session.
    /// </summary>
    public void StopPlayCallback()
    {
        if (cachedDatas.Count > 0)
        {
            PlaySound(cachedDatas[0],true,cachedProgresses[0]);
            cachedDatas.RemoveAt(0);
            cachedProgresses.RemoveAt(0);
        }
        else
        {
            SoundMgr.Instance.Mute = false;
            if(_lastProgress != null)
            {
                _lastProgress.cachedRect.alpha = 1;
                _lastProgress.enabled = false;
                _lastProgress = null;
            }
        }
    }

    private TweenAlpha _lastProgress;

    private List<byte[]> cachedDatas = new List<byte[]>();

    private List<TweenAlpha> cachedProgresses = new List<TweenAlpha>();
}
