/*
 * Wind indicator. The ExternalForces setter stores the wind vector and writes its speed label.
 * Activation copies that vector into moveDirection and shows the widgets only for non-zero wind.
 * Update scrolls the arrow texture and turns the arrow toward the wind, measured against the main
 * camera's right axis. InternalInitialize must run before activation and Update, because it caches
 * the camera transform and the arrow's starting alpha.
 */
using UnityEngine;



namespace UIMenu
{
	public class WindUIContent : IMenuContent
	{
		private const string offsetValueString = "_Offset";
		public Vector3 moveDirection;
		public Vector3 cameraAxis = Vector3.forward;//axis normal to the plane that contains the arrow and the direction
		private Transform main3dCamera;
		public float magnitudeOffsetFactor;
		public GameObject windArrow;
		public UILabel knotLabel;
		private Vector3 externalForces;
		private float windMagnitude;
		private float windAlpha = 0.5f;
		private Vector2 currentOffset;
		public float speedFactor=1.5f;
		//wind values
		public Vector3 ExternalForces
		{
			set
			{
				externalForces = value;
				
				// For example, a magnitude of 0.5 gives 35. The clamp to 0–50 means any magnitude
				// above about 0.71 shows 50.
				int numKnots = Mathf.RoundToInt(externalForces.magnitude*70.0f);
				numKnots = Mathf.Clamp(numKnots, 0, 50);
				knotLabel.text = numKnots + " Km/h";
			}
		}
		
		protected override void InternalInitialize()
		{
			currentOffset = Vector2.zero;
			windAlpha = windArrow.GetComponent<UIWidget>().alpha;
			main3dCamera = Camera.main.gameObject.transform;
		}
							
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
			enabled = true;
			moveDirection = externalForces;
			// Scroll speed grows with wind strength.
			windMagnitude = moveDirection.magnitude*speedFactor;
			
			
			if(moveDirection == Vector3.zero)
			{
				HideUI();
			}
			else
			{
				ShowUI();
			}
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
				contentIdName = "WindUIContent";
			}
			contentId = contentIdName.GetHashCode();
		}

		private void Update()
		{
			if(moveDirection != Vector3.zero)
			{
				// Scrolls the texture left by a fixed step each frame. The offset wraps back to 0
				// once it passes -1, one full texture width.
				currentOffset.x -= magnitudeOffsetFactor * windMagnitude;
				if(currentOffset.x < -1f)	currentOffset.x = 0;
				float height = windArrow.GetComponent<UITexture>().uvRect.height;
				float width = windArrow.GetComponent<UITexture>().uvRect.width;
				float posy = windArrow.GetComponent<UITexture>().uvRect.y;
				// Only the x offset changes; the rect's y, width and height are kept.
				windArrow.GetComponent<UITexture>().uvRect = new Rect(currentOffset.x, posy, width, height);

				// The rotation is reset before the angle is applied, so it does not build up
				// across frames.
				windArrow.transform.rotation = Quaternion.identity;
				Vector3 forward1 = main3dCamera.transform.right;
				Vector3 forward2 = moveDirection;
				
				// Vector3.Angle is unsigned (0–180), so the sign of the cross product's y picks
				// the direction. For example, wind along the camera's right axis gives 0, and wind
				// opposite to it gives 180.
				float angle = Vector3.Angle(forward1, forward2);
				Vector3 cross = Vector3.Cross(forward2, forward1);	//if positive then the rotation is clockwise, counter clocwise otherwise
				
				if(cross.y < 0)	angle = -angle;
				windArrow.transform.rotation *= Quaternion.AngleAxis(angle, cameraAxis);
			}
		}
		
		private void ShowUI()
		{
			GetComponent<UISprite>().alpha = 1;
			knotLabel.alpha = 1;
			// Restores the alpha cached at initialization instead of full opacity.
			windArrow.GetComponent<UITexture>().alpha = windAlpha;
			windArrow.SetActive(true);
		}
		
		private void HideUI()			
		{
			GetComponent<UISprite>().alpha=0;
			knotLabel.alpha = 0;
			windArrow.GetComponent<UITexture>().alpha = 0;
			windArrow.SetActive(false);		
		}
	}
	
}
