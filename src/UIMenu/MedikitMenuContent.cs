/*
 * Menu content that lists medikits for use during play. It registers its indicator with the
 * tutorial's medikit page, pauses the shared action timer while a popup is open, and resumes the
 * timer when the popup is discarded or the content is shown again.
 */
using FootballManagement;
using UnityEngine;

namespace UIMenu
{
public class MedikitMenuContent : InGameItem
{

    /// <summary>
    /// Set only between InternalActionBeforOpenPopUp and the matching resume; a non-null value
    /// means the timer is still paused.
    /// </summary>
    private ActionTimeout mIceSprayTimer;
    [SerializeField] private Transform indicatorTransf;

	private int soundTagHash = "iceSpray".GetHashCode();


	protected override void InternalInit()
	{
		elems.SetCosumablesWithoutTitle(ConsumableType.Medikit, OnElemPressed);
	}

    protected override void InternalInitialize() {
        base.InternalInitialize();

        LifeEvents.EventTutorialCommentary eventTutCom = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;

        if (eventTutCom != null) {
            LifeEvents.IndicatorInfo indicator = new LifeEvents.IndicatorInfo(indicatorTransf);
            eventTutCom.AddOrReplaceIndicator(indicator, LifeEvents.EventTutorialCommentary.PageIdx.Medikit);
        }
    }

    protected override void InternalActivate()
    {
        base.InternalActivate();

        // A popup left open when the content was last hidden would leave the timer paused, so it
        // is resumed here before showing.
        if(mIceSprayTimer != null)
        {
            InternalOnDiscardCallback();
        }
        base.gameObject.SetActive(true);
    }

    protected override void InternalDeactivate()
	{
		HideUI();
		base.gameObject.SetActive(false);
	}

    protected override void InternalInitialDeactivate()
    {
        InternalDeactivate();
    }

	/// <summary>
	/// An empty contentIdName falls back to the class name; the id is the string hash of that name.
	/// </summary>
	protected override void RegisterMenuContentId()
	{
		if(contentIdName == string.Empty) { contentIdName = "MedikitMenuContent"; }

		contentId = contentIdName.GetHashCode();
	}

	public void ShowUI()
	{
		EnableUI();
		elems.StartTimedAnimations();
	}

	public void HideUI()
	{
		DisableUI();
		elems.StopTimedAnimations();
	}

    protected override void InternalActionBeforOpenPopUp()
    {
        mIceSprayTimer = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
        // Paused here; InternalOnDiscardCallback needs this field set in order to resume it.
        mIceSprayTimer.WaitPause();
    }

    protected override void InternalOnDiscardCallback()
    {
        GameFXManager.Instance.PlayHidePopUp();

        mIceSprayTimer.WaitResume();
        mIceSprayTimer = null;
    }

    protected override void InternalOnBuy()
    {
    }

    protected override void InternalUseElem() {
        GameFXManager.Instance.Play(soundTagHash);
    }

    public override void Dealloc()
    {
        mIceSprayTimer = null;
        base.Dealloc();
    }
}
}
