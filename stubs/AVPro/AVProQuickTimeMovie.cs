// Stand-in for AVPro QuickTime's movie component (AVProQuickTimeMovie): static Instance set in Awake; the movie
// counts as loaded (MovieInstance not null) once a file name is set; PlayMovie/PauseMovie keep the playing state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AVProQuickTimeMovie : MonoBehaviour
{
    public static AVProQuickTimeMovie Instance;

    public string _folder = "";
    public string _filename = "";
    public bool _loop = false;
    public bool _playOnStart = true;

    AVProQuickTime _moviePlayer;

    public AVProQuickTime MovieInstance
    {
        get
        {
            if (string.IsNullOrEmpty(_filename)) return null;
            if (_moviePlayer == null || _moviePlayer.Filename != _filename) _moviePlayer = new AVProQuickTime(_filename);
            return _moviePlayer;
        }
    }

    public bool IsPlaying { get { return MovieInstance != null && MovieInstance.IsPlaying; } }

    void Awake() { Instance = this; }

    void OnDestroy() { if (Instance == this) Instance = null; }

    void Start() { if (_playOnStart) PlayMovie(); }

    public void PlayMovie() { if (MovieInstance != null) MovieInstance.Play(); }

    public void PauseMovie() { if (MovieInstance != null) MovieInstance.Pause(); }
}
