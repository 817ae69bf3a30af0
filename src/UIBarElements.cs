/*
 * Drives the sidebar that shows whether the main player is picked for the active match, and lets
 * the player buy or use energy drinks and medikits. UpdateUI is the hub. GetMatchInfo asks the
 * convocation rules about the player's team, and UpdateUI turns the result into a button colour,
 * button text and a localized reason line. UpdateDrinks and UpdateMedikit then refresh counts,
 * prices and the blinking that hints which item would help. The use and buy handlers spend items
 * or money through GameLogic.GameInfo and refresh the grids; selectedConsumableData is shared
 * state that each buy handler sets just before OnBuyWithMoneyCallback reads it.
 * UISidebarMultiplayer reuses all of this but builds the convocation text only in PLAY_MATCH mode,
 * and gates its main button on low energy or injury.
 */
using UnityEngine;
using UIMenu;

public class UISidebarInfo : MonoBehaviour
{
	[SerializeField] protected UILabelLocalized labelButton;
	[SerializeField] protected UIConsumableWithCountGrid drinks;
	[SerializeField] protected UIConsumableWithCountGrid medikits;
	[SerializeField] protected UILabel	labelPriceDrink;
	[SerializeField] protected UISprite	spriteMoneyDrink;
	[SerializeField] protected UILabel	labelPriceMedikit;
	[SerializeField] protected UISprite	spriteMoneyMedikit;
	[SerializeField] protected ParticleSystem particle;
	[SerializeField] protected UIButtonOnPressedColor buttonPressedColor;
	[SerializeField] protected UIConvocation convocation;
	[SerializeField] protected UILabel	covocationInfo;

	protected string currButtonTitle = string.Empty;
	/// <summary>
	/// Gap in local units that AdjustSpriteOnLabel splits evenly between a price label and its
	/// money sprite.
	/// </summary>
	protected float xPaddingLabel = 10.0f;

	/// <summary>
	/// Consumable the next purchase applies to; each buy handler sets it immediately before
	/// OnBuyWithMoneyCallback reads its price.
	/// </summary>
	protected FootballManagement.ConsumableData selectedConsumableData;

	/// <summary>
	/// Convocation outcome cached by the last UpdateUI, so later checks such as the subclass's
	/// button gating read it without asking the rules again.
	/// </summary>
	protected FootballManagement.PlayerConvocability convocationResult;
	/// <summary>
	/// Reason lists from the last UpdateUI; both are null until UpdateUI first runs.
	/// </summary>
	protected System.Collections.Generic.List<FootballManagement.PlayerUnconvocabilityReason> unconvocabilityReasons;
	protected System.Collections.Generic.List<FootballManagement.PlayerReserveReason> reserveReasons;

	protected MatchEventInfo.MatchInfoType match_type = MatchEventInfo.MatchInfoType.Multiplayer;

	#region Private Unity Methods
	
	private void Awake() //Don't use Start cause is executing on every UIMenu activation
	{
		// Disabled so Unity does not run per-frame callbacks on it; the sidebar refreshes only
		// through explicit calls.
		this.enabled = false;
		// The grids must know their consumable type before UpdateUI, because UpdateDrinks and
		// UpdateMedikit look up each price from the grid's current consumable.
		drinks.SetCosumables(FootballManagement.ConsumableType.Drink);
		medikits.SetCosumables(FootballManagement.ConsumableType.Medikit);
		UpdateUI();
		AdjustSpriteOnLabel(labelPriceDrink, spriteMoneyDrink);
		AdjustSpriteOnLabel(labelPriceMedikit, spriteMoneyMedikit);
	}

#endregion Private Unity Methods
	/// <summary>
	/// Hooks that run after a successful use; the base does nothing, and the multiplayer sidebar
	/// rebuilds its info.
	/// </summary>
	protected virtual void InternalOnDrinkUsed() {}
	protected virtual void InternalOnMedikitUsed() {}

