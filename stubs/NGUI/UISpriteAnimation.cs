// Stand-in for NGUI's UISpriteAnimation: steps the UISprite on its object through its frames at framesPerSecond,
// as NGUI does; without loop it stops (isPlaying false) after the last frame. `frames` stands for the atlas sprite
// names NGUI gathers by name prefix; with fewer than two frames nothing advances (as in NGUI).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;
    public List<string> frames = new List<string>();

    bool mActive = true;
    int mIndex;
    float mDelta;

    public bool isPlaying { get { return mActive; } }

    public void Play() { mActive = true; }

    public void Pause() { mActive = false; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        ShowFrame();
    }

    void Update()
    {
        if (!mActive || frames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (rate < mDelta)
        {
            mDelta -= rate;
            if (++mIndex >= frames.Count)
            {
                mIndex = 0;
                mActive = loop;
            }
            if (mActive) ShowFrame();
        }
    }

    void ShowFrame()
    {
        if (frames.Count == 0) return;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.spriteName = frames[mIndex];
    }
}
