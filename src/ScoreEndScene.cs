/*
 * Registers a static instance and, on Start, switches navigation to the score view.
 */
using UnityEngine;

public class ScoreEndScene : MonoBehaviour
{
    [SerializeField]
    MovieScript EndSceneVideo;

    static ScoreEndScene instance;

    void Awake()
    {
        instance = this;
    }

    public static ScoreEndScene Instance { get { return instance; } }

    void Start()
    {
        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.ScoreView);
    }
}