	/// <summary>
	/// Refreshes drink counts and price, and makes the drink grid blink only when the player is
	/// Unconvocable and low energy is among the reasons. Any other outcome, or a null list, stops
	/// the blinking. Example: Unconvocable with [UnconvocableInjuried] stops the drinks here and
	/// starts the medikits in UpdateMedikit.
	/// </summary>
	protected void UpdateDrinks(FootballManagement.PlayerConvocability	convocationResult,
		System.Collections.Generic.List<FootballManagement.PlayerUnconvocabilityReason> unconvocabilityReasons)
	{
		drinks.UpdateAllCount();
		//Update the animation
		if(convocationResult == FootballManagement.PlayerConvocability.Unconvocable && unconvocabilityReasons != null &&
		   unconvocabilityReasons.Contains(FootballManagement.PlayerUnconvocabilityReason.UnconvocableLowEnergy)) {
			drinks.StartTimedAnimations();
		}
		else { drinks.StopTimedAnimations(); }
		// The price comes from the catalogue entry matched by the hashed ID of the grid's current
		// consumable. The label and sprite are then re-centred, because the new text may have a
		// different width.
		labelPriceDrink.text = GameLogic.GameInfo.GetConsumable(drinks.GetConsumable().ID.GetHashCode()).MoneyPrice.ToStringMKVal();
		AdjustSpriteOnLabel(labelPriceDrink, spriteMoneyDrink);
	}

	/// <summary>
	/// Same scheme as UpdateDrinks, keyed on the injury reason instead of low energy.
	/// </summary>
	protected void UpdateMedikit(FootballManagement.PlayerConvocability	convocationResult,
		System.Collections.Generic.List<FootballManagement.PlayerUnconvocabilityReason> unconvocabilityReasons)
	{
		medikits.UpdateAllCount();
		//Update the animation
		if(convocationResult == FootballManagement.PlayerConvocability.Unconvocable && unconvocabilityReasons != null &&
		   unconvocabilityReasons.Contains(FootballManagement.PlayerUnconvocabilityReason.UnconvocableInjuried)) {
			medikits.StartTimedAnimations();
		}
		else { medikits.StopTimedAnimations(); }
		labelPriceMedikit.text = GameLogic.GameInfo.GetConsumable(medikits.GetConsumable().ID.GetHashCode()).MoneyPrice.ToStringMKVal();
		AdjustSpriteOnLabel(labelPriceMedikit, spriteMoneyMedikit);
	}

	/// <summary>
	/// Removes the UpdateUI handlers from the main player's events, then stops the particle and
	/// both grids' animations; the null checks let it run on a partly wired object.
	/// </summary>
	public virtual void Deactivate()
	{
		UnsubscribeEvents();
		if(particle != null) { particle.Stop(); }
		if(drinks != null) { drinks.StopTimedAnimations(); }
		if(medikits != null) { medikits.StopTimedAnimations(); }
	}

	#region Public Methods

	public void OnUseDrinkPressed()
	{
		//Find the consumable data
		selectedConsumableData = GameLogic.GameInfo.GetConsumable(drinks.GetConsumable().ID.GetHashCode());

		// CanAddEnergy is checked first, and && short-circuits, so no drink is spent when energy
		// cannot be raised; if UseConsumable reports failure, nothing on screen changes.
		if(GameLogic.GameInfo.CanAddEnergy() && GameLogic.GameInfo.UseConsumable(selectedConsumableData.ID.GetHashCode())) {
			//Update the count to 0
			drinks.UpdateCount(selectedConsumableData.ID);
			drinks.StopTimedAnimations();
			GameFXManager.Instance.Play("energyDrink");
			// Unlike the medikit path, UpdateUI is not called here; any rebuild happens in the
			// subclass hook.
			InternalOnDrinkUsed();
		}
	}

	/// <summary>
	/// Both buy buttons only choose the item; the money check and the purchase happen in
	/// OnBuyWithMoneyCallback.
	/// </summary>
	public void OnBuyDrinkPressed()
	{
		selectedConsumableData = GameLogic.GameInfo.GetConsumable(drinks.GetConsumable().ID.GetHashCode());
		OnBuyWithMoneyCallback();
	}

