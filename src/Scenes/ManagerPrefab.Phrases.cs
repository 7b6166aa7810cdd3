using UnityEngine;

// Owner: phrases. Every phrase group that a screen reads, in English and French.
public static partial class ManagerPrefab
{
    static void Phrases(LocalizationManager localization)
    {
    }
}
