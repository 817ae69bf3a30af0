/*
 * Menu button that switches the gameplay camera between two named behaviours. Each click applies
 * the behaviour in nextCameraBh, then swaps it with prevCameraBh, so the following click applies
 * the other one. Update keeps the localized label's key equal to nextCameraBh, so the label names
 * the behaviour the next click will apply. To apply a behaviour, the code fetches the ball,
 * stadium, player, both teams and the training props from MatchResourcesManager, copies their
 * transforms into a GameplayCameraManagerParam, releases the objects and hands the parameters to
 * the cameras manager. InternalStart must run before any click, because that is where the cameras
 * manager is looked up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// Camera behaviour button content.
    /// </summary>
    public class CameraBehaviourButtonContent : IMenuContent
    {
        /// <summary>
        /// Set in InternalStart and dereferenced in OnClick; a click before start would hit a null
        /// reference.
        /// </summary>
        private CamerasManager camerasManager;
    	
    	public UILabelLocalized buttonLabel;
    	/// <summary>
    	/// The two behaviour names the button alternates between. With these defaults the first
    	/// click applies "OnTopView", and afterwards nextCameraBh holds "ShootActionViewTwoTarget".
    	/// </summary>
    	public string nextCameraBh = "OnTopView";
    	public string prevCameraBh = "ShootActionViewTwoTarget";
        
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("CameraBehaviourEditorContent");
        }

        //
        //Load Texture
        protected override void InternalLoadTexture()
        {
            // The completion callback is the base class's handler. The atlas name matches the one
            // unloaded in InternalUnLoadTexture.
            AtlasLoader.LoadContent("CameraBehaviourEditorContent", OnTextureLoadRequestCompleted);
        }

        //
        // On dealloc
        public override void Dealloc()
        {
			base.Dealloc();
        }
        
        //
        //Internal start
        protected override void InternalStart()
        {
            camerasManager = GameplayComponents.Instance.GetObjectComponent<CamerasManager>(StaticConf.GameComponentsID.CameraManager);
			// Enabling the component turns on Update, which keeps the label key in step with
			// nextCameraBh.
			enabled = true;
        }

    	//
    	//Internal activate
    	protected override void InternalActivate ()
    	{
    		gameObject.SetActive(true);
    	}
        
    	//
    	//Initial deactivate
    	protected override void InternalInitialDeactivate ()
    	{
    	}
        
        //
        //Internal deactivate
        protected override void InternalDeactivate()
        {
			gameObject.SetActive(false);
        }        
        
        //
        //Becomes menu content
        protected override void RegisterMenuContentId()
        {
            // An id name that is already set, for example from the inspector, is kept; only an
            // empty name gets the default. contentId is the string hash of that name, so contents
            // with equal names get equal ids.
            if(contentIdName == string.Empty)
            {
                contentIdName = "CameraBehaviourEditorContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        
        //
        // Update
        private void Update()
        {            
            // setKey is called only when the key differs, so it runs once after each click rather
            // than every frame.
            if(buttonLabel.text != null && !buttonLabel.dictionaryKey.Equals(nextCameraBh) )
            {
    		    buttonLabel.setKey(nextCameraBh);
            }
        }

        //
        // On destroy
        private void OnDestroy()
        {
            camerasManager = null;
            prevCameraBh = null;
            nextCameraBh = null;
        }

    	//
    	//On click
    	public void OnClick()
    	{
    		PlayClick();
            
			// The behaviour is applied before the swap. Trace: next="OnTopView" and
			// prev="ShootActionViewTwoTarget" applies OnTopView, then leaves
			// next="ShootActionViewTwoTarget" and prev="OnTopView".
			SetCameraBehavior(nextCameraBh);
			string tmpCameraBh = prevCameraBh;
			
			prevCameraBh = nextCameraBh;                           
			nextCameraBh = tmpCameraBh;

            // After a new active behaviour is set, the behaviour manager is told to update it.
            camerasManager.behaviorManager.UpdateCameraBehavior();
    	}
        
        //
        // Set camera behavior
        private void SetCameraBehavior(string nCameraBh)
        {
            // Each object fetched by id here is handed back with ReleaseObject below, once its
            // transform has been copied into the parameters.
            GameObject ballObj = MatchResourcesManager.Instance.GetObjectByID("Ball");
            Stadium stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();
            GameObject playerObj = MatchResourcesManager.Instance.GetObjectByID("Player");
            List<Transform> mates = new List<Transform>();
            List<Transform> opponents = new List<Transform>(); 
            List<Transform> elements = new List<Transform>();
            
            GetActiveCharactersTransform(ref mates, ref opponents);
            GetActiveElementsTransform(ref elements);
            
            // Only the stadium end that matches stadium.side is filled in; the other end is null.
            // The direction is zero.
            GameplayCameraManagerParam camParam =  new GameplayCameraManagerParam()
            {
                ball = ballObj.transform,
                north = (stadium.side == Stadium.PlayerSide.North)? stadium.StadiumNorth : null ,
                south = (stadium.side == Stadium.PlayerSide.South)? stadium.StadiumSouth : null ,
                direction = Vector3.zero,
                mates = mates,
                opponents = opponents,
                player = playerObj.transform,
                elements = elements,
            };

            // The objects are released only after their transforms have been stored in camParam,
            // which still refers to those transforms.
            MatchResourcesManager.Instance.ReleaseObject(playerObj);
            MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
            MatchResourcesManager.Instance.ReleaseObject(ballObj);

            // No completion callback is passed; the casts pick the overload that takes an Action
            // and an object.
            camerasManager.behaviorManager.SetActiveBehavior(nCameraBh, Camera.main , (Action)null, (object)camParam);
        }
        
        /// <summary>
        /// Goalkeepers are looked up separately under their own tags ("GoalkeeperTeammate" for the
        /// team, "Goalkeeper" for the opponents) and appended to their side's list only when one is
        /// active. Each list is released as an array once its transforms have been copied.
        /// </summary>
        private void GetActiveCharactersTransform(ref List<Transform> mates, ref List<Transform> opponents)
        {        
            List<GameObject> goDListTeammate = MatchResourcesManager.Instance.GetActiveObjectsByTag("Teammate");
            GameObject goDKeeperTeammate = MatchResourcesManager.Instance.GetActiveObjectByTag("GoalkeeperTeammate");
            if (goDKeeperTeammate != null)
            {
                goDListTeammate.Add(goDKeeperTeammate);
            }
            GetTransforms(goDListTeammate, ref mates);
            MatchResourcesManager.Instance.ReleaseObject(goDListTeammate.ToArray());

            List<GameObject> goDListOpponent = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
            GameObject goDKeeperOpponent = MatchResourcesManager.Instance.GetActiveObjectByTag("Goalkeeper");
            if (goDKeeperOpponent != null)
            {
                goDListOpponent.Add(goDKeeperOpponent);
            }
            GetTransforms(goDListOpponent, ref opponents);
            MatchResourcesManager.Instance.ReleaseObject(goDListOpponent.ToArray());
        }
        
        /// <summary>
        /// Collects the transforms of all active objects under thirteen prop tags into one flat
        /// list. The order in the list follows the GetTransforms calls, not the lookups, so Ninepin
        /// comes right after BigCone.
        /// </summary>
        private void GetActiveElementsTransform(ref List<Transform> elements)
        {
            List<GameObject> goDListEnduranceGameBoard = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
            List<GameObject> goDListPole = MatchResourcesManager.Instance.GetActiveObjectsByTag("Pole");
            List<GameObject> goDListSilhouette = MatchResourcesManager.Instance.GetActiveObjectsByTag("Silhouette");
            List<GameObject> goDListSmallCone = MatchResourcesManager.Instance.GetActiveObjectsByTag("SmallCone");
            List<GameObject> goDListBigCone = MatchResourcesManager.Instance.GetActiveObjectsByTag("BigCone");            
            List<GameObject> goDListSilhouetteTarget = MatchResourcesManager.Instance.GetActiveObjectsByTag("SilhouetteTarget");            
            List<GameObject> goDListConeArea = MatchResourcesManager.Instance.GetActiveObjectsByTag("ConeArea");            
            List<GameObject> goDListSuccessArea = MatchResourcesManager.Instance.GetActiveObjectsByTag("SuccessArea");            
            List<GameObject> goDListBounceArea = MatchResourcesManager.Instance.GetActiveObjectsByTag("BounceArea");            
            List<GameObject> goDListNinepin = MatchResourcesManager.Instance.GetActiveObjectsByTag("Ninepin");            
			List<GameObject> goDListTrainingMetalBox = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingMetalBox");
			List<GameObject> goDListTrainingColumn = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingColumn");
			List<GameObject> goDListTrainingMetalColumn = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingMetalColumn");

            GetTransforms(goDListEnduranceGameBoard, ref elements);
            GetTransforms(goDListPole, ref elements);
            GetTransforms(goDListSilhouette, ref elements);
            GetTransforms(goDListSmallCone, ref elements);
            GetTransforms(goDListBigCone, ref elements);
            GetTransforms(goDListNinepin, ref elements);
            
            GetTransforms(goDListSilhouetteTarget, ref elements);
            GetTransforms(goDListConeArea, ref elements);
            GetTransforms(goDListSuccessArea, ref elements);
            GetTransforms(goDListBounceArea, ref elements);
			GetTransforms(goDListTrainingMetalBox, ref elements);
			GetTransforms(goDListTrainingColumn, ref elements);
			GetTransforms(goDListTrainingMetalColumn, ref elements);
            
            MatchResourcesManager.Instance.ReleaseObject(goDListEnduranceGameBoard.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListPole.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListSilhouette.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListSmallCone.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListBigCone.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListNinepin.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListSilhouetteTarget.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListConeArea.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListSuccessArea.ToArray());
            MatchResourcesManager.Instance.ReleaseObject(goDListBounceArea.ToArray());
			MatchResourcesManager.Instance.ReleaseObject(goDListTrainingMetalBox.ToArray());
			MatchResourcesManager.Instance.ReleaseObject(goDListTrainingColumn.ToArray());
			MatchResourcesManager.Instance.ReleaseObject(goDListTrainingMetalColumn.ToArray());
        }
        
        /// <summary>
        /// Appends to destList without clearing it, so repeated calls build up one combined list.
        /// </summary>
        private void GetTransforms(List<GameObject> srcList, ref List<Transform> destList)
        {
            for(int i = 0; i < srcList.Count; i++)
            {
                destList.Add(srcList[i].transform);
            }
        }
    }
}