	/// <summary>
	/// Places a price label and its money sprite on either side of the parent's origin, separated
	/// by xPaddingLabel, keeping y and z. Example with sprite width 20, label width 40 and padding
	/// 10: the label goes to x = -10 - 5 = -15 and the sprite to x = 5 + 20 = 25. Does nothing if
	/// either is null.
	/// </summary>
	public void AdjustSpriteOnLabel(UILabel label, UISprite sprite)
	{
		if(label != null && sprite != null)
		{
			label.transform.localPosition = new Vector3(-(sprite.localSize.x/2.0f) - (xPaddingLabel/2.0f), label.transform.localPosition.y, label.transform.localPosition.z);
			sprite.gameObject.transform.localPosition = new Vector3((xPaddingLabel/2.0f) + label.localSize.x/2.0f, sprite.gameObject.transform.localPosition.y, sprite.gameObject.transform.localPosition.z);
		}
	}

	#endregion Public Methods

	#region Private Methods

	/// <summary>
	/// Makes any energy or injury change on the main player rebuild the sidebar; UnsubscribeEvents
	/// removes the same two handlers.
	/// </summary>
	private void SubscribeToEvents()
	{
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnEnergyUpdate += UpdateUI;
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnInjuryLevelUpdate += UpdateUI;
	}

	private void UnsubscribeEvents()
	{
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnEnergyUpdate -= UpdateUI;
		FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnInjuryLevelUpdate -= UpdateUI;
	}

