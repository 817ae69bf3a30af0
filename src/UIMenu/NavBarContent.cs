/*
 * Two menu content bases that keep an energy slider in step with the main player's energy.
 * NavBarContent also drives a NavigationBar. Its activation plays an entry sound at most once per
 * 0.94 seconds across all instances, resets the bar, calls the subclass hook, then reads the
 * current energy and subscribes to its change event. Its deactivation calls the hook, hides the
 * object and unsubscribes. NavBarContentSharedBG binds energy the same way without a navigation
 * bar, also listens for drink presses, shows energy as a whole-number label and plays sounds when
 * energy becomes empty or full.
 */
using UnityEngine;

using FootballManagement;

namespace UIMenu
{
    public class NavBarContent: IMenuContent
    {
        [SerializeField]
        protected NavigationBar navBar;
        
        [SerializeField]
        private UISliderAnimation energyBar;

        /// <summary>
        /// Player data whose energy event is subscribed; kept so the same object can be
        /// unsubscribed later.
        /// </summary>
        protected PlayerData currPlayerData;

        /// <summary>
        /// Subclass hooks, called from InternalActivate after the bar reset and from DisableContent
        /// on both kinds of deactivation.
        /// </summary>
        protected virtual void InternalNavBarActivate() { }
        protected virtual void InternalNavBarDeactivate() { }

        /// <summary>
        /// Static, so the sound throttle is shared by every NavBarContent instance: one instance's
        /// sound silences all others until this time passes.
        /// </summary>
        private static float timeAudioFXends = MATH_CONSTANT.FLOAT_ZERO;

		public bool InitOnAwake = true;

        protected override void InternalInitialize() 
        {
			if(InitOnAwake)
			{
           		navBar.Initialize();
			}
        }

        protected override void InternalActivate()
        {
            // Plays only when coming from hidden and the previous sound window has ended (end time
            // minus now below epsilon). For example, after an entry at 10.0 s, a second entry at
            // 10.5 s stays silent and one at 11.0 s plays.
            if (!gameObject.activeSelf && timeAudioFXends - Time.time < MATH_CONSTANT.FLOAT_EPSILON)
            {
                GameFXManager.Instance.Play("menuEnter");
                timeAudioFXends = Time.time + 0.94f;
            }
            gameObject.SetActive(true);
            navBar.ResetNavigationBar();
            InternalNavBarActivate();
            // InitEnergy runs last and subscribes on every activation; the unsubscribe in
            // InternalDeactivate keeps the pair balanced.
            InitEnergy();
        }
        protected override void InternalPreAnimationExit()
        {
            // The same throttled entry sound, here played on exit while the content is still
            // visible.
            if (gameObject.activeSelf && timeAudioFXends - Time.time < MATH_CONSTANT.FLOAT_EPSILON)
            {
                GameFXManager.Instance.Play("menuEnter");
                timeAudioFXends = Time.time + 0.94f;
            }
        }
        protected override void InternalDeactivate() 
		{ 
			DisableContent();
			gameObject.SetActive(false); 
			UnSubscribeEvents();	
		}

        protected override void InternalInitialDeactivate() 
        {
            // Initial deactivation only runs the subclass hook; it neither hides the object nor
            // touches the energy subscription.
            DisableContent(); 
        }

        void DisableContent()
        {
            InternalNavBarDeactivate();
        }

		public void SetInitialPageToShow( int nPage )
		{
			navBar.SetInitialPageToShow( nPage );		
		}

		public void SetInitialPageToShow( string key )
		{
			navBar.SetInitialPageToShow(key);		
		}

		public void SetInitialPageToShowWithContentId( string contentid )
		{
			navBar.SetInitialPageToShowWithContentId(contentid);		
		}

		public void MoveToPage( string menuContent )
		{
            PlayClick();
			navBar.MoveToPage( menuContent );
		}
		
		public void LockNavigationBar()
		{
			if(navBar != null)
			{
				navBar.Lock();
			}
		}
		
		public void UnlockNavigationBar()
		{
			if(navBar != null)
			{
				navBar.UnLock();
			}
		}

        protected void InitEnergy()
        {
            currPlayerData = ManagementDataManager.GetInstance().MainPlayer.Data;

            // Energy divided by 100 gives the slider fraction, e.g. 75 becomes 0.75. ValueNow is
            // set here, while later updates set Value.
            energyBar.ValueNow = currPlayerData.Stats.energy / 100f;

            SubscribeEvents();
        }

