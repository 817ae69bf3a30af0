/*
 * Training HUD for remaining bounces, extra kicks, extra time, points toward a target and a
 * challenge timer, plus a time-left timer and score in the multiplayer train or challenge modes.
 * InternalActivate reads the current training data and subscribes handlers to the watchers, the
 * iteration counter, the timer hub and the multiplayer mode data; InternalDeactivate removes them.
 * Visibility works through alpha: HideUI zeroes every piece and InitializeUI raises only those
 * that apply, so each redraw calls them in that order.
 */
using UnityEngine;
using GameModes;

namespace UIMenu
{
	public class TrainingInfoMenuContent : IMenuContent
	{
		#region UIReferences
		[SerializeField] private UISprite backGround;
		[SerializeField] private UISprite backGroundExtraKick;
		[SerializeField] private UISprite[] bounceSprite;
		/// <summary>
		/// This is also the number of bounceSprite entries shown, so it must not exceed that
		/// array's length.
		/// </summary>
		private int numBounce;
		[SerializeField] private UILabel gameLabel;
		[SerializeField] private UILabel gameTime;
		[SerializeField] private UILabel kickLabel;
		[SerializeField] private UISprite[] kickSprite;
		[SerializeField] private MultiplayerInGameScore multiplayerScore;
		/// <summary>
		/// This is also the number of kickSprite entries shown, with the same length limit as the
		/// bounces.
		/// </summary>
		private int numKick;
		[SerializeField] private UILabel pointsLabel;
		[SerializeField] private UILabel points;
		[SerializeField] private UILabel currentPoint;
		/// <summary>
		/// Stored as text because it is only ever used inside the "scored/needed" label.
		/// </summary>
		private string neededPoints = "0";
		private bool enablePointsUI = false;
		private TrainSkipCommand skipCmd;
		
		[SerializeField] private UILabel exitButton;
		[SerializeField] private UISprite exitBackground;
		/// <summary>
		/// While set, the exit button is dimmed and OnExitPressed does not run the skip command.
		/// </summary>
		private bool lockButton = false;
		private int scoredPoints;
		
		public UILabel challengeTimerLabel;
		public UISprite challegneTimerSprite;
		private bool challengeTimerEnabled = false;
		
		public UILabel timleftTimerLabel;
		public UISprite timeleftTimerSprite;
		private bool timeleftTimerEnabled = false;
		
		private MultiplayerTrainGameModeData mpTrainGameModeData;
		private MultiplayerChallengeGameModeData mpChallengeGameModeData;
		/// <summary>
		/// Extra time granted by the training. A value of 0 keeps the extra-time display hidden.
		/// </summary>
		private float tempGameTime;
		#endregion
		
		public bool LockButton
		{
			set
			{
				lockButton = value;
				// Setting the lock redims or restores the exit button straight away.
				UpdateExitButtonUI();
			}
		}
		
		public int NeededPoints
		{
			set
			{
				neededPoints = value.ToString();	
				// For example, a target of 25 with 10 scored shows "10/25". A negative score
				// leaves the label untouched.
				if(scoredPoints >= 0)
					points.text = "" + scoredPoints + "/" + neededPoints;
			}
		}
			
		public TrainSkipCommand SkipCommand
		{
			set
			{
				skipCmd = value;
			}
		}
		
		/// <summary>
		/// Setting this toggles the label, the sprite and the enabled state of this component
		/// together.
		/// </summary>
		public bool ChallengeTimerUI
		{
			get
			{
				return challengeTimerEnabled;
			}
			set
			{
				challengeTimerLabel.enabled = value;
				challegneTimerSprite.enabled = value;
				challengeTimerEnabled = value;
				enabled = value;
			}
		}
		public bool TimeleftTimerUI
		{
			get
			{
				return timeleftTimerEnabled;
			}
			set
			{
				timleftTimerLabel.enabled = value;
				timeleftTimerSprite.enabled = value;
				timeleftTimerEnabled = value;
			}
		}
		
