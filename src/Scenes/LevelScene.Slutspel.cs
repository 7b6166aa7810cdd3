using UnityEngine;

// Owner: level end issue. The Slutspel (bonus round) object of the level scenes, inactive.
public static partial class LevelScene
{
    static GameObject Slutspel(GameObject parent)
    {
        GameObject slutspel = Build.Go("Slutspel", parent);
        slutspel.SetActive(false);
        return slutspel;
    }
}