        protected void UnSubscribeEvents()
        {
            // The null check covers Dealloc or deactivation before any activation; removing a
            // handler that was never added does nothing.
            if (currPlayerData != null) currPlayerData.OnEnergyUpdate -= OnEnergyUpdate;
        }

        protected void SubscribeEvents()
        {
            currPlayerData.OnEnergyUpdate += OnEnergyUpdate;
        }
		
        void OnEnergyUpdate()
        {
            energyBar.Value = currPlayerData.Stats.energy / 100f;
        }

        public override void Dealloc()
        {
            UnSubscribeEvents();
            base.Dealloc();
        }

    }	
}

public class NavBarContentSharedBG : UIMenu.IMenuContent
{
    protected FootballManagement.PlayerData currPlayerData;

    [SerializeField]
    protected UISliderAnimation energySlider;
    [SerializeField]
    private UILabel inGameEnergyLabel;
    [SerializeField]
    private Transform indicatorTransf;

    public UISliderAnimation SliderAnimation
    {
        get
        {
            return this.energySlider; 
        }
    }

    protected override void InternalUnLoadTexture()
    {
        AtlasLoader.UnloadContent("NavBarContentSharedBg");
    }

    protected override void InternalLoadTexture()
    {
        AtlasLoader.LoadContent("NavBarContentSharedBg", OnTextureLoadRequestCompleted);
    }

    protected override void InternalInitialize()
    {
        // If the tutorial commentary event exists, indicatorTransf becomes its energy-bar
        // indicator, replacing any indicator already set for that page.
        var evt = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;

        if(null != evt)
        {
            var indicatorInfo = new LifeEvents.IndicatorInfo(indicatorTransf);
            evt.AddOrReplaceIndicator(indicatorInfo, LifeEvents.EventTutorialCommentary.PageIdx.EnergyBar);
        }
    }

    protected override void InternalActivate()
    {
        gameObject.SetActive(true);
        Init();
        UpdateUI();
    }

    protected override void InternalDeactivate()
    {
        gameObject.SetActive(false);
        UnSubscribeEvents();
    }

    protected override void RegisterMenuContentId()
    {
        if (contentIdName == string.Empty)
        {
            contentIdName = "NavBarContentSharedBg";
        }
        contentId = contentIdName.GetHashCode();
    }

    private void Init()
    {
        currPlayerData = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data;

        energySlider.ValueNow = currPlayerData.Stats.energy / 100f;

        SubscribeEvents();
    }

    private void UnSubscribeEvents()
    {
        if (currPlayerData != null) currPlayerData.OnEnergyUpdate -= OnEnergyUpdate;
        // OnDrinkPressed is static, so this removal is what detaches the handler once the content
        // hides or is deallocated.
        UIMenu.InGameItem.OnDrinkPressed -= OnDrinkUpdate;
    }

    protected void SubscribeEvents()
    {
        currPlayerData.OnEnergyUpdate += OnEnergyUpdate;
        UIMenu.InGameItem.OnDrinkPressed += OnDrinkUpdate;
    }

    protected virtual void OnDrinkUpdate()
    {
        // A drink sets the slider through ValueNow, as activation does, rather than Value as
        // OnEnergyUpdate does.
        energySlider.ValueNow = currPlayerData.Stats.energy / 100f;
        UpdateUI();
    }

    protected virtual void OnEnergyUpdate()
    {
        float val = currPlayerData.Stats.energy / 100f;
        energySlider.Value = val;

        // Below epsilon counts as empty and within epsilon of 1 counts as full. Energy 0 gives 0
        // and plays the empty sound, 100 gives 1 and plays the full sound, and 50 plays nothing.
        if (val < MATH_CONSTANT.FLOAT_EPSILON)
        {
            GameFXManager.Instance.Play("energyBarEmpty");
        }
        else if (MATH_CONSTANT.FLOAT_EPSILON > (1f - val))
        {
            GameFXManager.Instance.Play("energyBarFull1");
        }
        UpdateUI();
    }

    protected void UpdateUI()
    {
        if (inGameEnergyLabel != null)
        {
            // The cast truncates, so 42.9 energy shows as 42.
            int energy = (int)currPlayerData.Stats.energy;
            inGameEnergyLabel.text = energy.ToString();
        }
    }

    void OnDestroy()
    { 
        
    }

    public override void Dealloc()
    {
        UnSubscribeEvents();
        base.Dealloc();
    }
}
