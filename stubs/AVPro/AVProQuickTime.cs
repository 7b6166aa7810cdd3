// Stand-in for AVPro QuickTime's movie player instance (AVProQuickTime): keeps the file it was loaded with and
// whether it is playing. No decoding, no picture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AVProQuickTime
{
    public readonly string Filename;
    public bool IsPlaying;

    public AVProQuickTime(string filename) { Filename = filename; }

    public void Play() { IsPlaying = true; }

    public void Pause() { IsPlaying = false; }
}
