// Stand-in for AVPro Windows Media's movie component (AVProWindowsMediaMovie): static Instance set in Awake;
// MovieHasLoaded once a file name is set; Play/Pause keep the playing state. No decoding, no picture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AVProWindowsMediaMovie : MonoBehaviour
{
    public static AVProWindowsMediaMovie Instance;

    public string _folder = "";
    public string _filename = "";
    public bool _loop = false;
    public bool _playOnStart = true;

    bool _isPlaying;

    public bool MovieHasLoaded { get { return !string.IsNullOrEmpty(_filename); } }

    public bool IsPlaying { get { return MovieHasLoaded && _isPlaying; } }

    void Awake() { Instance = this; }

    void OnDestroy() { if (Instance == this) Instance = null; }

    void Start() { if (_playOnStart) Play(); }

    public void Play() { if (MovieHasLoaded) _isPlaying = true; }

    public void Pause() { _isPlaying = false; }
}
