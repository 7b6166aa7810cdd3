/*
 * Registers a static instance and, on Start, swaps game music for upgrade-menu music and switches
 * navigation to the upgrade view.
 */
using UnityEngine;

public class UpgradeScene : MonoBehaviour
{
    static UpgradeScene instance;

    [SerializeField]
    MovieScript UpgradeSceneVideo;

    void Awake()
    {
        instance = this;
    }

    public static UpgradeScene Instance { get { return instance; } }

    void Start()
    {
        AudioManagerScript.Instance.StopGameMusic();
        AudioManagerScript.Instance.PlayUpgradeMenuMusic();

        NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.UpgradeView);
    }
}
