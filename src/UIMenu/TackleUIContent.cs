/*
 * Shows a short-lived hit marker over a world position. ShowUI projects the point from the main
 * camera into the UI camera, colours the texture green on success and red otherwise, and restarts
 * the timer. Update then hides the marker and disables itself once hideTimer seconds of real time
 * have passed. Activation starts with the marker hidden.
 */
using UnityEngine;


namespace UIMenu
{
	public class TackleUIContent : IMenuContent
	{
		public UITexture hitSprite;
		private float timeCounter;
		public float hideTimer = 1f;
		protected override void InternalInitialize()
		{
		}
							
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			enabled = true;
			HideUI();
		}
		
		protected override void InternalStart()
		{
			enabled = true;
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
			enabled = false;
		}
		
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "TackleUIContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		public void ShowUI(Vector3 position, bool success)
		{
			Vector3 viewportPosition = Camera.main.WorldToViewportPoint(position);
			Vector3 pointPosition = UICamera.currentCamera.ViewportToWorldPoint(viewportPosition);
			// Zeroing z keeps the marker on the UI plane, whatever depth the projection returns.
			pointPosition.z = 0;
			hitSprite.transform.position = pointPosition;
			hitSprite.alpha = 1;
			if(success)
				hitSprite.color = Color.green;
			else
				hitSprite.color = Color.red;
			timeCounter = 0;
			enabled = true;
		}
		
		public void HideUI()			
		{
			hitSprite.alpha = 0;
		}
		
		private void Update()
		{
			if(Time.timeScale > 0)
			{
				// Dividing by timeScale turns the scaled delta back into real time, so slow motion
				// does not lengthen the display. For example, at timeScale 0.5 a 0.01 delta counts
				// as 0.02. A paused game (timeScale 0) skips the count, which also avoids dividing
				// by zero.
				timeCounter += Time.deltaTime/Time.timeScale;
				
				if(timeCounter >= hideTimer)
				{
					HideUI();
					enabled = false;
				}
			}
		}
	}
	
}