		#region InternalAPI
		
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("TrainingInfoMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("TrainingInfoMenuContent", OnTextureLoadRequestCompleted);
		}
			
		protected override void InternalInitialize()
		{
			enabled = true;
		}
		
		protected override void InternalStart ()
		{
			base.InternalStart ();
			// Runs the stored flags back through the setters so that widget visibility matches
			// them at start.
			ChallengeTimerUI = challengeTimerEnabled;
			TimeleftTimerUI = timeleftTimerEnabled;
		}
		
		private void OnEnable()
		{
			Debug.Log("TMI Enabled");
		}
		
		private void OnDisable()
		{
			Debug.Log("TMI Disabled");
		}
							
		protected override void InternalActivate()
		{
			// When vision info is present there is a bounce target. The hit-area watcher is seeded
			// with the count and reports each change to OnBounceEventUpdate.
			VisionInfo visionInfo = ScheduledEnhancedTraining.Instance.GetVisionTrainingInfo();
			
			if(visionInfo != null)
			{
				numBounce = visionInfo.numBounce;
				HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.hitAreaWatcher;
				hitAreaWatcher.Hit = numBounce;
				hitAreaWatcher.OnHitArea += OnBounceEventUpdate;
			}
			else
			{
				numBounce = 0;
			}
			
			// A direct cast of null gives null and falls to the else branch; info of another type
			// throws instead.
			EnhancedTrainingInfo reactionInfo = (EnhancedTrainingInfo)ScheduledEnhancedTraining.Instance.CurrentData.info;
			
			if(reactionInfo != null)
			{
				if(reactionInfo.extraShoot == EnhancedTrainingInfo.ExtraShootType.EXTRATIME)
				{			
					GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).UpdateTrainTime += OnGameTimeUpdate;
					tempGameTime = reactionInfo.ExtraTime;
					
				}
				else
				{
					tempGameTime = 0;
				}
				// Extra time and extra kicks are mutually exclusive here, because each branch
				// tests a different value of the same field.
				if(reactionInfo.extraShoot == EnhancedTrainingInfo.ExtraShootType.EXTRAKICK)
				{
					numKick = reactionInfo.ExtraKicksNum;
					ScheduledEnhancedTraining.Instance.OnIterationIncrease += OnExtraKicksEventUpdate;
				}
				else
				{
					numKick = 0;	
				}
			}
			else
			{
				tempGameTime = 0;
				numKick = 0;
			}
			
			// Reset before the check so that points mode from an earlier activation does not carry
			// over. InternalDeactivate uses this flag to decide whether to unsubscribe.
			enablePointsUI = false;
			PointsInfo pointsInfo = ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo();
			
			if(pointsInfo != null)
			{
				GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.UpdateTrainPoints += OnPointsUpdate;
				neededPoints = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.PointsNeeded.ToString();
				enablePointsUI = true;
			}
			
			
			// Without a points goal, neededPoints keeps its last value, which is "0" on first use.
			points.text = "0/" + neededPoints;
			// Hides everything first, then shows only the parts whose counts or flags are
			// non-zero.
			HideUI();
			InitializeUI();
			UpdateUIKick();
			
			ChallengeTimerUI = challengeTimerEnabled;
			// Forced off here; the multiplayer checks below switch it back on.
			TimeleftTimerUI = false;
			
