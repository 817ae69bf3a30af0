/*
 * Menu content for the in-game speed control. It forwards an assigned command to the speed button,
 * and it loads and unloads its texture atlas under its content name. On initialization it
 * registers its indicator transform with the tutorial commentary event for the speed page,
 * provided that event exists.
 */
using UnityEngine;
namespace UIMenu 
{
	public class TimingContent : IMenuContent
	{
		public GameCommand 				SpeedCommand
		{
			set
			{
				speedButton.SpeedCommand = value;
			}
		}
		
		[SerializeField] private InGameSpeedItem speedButton;
		[SerializeField] private Transform indicatorTransf;
		
		protected override void InternalUnLoadTexture()
		{
			// The atlas key is the same string as the default content id name.
			AtlasLoader.UnloadContent("TimingMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("TimingMenuContent", OnTextureLoadRequestCompleted);
		}
					
		protected override void InternalInitialize()
		{
			// The "as" cast gives null when the event is missing or of another type, and
			// registration is then skipped.
			LifeEvents.EventTutorialCommentary tutorialEvent = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
			if(tutorialEvent != null)
			{
				LifeEvents.IndicatorInfo info = new LifeEvents.IndicatorInfo(indicatorTransf);
				// Replaces any indicator already registered for the speed page with this content's
				// transform.
				tutorialEvent.AddOrReplaceIndicator(info, LifeEvents.EventTutorialCommentary.PageIdx.Speed);
			}		
		}
		
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);		
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		private void OnSpeedPressed()
		{
			speedButton.ChangeSpeed();
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "TimingMenuContent";
			}
			contentId = contentIdName.GetHashCode();
		}
		
		public override void Dealloc()
		{
			base.Dealloc();
		}
	}
}
