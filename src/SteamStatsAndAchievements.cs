using UnityEngine;

/// <summary>
/// Sits beside SteamManager on the manager prefab; SteamManager fetches it with GetComponent.
/// </summary>
public class SteamStatsAndAchievements : MonoBehaviour
{
}