	/// <summary>
	/// Buys one unit of selectedConsumableData with in-game money if the balance covers MoneyPrice,
	/// then refreshes both grids, since either item may have been bought. Otherwise it shows a
	/// popup whose yes opens the shop and whose no only closes it.
	/// </summary>
	private void OnBuyWithMoneyCallback()
	{
		int price = selectedConsumableData.MoneyPrice;

		if(GameLogic.GameInfo.HasMoney(price))
		{
			GameFXManager.Instance.Play("moneySpend");
			// Money is removed before the item is added; both steps rely on HasMoney having
			// passed.
			GameLogic.GameInfo.RemoveMoney(price);
			GameLogic.GameInfo.AddConsumable(selectedConsumableData, 1);
			drinks.UpdateAllCount();
			medikits.UpdateAllCount();
		}
		else
		{
			UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(),
			                             new PopupMessageChooseParam
			                             { 
				message = LanguageLabelManager.Instance().GetText("NoEnoughtMoney") + " " + LanguageLabelManager.Instance().GetText("goToShop"),
				callBackYes = () => { OpenShop(); },
				yesEnabled = true,
				noEnabled = true,
				callBackNo = () => { return; }

			});
		}
	}

	/// <summary>
	/// Rebuilds the convocation text and button colour from the current match. The button starts
	/// green with its label's own title; both are replaced only for the not-picked and reserve
	/// cases.
	/// </summary>
	protected virtual void UpdateUI()
	{
		// Defaults are reset first so nothing from the previous call carries over; GetMatchInfo
		// then overwrites all three values.
		convocationResult = FootballManagement.PlayerConvocability.ConvocableRegular;
		unconvocabilityReasons = null;//(2 Years later) Inizializzato qui per evitare NullPointerException
		reserveReasons = null; //(2 Years later) Inizializzato qui per evitare NullPointerException
		buttonPressedColor.SetColor(StaticConf.Game.UIColorPreset.buttonGreenColor);
		// Restores the title from the label's own key, undoing any notPicked or reserve text set
		// by an earlier call.
		labelButton.setKey(labelButton.dictionaryKey);

		FootballManagement.Player mainPlayer = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;

		GetMatchInfo(out convocationResult, out unconvocabilityReasons, out reserveReasons);

		////Convocation info
		string errors = string.Empty;
		// info collects at most one unconvocability message followed by at most one reserve
		// message.
		string info = string.Empty;

		//Convocation button
		for(int i = 0; i < unconvocabilityReasons.Count; ++i)
		{
			// The loop keeps only the last reason's text, except that a low coach relation wins at
			// once and ends the loop. Example: [UnconvocableLowEnergy, UnconvocableInjuried] with
			// injuryLevel 3 ends with the injured text, then " (3 ", the InjuredWeek text and ")".
			// [UnconvocableInjuried, UnconvocableLowCoachRelation] ends with the coach relation
			// text alone.
			if (unconvocabilityReasons [i] == FootballManagement.PlayerUnconvocabilityReason.UnconvocableLowCoachRelation) {
				errors = LanguageLabelManager.Instance ().GetText (convocation.GetInfo (unconvocabilityReasons [i])).ToUpper ();
				break;
			}
			errors = LanguageLabelManager.Instance().GetText(convocation.GetInfo(unconvocabilityReasons[i])).ToUpper();

			// For an injury, the injury level and the localized week word are added in parentheses
			// to the plain reason text set just above.
			if(unconvocabilityReasons[i] == FootballManagement.PlayerUnconvocabilityReason.UnconvocableInjuried) {
				string injuryWeeks = LanguageLabelManager.Instance().GetText("InjuredWeek").ToUpper();
				errors = LanguageLabelManager.Instance().GetText(convocation.GetInfo(unconvocabilityReasons[i])).ToUpper() +
					" (" + mainPlayer.Data.Stats.injuryLevel + " " + injuryWeeks + ")";
			}
		}
		
		// The two texts are joined with no separator; errors is cleared so the reserve loop starts
		// empty.
		info += errors;
		errors = string.Empty;

		for(int i = 0; i < reserveReasons.Count; ++i)
		{
			// Same rule as above: low coach relation wins at once, otherwise the last reserve
			// reason's text stays.
			if (reserveReasons [i] == FootballManagement.PlayerReserveReason.LowCoachRelation) {
				errors = LanguageLabelManager.Instance ().GetText (convocation.GetInfo (reserveReasons [i])).ToUpper ();
				break;
			}
			errors = LanguageLabelManager.Instance().GetText(convocation.GetInfo(reserveReasons[i])).ToUpper();
		}

		info += errors;
		// The line reads Regular only when neither list produced any text.
		if(info == string.Empty) { info = LanguageLabelManager.Instance().GetText("Regular").ToUpper(); }

		// For ConvocableRegular the button keeps the green colour and the label's own text.
		if(convocationResult == FootballManagement.PlayerConvocability.Unconvocable)
		{
			labelButton.text = LanguageLabelManager.Instance().GetText("notPicked").ToUpper();
			buttonPressedColor.SetColor(Color.red);
		}
		else if(convocationResult == FootballManagement.PlayerConvocability.ConvocableReserve)
		{
			labelButton.text = LanguageLabelManager.Instance().GetText("reserve").ToUpper();
			buttonPressedColor.SetColor(Color.yellow);
		}

		covocationInfo.text = info;
			
		////Consumables (bottom buttons)
		UpdateMedikit(convocationResult, unconvocabilityReasons);
		UpdateDrinks(convocationResult, unconvocabilityReasons);
	}

	/// <summary>
	/// Finds the active match and asks the convocation rules about the main player for whichever
	/// side's team he plays in. If he plays for neither side, the result is Unconvocable with two
	/// empty lists; if both sides report him, the away answer overwrites the home one.
	/// </summary>
	private void GetMatchInfo(out FootballManagement.PlayerConvocability				convocationResult,
	                         out System.Collections.Generic.List<FootballManagement.PlayerUnconvocabilityReason> unconvocabilityReasons,
	                         out  System.Collections.Generic.List<FootballManagement.PlayerReserveReason>		reserveReasons )
	{
		FootballManagement.MatchPlayer match = FootballManagement.MatchPlayer.GetInstance();
		FootballManagement.MatchInPlayManagementData activeMatchInPlay = match.ActiveMatchInPlay;
		FootballManagement.Player mainPlayer = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
		
		bool mainPlayerPlaysHere_Home = activeMatchInPlay.HomeTeamData.Team.PlayerPlaysHere(mainPlayer);
		bool mainPlayerPlaysHere_Away = activeMatchInPlay.AwayTeamData.Team.PlayerPlaysHere(mainPlayer);
		
		// Out parameters must be assigned on every path, so empty lists and Unconvocable are set
		// before either branch can replace them.
		unconvocabilityReasons = new System.Collections.Generic.List<FootballManagement.PlayerUnconvocabilityReason>();
		reserveReasons = new System.Collections.Generic.List<FootballManagement.PlayerReserveReason>();
		
		convocationResult = FootballManagement.PlayerConvocability.Unconvocable;
		
		if(mainPlayerPlaysHere_Home)
		{
			convocationResult = FootballManagement.ConvocationRuler.GetPlayerConvocability(mainPlayer,
				 activeMatchInPlay.HomeTeamData.Team, activeMatchInPlay.match, out unconvocabilityReasons, out reserveReasons);
		}
		if(mainPlayerPlaysHere_Away)
		{
			convocationResult = FootballManagement.ConvocationRuler.GetPlayerConvocability(mainPlayer,
				 activeMatchInPlay.AwayTeamData.Team, activeMatchInPlay.match, out unconvocabilityReasons, out reserveReasons);
		}
	}

	/// <summary>
	/// Shows the shop contents through the menu's push-undo-and-hide-all call, then plays the shop
	/// sound.
	/// </summary>
	private void OpenShop()
	{
		UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
		GameFXManager.Instance.Play("moneyShop");
	}

	/// <summary>
	/// Unlike OnBuyDrinkPressed, this plays a click sound first; after that it takes the same
	/// purchase path.
	/// </summary>
	public void OnBuyMedikitPressed()
	{
		GameFXManager.Instance.PlayButtonClick();
		
		selectedConsumableData = GameLogic.GameInfo.GetConsumable(medikits.GetConsumable().ID.GetHashCode());
		OnBuyWithMoneyCallback();
	}

	public void OnUseMedikitPressed()
	{
		// CanUseMedikit gates the whole action, including the lookup, so nothing happens when it
		// returns false.
		if(GameLogic.GameInfo.CanUseMedikit())
		{
			selectedConsumableData = GameLogic.GameInfo.GetConsumable(medikits.GetConsumable().ID.GetHashCode());
			
			if(GameLogic.GameInfo.UseConsumable(selectedConsumableData.ID.GetHashCode()))
			{
				// UpdateUI runs right after the item is spent, so the reasons, button and blinking
				// reflect the new state; the count update and animation stop are then applied on
				// top.
				UpdateUI();
				medikits.UpdateCount(selectedConsumableData.ID);
				medikits.StopTimedAnimations();
				GameFXManager.Instance.Play("iceSpray");
				InternalOnMedikitUsed();
			}
		}
	}

