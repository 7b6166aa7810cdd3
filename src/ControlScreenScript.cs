/*
 * Controls-settings screen that fills its keyboard and controller labels with localized phrases
 * and sends the back button to the screen it came from. The base ScreenClassScript supplies
 * currentState and the DoneAnimatingIn and OnChangeLanguage hooks. Navigation is built only once
 * the in-animation ends, and then the navigation manager is told the screen is in.
 */
using UnityEngine;

public class ControlScreenScript : ScreenClassScript
{
	/// <summary>
	/// Serialized yet hidden from the inspector, so it isn't shown there for editing.
	/// </summary>
	[SerializeField][HideInInspector]
	NavigationControlView controlView;

    [SerializeField]
    UILabel backButtonLabel;

    [SerializeField]
    UILabel resetAllLabel;

    [SerializeField]
    UILabel titleLabel;

    [SerializeField]
    UILabel keyboardLabel;

    [SerializeField]
    UILabel controllerLabel;

    [SerializeField]
    UILabel forwardLabel;

    [SerializeField]
    UILabel backLabel;

    [SerializeField]
    UILabel leftLabel;

    [SerializeField]
    UILabel rightLabel;

    [SerializeField]
    UILabel shootLabel;

    [SerializeField]
    UILabel bombLabel;

    /// <summary>
    /// The C-suffixed labels form the controller column.
    /// </summary>
    [SerializeField]
    UILabel forwardLabelC;

    [SerializeField]
    UILabel backLabelC;

    [SerializeField]
    UILabel leftLabelC;

    [SerializeField]
    UILabel rightLabelC;

    [SerializeField]
    UILabel shootLabelC;

    [SerializeField]
    UILabel bombLabelC;

    [SerializeField]
    UILabel startPauseLabel;

    [SerializeField]
    UILabel enterLabel;

    public override void DoneAnimatingIn()
	{
		// Navigation is set up before the screen reports itself in.
		controlView.SetUpNavigation();
		NavigationManagerScript.Instance.ScreenIn();
	}

    public void BackButtonPressed()
    {
        // Presses are acted on only in the Active state, so presses during animation or while
        // inactive are dropped.
        if(currentState != animateState.Active)
            return;

        // The scene name picks the return target: the "Start" scene goes back to the main view,
        // and any other scene goes to the pause view.
        if(Application.loadedLevelName == "Start")
			NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.MainView);
        else
        	NavigationManagerScript.Instance.ChangeCurrentViewState(currentView.PauseView);
    }

    protected override void OnChangeLanguage()
    {
        // Only the localization manager and the back label are null-checked. On failure it logs a
        // warning and leaves every label unchanged.
        if(LocalizationManager.Instance == null || backButtonLabel == null)
        {
            Debug.LogWarning("Check your implementation of OnChangeLanguage in " + this.name);
            return;
        }

        // The back text comes from the settings phrases, while every other label uses the controls
        // phrases.
        backButtonLabel.text = LocalizationManager.Instance.settings.back.GetPhrase();
        resetAllLabel.text = LocalizationManager.Instance.controls.resetAll.GetPhrase();
        titleLabel.text = LocalizationManager.Instance.controls.title.GetPhrase();
        keyboardLabel.text = LocalizationManager.Instance.controls.keyboard.GetPhrase();
        controllerLabel.text = LocalizationManager.Instance.controls.controller.GetPhrase();
        forwardLabel.text = LocalizationManager.Instance.controls.forward.GetPhrase();
        backLabel.text = LocalizationManager.Instance.controls.back.GetPhrase();
        leftLabel.text = LocalizationManager.Instance.controls.left.GetPhrase();
        rightLabel.text = LocalizationManager.Instance.controls.right.GetPhrase();
        shootLabel.text = LocalizationManager.Instance.controls.shoot.GetPhrase();
        bombLabel.text = LocalizationManager.Instance.controls.bomb.GetPhrase();
        // The controller labels reuse the same phrases as their keyboard counterparts, so both
        // columns read the same.
        forwardLabelC.text = LocalizationManager.Instance.controls.forward.GetPhrase();
        backLabelC.text = LocalizationManager.Instance.controls.back.GetPhrase();
        leftLabelC.text = LocalizationManager.Instance.controls.left.GetPhrase();
        rightLabelC.text = LocalizationManager.Instance.controls.right.GetPhrase();
        shootLabelC.text = LocalizationManager.Instance.controls.shoot.GetPhrase();
        bombLabelC.text = LocalizationManager.Instance.controls.bomb.GetPhrase();
        startPauseLabel.text = LocalizationManager.Instance.controls.startPause.GetPhrase();
        enterLabel.text = LocalizationManager.Instance.controls.enter.GetPhrase();
    }
 }