			GameLogic.GameTimedComponent timedComponent = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.TIME_TYPE.TIME_TRAINING);
			timedComponent.RegisterUpdateSecond(UpdateUILabel);
			// Fills the label at once, before the first per-second callback arrives.
			challengeTimerLabel.text = GameLogic.GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, timedComponent.CurrentTime);
			
			mpTrainGameModeData = LanveDorModeLauncher.Instance.GetData<MultiplayerTrainGameModeData>(LanveDorModeLauncher.Instance.RunningGameMode);
			if(mpTrainGameModeData != null)
			{
				TimeleftTimerUI = true;
								
				multiplayerScore.gameObject.SetActive(true);
				multiplayerScore.Initialize(0, mpTrainGameModeData.IncreaseTimeout);
				mpTrainGameModeData.OnUpdateTimer += OnTimeLeftUpdate;
				mpTrainGameModeData.OnScoreUpdated += OnScoreUpdate;
	
			}
			
			mpChallengeGameModeData = LanveDorModeLauncher.Instance.GetData<MultiplayerChallengeGameModeData>(LanveDorModeLauncher.Instance.RunningGameMode);
			if(mpChallengeGameModeData != null)
			{
				TimeleftTimerUI = true;
								
				multiplayerScore.gameObject.SetActive(true);
				multiplayerScore.Initialize(0, mpChallengeGameModeData.IncreaseTimeout);
				mpChallengeGameModeData.OnUpdateTimer += OnTimeLeftUpdate;
				mpChallengeGameModeData.OnScoreUpdated += OnScoreUpdate;
			}
			
			// Records whether either multiplayer mode is running; if neither is, the flag stays
			// false.
			timeleftTimerEnabled = (mpChallengeGameModeData != null) || (mpTrainGameModeData != null);
			
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			numBounce = 0;
			HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.hitAreaWatcher;
			// The handler is removed even if it was never added, which leaves the event unchanged.
			hitAreaWatcher.OnHitArea -= OnBounceEventUpdate;
			GameLogic.GameTimedComponent timedComponent = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.TIME_TYPE.TIME_TRAINING);
			timedComponent.UnregisterUpdateSecond(UpdateUILabel);
			ScheduledEnhancedTraining.Instance.OnIterationIncrease -= OnExtraKicksEventUpdate;
			TrainingWatchers trainingWatchers = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher);
			trainingWatchers.UpdateTrainTime -= OnGameTimeUpdate;
			if(enablePointsUI)
			{
				trainingWatchers.trainingWatcherComponents.trainingPointsWatcher.UpdateTrainPoints -= OnPointsUpdate;
			}
			
			if(mpTrainGameModeData != null)
			{
				mpTrainGameModeData.OnUpdateTimer -= OnTimeLeftUpdate;
				mpTrainGameModeData.OnScoreUpdated -= OnScoreUpdate;
			}
			if(mpChallengeGameModeData != null)
			{
				mpChallengeGameModeData.OnUpdateTimer -= OnTimeLeftUpdate;
				mpChallengeGameModeData.OnScoreUpdated -= OnScoreUpdate;
			}
			
			// Cleared so that the next activation looks up the modes again.
			mpTrainGameModeData = null;
			mpChallengeGameModeData = null;
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "TrainingInfoMenuContent";
			}
			contentId = contentIdName.GetHashCode();
		}
		
		#endregion
		
		#region GameLogic
		private void UpdateUILabel(float time)
		{
			challengeTimerLabel.text = GameLogic.GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, time);
		}
		
		private void OnBounceEventUpdate(int num)
		{
			numBounce = num;
			// The backdrop is zeroed here, but UpdateUI still shows it again if extra time or
			// points are active.
			if(numBounce <= 0)
			{
				backGround.alpha = 0;	
			}
			UpdateUI();
		}
		
		private void OnExtraKicksEventUpdate(int num)
		{
			numKick = num;
			if(numKick <= 0)
				backGroundExtraKick.alpha = 0;
			
			UpdateUI();
			UpdateUIKick();
		}
		
		private void OnGameTimeUpdate(float num)
		{
			// The watcher's elapsed time is subtracted from the granted time. For example, 5 -
			// 2.37 = 2.63 shows as "2:6": whole seconds, then a single tenths digit. A negative
			// result leaves the label unchanged.
			num = tempGameTime - num;
			if(num >= 0)
			{
				int startnum = 0;
				int endnum = 0;
				startnum = (int)num;			
				endnum = (int)((num - startnum) * 10);							
				gameTime.text = "" + startnum + ":" + endnum;
			}
		}
		
		private void OnTimeLeftUpdate(float time)
		{
			// For example, 125.8 truncates to 125 and shows "02:05". The %60 on minutes wraps any
			// time of an hour or more.
			int iTime = (int)time;
			timleftTimerLabel.text = string.Format("{0:00}:{1:00}", (iTime/60)%60, iTime%60);
		}
		
		private void OnScoreUpdate(int score, int multiplier)
		{
			multiplayerScore.SetValue(score, multiplier);
		}
		
		private void OnPointsUpdate(int num, int inc)
		{
			scoredPoints = num;
			// A negative total updates only scoredPoints; the label and the increment tween are
			// both skipped.
			if(num >= 0)
			{
				points.text = "" + scoredPoints + "/" + neededPoints;
				currentPoint.text = "" + inc;
				currentPoint.GetComponent<TweenPosition>().PlayForward();
			}
		}
		
		public void OnCompleteTween()
		{
			
			// Rewinds the popup tween and clears its text so the next point gain can play it from
			// the start.
			currentPoint.GetComponent<TweenPosition>().ResetToBeginning();
			currentPoint.text = "";
		}
		
		private void InitializeUI()
		{
			UpdateExitButtonUI();
			
			// Shows the first numBounce sprites, which is why numBounce is bounded by the sprite
			// array's length.
			for(int i=0; i < numBounce;++i)
			{
				bounceSprite[i].alpha = 1;
			}
						
			if(numBounce > 0)			
				backGround.alpha = 1;
			
			for(int i=0; i < numKick;++i)
			{
				kickSprite[i].alpha = 1;
			}
		
			if(numKick > 0)
				backGroundExtraKick.alpha = 1;
			
			// Extra time and points share the bounce backdrop, so any one of the three turns it
			// on.
			if(tempGameTime > 0)
			{
				gameLabel.alpha = 1;
				gameTime.alpha = 1;
				backGround.alpha = 1;
			}
			
			if(enablePointsUI)
			{
				pointsLabel.alpha = 1;
				currentPoint.text = "";
				points.alpha = 1;
				backGround.alpha = 1;
			}
		}
		
		private void UpdateUI()
		{
			HideUI();
			InitializeUI();
		}
		
		private void UpdateUIKick()
		{
			if(numKick <= 0)
			{
				kickLabel.alpha = 0;
			}
			else
			{
				kickLabel.alpha = 1;
			}
		}
		
		/// <summary>
		/// This also hides the exit button, so InitializeUI must follow to restore it through
		/// UpdateExitButtonUI.
		/// </summary>
		private void HideUI()
		{			
			for(int i=0;i < bounceSprite.Length;++i)
			{
				bounceSprite[i].alpha = 0;
			}
			
			for(int i=0; i < kickSprite.Length;++i)
			{
				kickSprite[i].alpha = 0;
			}
			
			kickLabel.alpha = 0;
			
			gameLabel.alpha = 0;
			gameTime.alpha =0;
			pointsLabel.alpha = 0;
			currentPoint.text = "";
			points.alpha = 0;
			backGround.alpha = 0;
			backGroundExtraKick.alpha = 0;
			exitBackground.alpha = 0;
			exitButton.alpha = 0;
		}
		
		private void UpdateExitButtonUI()
		{
			if(lockButton)
			{
				// Dimmed rather than hidden, so the button stays visible while locked.
				exitButton.alpha = 0.1f;
				exitBackground.alpha = 0.1f;
			}
			else
			{
				exitButton.alpha = 1f;
				exitBackground.alpha = 1f;
			}
		}
		
		public void StopAndReset()
		{
			HideUI();
			// Clears the score so the next NeededPoints write shows "0/needed".
			scoredPoints = 0;
			currentPoint.text = "";			
		}
		
		public void OnExitPressed()
		{
			PlayClick();
			// While locked, a second press only plays the click. skipCmd must be assigned through
			// SkipCommand before the first unlocked press.
			if(!lockButton)
			{
				LockButton = true;
				skipCmd.Execute();
			}
		}
		#endregion
	}
}