#endregion Private Methods
}


/// <summary>
/// Multiplayer sidebar: convocation info appears only in PLAY_MATCH mode, and the main button
/// either explains why the player cannot play or runs the callback set by the owner.
/// </summary>
public class UISidebarMultiplayer : UISidebarInfo
{
	/// <summary>
	/// Display mode chosen through RefreshInfo; curInfo starts at PLAY_MATCH because that member is
	/// 0.
	/// </summary>
	public enum INFO
	{
		PLAY_MATCH = 0,
		NORMAL
	}
	INFO curInfo;

	[SerializeField] UIMultiplayerButton multiplayerButton;
	System.Action onButtonPressedCallback;

	#region Private methods
	/// <summary>
	/// Same setup as the base Awake but without UpdateUI, so the convocation text is first built
	/// when RefreshInfo or a consumable use triggers UpdateUI.
	/// </summary>
	void Awake()
	{
		this.enabled = false;
		drinks.SetCosumables(FootballManagement.ConsumableType.Drink);
		medikits.SetCosumables(FootballManagement.ConsumableType.Medikit);

		AdjustSpriteOnLabel(labelPriceDrink, spriteMoneyDrink);
		AdjustSpriteOnLabel(labelPriceMedikit, spriteMoneyMedikit);
	}

	/// <summary>
	/// In NORMAL mode the button goes back to green with its own title and the info line is
	/// emptied; counts, prices and blinking are left as they were.
	/// </summary>
	protected override void UpdateUI()
	{
		if (curInfo == INFO.PLAY_MATCH) 
		{
			base.UpdateUI();
			return;
		}
		buttonPressedColor.SetColor(StaticConf.Game.UIColorPreset.buttonGreenColor);
		labelButton.setKey(labelButton.dictionaryKey);
		covocationInfo.text = string.Empty;
	}

