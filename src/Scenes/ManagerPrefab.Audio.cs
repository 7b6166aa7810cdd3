using UnityEngine;

// Owner: audio. AudioManagerScript with its speakers, speaker lists and blank clips.
public static partial class ManagerPrefab
{
    static AudioManagerScript Audio(GameObject root)
    {
        return Build.Add<AudioManagerScript>(Build.Go("AudioManager", root));
    }
}
