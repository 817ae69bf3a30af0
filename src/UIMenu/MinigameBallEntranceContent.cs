/*
 * Menu content for the ball entrance minigame, showing the remaining time and a focus button.
 * Update polls the minigame manager's timeout on a short period and writes it as seconds and
 * tenths. Pressing the button starts focus time, which freezes that display, and LockButton hides
 * and blocks the button. Activation resets the button and enables it only when the manager allows
 * focus, no scheduled training is set and the player has focus.
 */
using UnityEngine;

namespace UIMenu
{
public class MinigameBallEntranceContent : IMenuContent {

	MinigameManager minigameManager;

	public Camera camera2d;
	public UILabel timerLabel;
	float nextUpdateTime;
	/// <summary>
	/// Seconds between timer checks; nextUpdateTime advances by this step only while focus time is
	/// off.
	/// </summary>
	public float period = 0.005f;
	
	public BoxCollider buttonCollider;
	public UISprite		buttonSprite;
	bool	focusTime;
	bool 	focusLocked;
	
	public TweenScale focusTween;

	public override void Dealloc()
	{
		base.Dealloc();
	}

	protected override void InternalStart()
	{
		minigameManager = GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager);
		// Enabled here so Unity runs Update.
		this.enabled = true;
	}

	protected override void InternalActivate() {
		gameObject.SetActive(true);
		nextUpdateTime = Time.time;
		ButtonInit();
		if (GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager).FocusEnabled) {
			EnableButton();
		} else { 
			DisableButton();
		}
	}

	protected override void InternalInitialDeactivate() {
	}

	protected override void InternalDeactivate() {
		gameObject.SetActive(false);
		focusTween.ResetToBeginning();
		focusTween.enabled = false;
		focusTween.transform.localScale = Vector3.one;
	}

	protected override void RegisterMenuContentId()
	{
		if(contentIdName == string.Empty) { contentIdName = "MinigameBallEntranceContent"; }
		
		contentId = contentIdName.GetHashCode();
	}

	private int oldSec;
	private int oldDec;

	void Update () {
		if(Time.time >= nextUpdateTime)
		if (!focusTime)
		{
			float remTime = minigameManager.GetTimeOut;
			int sec = (int)remTime;
			// Example: 3.47 seconds left gives sec 3 and dec 4, shown as 3:4; the text is
			// rewritten only when either part changes.
			int dec = (int)((remTime-sec)*10);
			if (oldSec != sec || oldDec != dec)
			{
				timerLabel.text = sec+":"+dec;
				oldSec = sec;
				oldDec = dec;
			}
			nextUpdateTime += period;
		}
	}
	
	#region BUTTON
	public void OnFocusButtonPressed()
	{
		if (focusTime || focusLocked) { return; }
		GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager).ActivateFocus();
		ButtonPressed();
	}
	
	void EnableButton()
	{
		if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled) { DisableButton(); return; }
		
		if (!FootballManagement.ManagementDataManager.GetInstance().MainPlayer.HasFocus) {
			DisableButton();
			return;
		}

		// Before the button is enabled, the manager is told whether the player's focus is
		// single-use.
		GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager).hasUsedOneShootFocus = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.HasSingleUseFocus;

		buttonCollider.enabled = true;
		buttonSprite.alpha = 1.0f;
		focusTween.ResetToBeginning();
		focusTween.enabled = false;
		focusTween.transform.localScale = Vector3.one;
	}
	
	void ButtonPressed()
	{
		// Once locked, a press changes nothing and no focus is spent.
		if(!focusLocked)
		{
			buttonSprite.alpha = 0.5f;
			focusTime = true;
			timerLabel.text = "FOCUS TIME";
			focusTween.enabled = true;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.UseFocus();
		}
	}
	
	void ButtonInit()
	{
		focusTime = false;
		focusLocked = false;
		timerLabel.text = string.Empty;
	}
	
	public void LockButton()
	{
		buttonSprite.alpha = 0.0f;
		focusTime = false;
		focusLocked = true;
	}
	
	void DisableButton()
	{
		buttonCollider.enabled = false;
		buttonSprite.alpha = 0.0f;
	}
	#endregion
}
}
