// Stand-in for the game's modified NGUI UISpriteAnimation and for NGUI's SpinWithMouse example
// script.
using System.Collections.Generic;
using UnityEngine;

// Plays the sprites of the atlas whose names start with namePrefix, in name order, at
// framesPerSecond; with loop, it starts over after a pause of TimeInterval seconds.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    public bool loop = true;
    // Resize the sprite to each frame.
    public bool markPerfect = true;
    public float TimeInterval;

    UISprite mSprite;
    List<string> mSpriteNames = new List<string>();
    string mPrefix;
    UIAtlas mAtlas;
    int mIndex;
    float mDelta;

    // Starts over from the first frame.
    public void Reset()
    {
        mIndex = 0;
        mDelta = 0f;
        ShowFrame();
    }

    void Update()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        if (mSprite == null) return;
        if (mPrefix != namePrefix || mAtlas != mSprite.atlas) RebuildSpriteList();
        if (mSpriteNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        float wait = mIndex == mSpriteNames.Count - 1 ? rate + TimeInterval : rate;
        if (mDelta < wait) return;
        mDelta -= wait;
        if (++mIndex >= mSpriteNames.Count)
        {
            if (!loop)
            {
                mIndex = mSpriteNames.Count - 1;
                enabled = false;
                return;
            }
            mIndex = 0;
        }
        ShowFrame();
    }

    void RebuildSpriteList()
    {
        mPrefix = namePrefix;
        mAtlas = mSprite.atlas;
        mSpriteNames.Clear();
        mIndex = 0;
        if (mSprite.atlas == null) return;
        foreach (UISpriteData sd in mSprite.atlas.spriteList)
            if (string.IsNullOrEmpty(namePrefix) || sd.name.StartsWith(namePrefix)) mSpriteNames.Add(sd.name);
        mSpriteNames.Sort(string.CompareOrdinal);
    }

    void ShowFrame()
    {
        if (mSprite == null || mIndex >= mSpriteNames.Count) return;
        mSprite.spriteName = mSpriteNames[mIndex];
        if (markPerfect) mSprite.MakePixelPerfect();
    }
}

// Turns the target (or this object) about the y axis as the pointer drags over this object.
public class SpinWithMouse : MonoBehaviour
{
    public Transform target;
    public float speed = 1f;

    void OnDrag(Vector2 delta)
    {
        Transform t = target != null ? target : transform;
        t.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * t.localRotation;
    }
}