	public void RefreshInfo(INFO info)
	{
		curInfo = info;
		UpdateUI();
	}

	/// <summary>
	/// Checks run in order: low energy shows the personal coach popup, otherwise injury shows the
	/// doctor popup, otherwise the owner's callback runs if one is set. Both checks read values
	/// cached by the last base UpdateUI; before any such call the reason list is null, so both
	/// return false.
	/// </summary>
	public void OnPressed()
	{
		if (CheckEnergyLevel()) {
			UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), 
				new PopupMessageChooseParam { message = LanguageLabelManager.Instance().GetText("LowEnergyUnconvocability"),
				atlasName = "MainMenuBarBGAtlas_0",
				iconName = "character_personalcoach",
				labelName = LanguageLabelManager.Instance().GetText("PersonalCoachKey"),
				yesLabel = LanguageLabelManager.Instance().GetText("OkMessage"),
				yesEnabled = true });
		} else if (CheckIsInjury ()) {
			FootballManagement.Player mainPlayer = FootballManagement.ManagementDataManager.GetInstance().MainPlayer;
			
			string infoMessage = LanguageLabelManager.Instance ().GetText ("injuriedEvent");
			
			
			string injury_weeks = mainPlayer.Data.Stats.injuryLevel.ToString ();
			
			// Every <injury> placeholder in the localized message is replaced by the injury level;
			// text without the placeholder is shown unchanged.
			infoMessage = infoMessage.Replace ("<injury>", injury_weeks);
			
			UIController.Menu.ShowPopup ("PopupContentChooseWithCharaMenu".GetHashCode (), 
			                             new PopupMessageChooseParam { message = infoMessage,
				atlasName = "MainMenuBarBGAtlas_0",
				iconName = "character_doctor",
				labelName = LanguageLabelManager.Instance ().GetText ("character_doctor"),
				yesLabel = LanguageLabelManager.Instance ().GetText ("OkMessage"),
				yesEnabled = true});
		} else if (onButtonPressedCallback != null) {
			onButtonPressedCallback ();
		}
	}

	bool CheckEnergyLevel()
	{
		// We do not check main player can play because: if he got a stued so he is in reserve and can play the match anyway
		return (convocationResult == FootballManagement.PlayerConvocability.Unconvocable && unconvocabilityReasons != null && 
		        unconvocabilityReasons.Contains(FootballManagement.PlayerUnconvocabilityReason.UnconvocableLowEnergy));
	}

	bool CheckIsInjury()
	{
		// We do not check main player can play because: if he got a stued so he is in reserve and can play the match anyway
		return (convocationResult == FootballManagement.PlayerConvocability.Unconvocable && unconvocabilityReasons != null && 
		        unconvocabilityReasons.Contains(FootballManagement.PlayerUnconvocabilityReason.UnconvocableInjuried));
	}
	#endregion

	#region Public methods
	/// <summary>
	/// Write-only; while it is null, OnPressed does nothing when neither check fires.
	/// </summary>
	public System.Action OnButtonPressedCallback
	{
		set {
			onButtonPressedCallback = value;
		}
	}

	public void SetButtonText(string text)
	{
		multiplayerButton.ButtonText = text;
	}

	public void SetButtonActive(bool val)
	{
		multiplayerButton.Activate(val);
	}

	/// <summary>
	/// Only stops the two grids' animations, and does not call the base Deactivate.
	/// </summary>
	public override void Deactivate()
	{
		drinks.StopTimedAnimations();
		medikits.StopTimedAnimations();
	}
	#endregion Public methods
	/// <summary>
	/// Switching to PLAY_MATCH after a use makes UpdateUI rebuild the convocation info, so a solved
	/// energy or injury problem shows at once.
	/// </summary>
	protected override void InternalOnDrinkUsed()
	{
		RefreshInfo(INFO.PLAY_MATCH);
	}

	protected override void InternalOnMedikitUsed()
	{
		RefreshInfo(INFO.PLAY_MATCH);
	}
}
