using System.Collections;
using System.Collections.Generic;
using FootballManagement;
using SocialLib;
using UnityEngine;
using Multiplayer;

namespace calveTec.Multiplayer
{
    /// <summary>
    /// Class in charge of management a list of facebook photos that contain images of the player.
    /// </summary>
    public class FacebookRandomOpponentController : MonoBehaviour 
    {
        /// <summary>
        /// The screen capture field widget.
        /// </summary>
        [SerializeField]private UIWidget m_screenCaptureFieldWidget;

        [SerializeField]private UITexture m_testTexture;

        /// <summary>
        /// The opponent picture texture.
        /// </summary>
        [SerializeField]
        private UITexture m_opponentPictureTexture;

        /// <summary>
        /// The facebook match player info filler.
        /// </summary>
        [SerializeField]
        private FacebookMatchPlayerInfoFiller m_playerInfoFiller;

        /// <summary>
        /// The facebook match opponent info filler.
        /// </summary>
        [SerializeField]
        private FacebookMatchPlayerInfoFiller m_opponentInfoFiller;

        /// <summary>
        /// The challenge button field.
        /// </summary>
        [SerializeField]
        private GameObject m_challengeButtonField;

        /// <summary>
        /// The match view field.
        /// </summary>
        [SerializeField]
        private GameObject m_matchViewField;

        /// <summary>
        /// The element in charge of show the match in the same page.
        /// </summary>
        [SerializeField] 
        private MatchJoinField matchJoinField;

        /// <summary>
        /// The please wait label.
        /// </summary>
        [SerializeField]
        private UILabel m_pleaseWaitLabel;

        /// <summary>
        /// Photos loader of the player.
        /// </summary>
        [SerializeField]
        private FacebookPictureLoader m_playerPictureLoader;

        /// <summary>
        /// Player info for the current player.
        /// </summary>
        private MultiplayerPlayerInfo m_playerInfo;

        /// <summary>
        /// Reference to facebook social wrapper.
        /// </summary>
        private FacebookSocial m_fbSocialRef;

        /// <summary>
        /// Photo of the capture to vewing on the layout screenCapture.
        /// </summary>
        private Texture2D m_photoCapturedTexture;
        
        /// <summary>
        /// The list of opponets info.
        /// </summary>
        private List<Profile> opponentProfiles;

        /// <summary>
        /// The m_opponents pictures.
        /// </summary>
        private List<Texture2D> m_opponentsPictures;

        /// <summary>
        /// The m_state.
        /// </summary>
        private OpponentGettingState m_state;

        /// <summary>
        /// The m_opponents info.
        /// </summary>
        private List<MultiplayerPlayerInfo> m_opponentsInfo;

        /// <summary>
        /// The m_index opponent I.
        /// </summary>
        private int m_indexOpponentID;

        /// <summary>
        /// The min time.
        /// </summary>
        private float m_minTimeToChangeOpponent;

        /// <summary>
        /// The m_rotation timer.
        /// </summary>
        private float m_rotationTimer;

        /// <summary>
        /// The max rotation time.
        /// </summary>
        public float MAX_ROTATION_TIME = 2f;
        
        /// <summary>
        /// The opponent getting states.
        /// </summary>
        private enum OpponentGettingState
        {
            /// <summary>
            /// The states run GET_OPPONENT, then GET_PHOTOS once for each profile, then ROTATION,
            /// STOP and END; WAIT holds while a callback is pending, and END does nothing in
            /// Update.
            /// </summary>
            GET_OPPONENT = 0,
            GET_PHOTOS,
            WAIT,
            ROTATION,
            STOP,
            END
        };
        
        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public void Initialize()
        {
            m_testTexture.parent.gameObject.SetActive(false);
            
            // The "me" argument loads the current user's own picture, separately from the opponent
            // pictures.
            m_playerPictureLoader.DownloadFacebookPicture("me", null, true);
            
            m_matchViewField.SetActive(false);

            m_challengeButtonField.SetActive(false);

            m_pleaseWaitLabel.enabled = true;
            
            m_pleaseWaitLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-PleaseWaitKey");

            m_fbSocialRef = SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook);

            // The local player's card is built from the Facebook session and the server profile
            // before the opponent search begins.
            MultiplayerController.Instance.CreatePlayerInfo(
                out m_playerInfo, 
                m_fbSocialRef.facebookUserID, 
                m_fbSocialRef.facebookUserName, 
                MultiplayerController.Instance.profile.serverId,
                MultiplayerController.Instance.profile.name,
                MultiplayerController.Instance.profile.data.teamId1,
                MultiplayerController.Instance.profile.data.teamId2,
                MultiplayerController.Instance.profile.facebookPicUrl,
                MultiplayerController.Instance.profile.level,
                MultiplayerController.Instance.profile.surname);

            this.opponentProfiles = new List<Profile>();
            this.m_opponentsInfo = new List<MultiplayerPlayerInfo>();
            this.m_opponentsPictures = new List<Texture2D>();
            this.m_indexOpponentID = 0;
            // This sets the first rotation step; Rotation doubles the step each time, so it must
            // be reset here before the spin is run again.
            this.m_minTimeToChangeOpponent = 0.01f;
            this.m_rotationTimer = 0.0f;

            this.m_playerInfoFiller.FillLabels(this.m_playerInfo);
            
            this.m_state = OpponentGettingState.GET_OPPONENT;
        }
        
        /// <summary>
        /// Cyckle logis of the controller.
        /// </summary>
        private void Update()
        {
            // Each state method moves to WAIT first, before starting its request, so that Update
            // does not send the request again on the next frame.
            switch (this.m_state)
            {
                case OpponentGettingState.GET_OPPONENT:
                    {
                        this.GetOpponent();
                        break;
                    }
                case OpponentGettingState.GET_PHOTOS:
                    {
                        this.GetPhotos();
                        break;
                    }
                case OpponentGettingState.WAIT:
                    {
                        this.Wait();
                        break;
                    }
                case OpponentGettingState.ROTATION:
                    {
                        this.Rotation();
                        break;
                    }
                case OpponentGettingState.STOP:
                    {
                        this.Stop();
                        break;
                    }
            }
        }

        
        
        /// <summary>
        /// Gets the photos of the alternative opponents.
        /// </summary>
        private void GetPhotos()
        {
            // Pictures are fetched one at a time; the callback moves back to GET_PHOTOS to fetch
            // the next one.
            this.m_state = OpponentGettingState.WAIT;

            Profile profile = opponentProfiles[this.m_indexOpponentID];
            // The rank is left at its default of 0 for opponents.
            MultiplayerPlayerInfo opponentInfo = new MultiplayerPlayerInfo(profile.facebookId, profile.facebookName, profile.serverId, MultiplayerController.Instance.GetTeamNameByID(profile.data.teamId1, profile.data.teamId2), profile.level, profile.name, profile.surname, profile.facebookPicUrl);
            this.m_fbSocialRef.FacebookGetProfilePictureTexture(
                opponentInfo.FacebookID, 
                FacebookProfilePictureTypeEnum.DEFAULT, 
                0, 
                0, 
                (network, result, info) =>
                {
                    // A failed download still adds a null entry, so the picture and info lists
                    // keep the same index as opponentProfiles.
                    if (result != CallbackResult.Error)
                    {
                        m_opponentsPictures.Add((Texture2D)info);
                    }
                    else
                    {
                        m_opponentsPictures.Add(null);
                    }
                    m_opponentsInfo.Add(opponentInfo);
                    this.m_indexOpponentID++;

                    if (m_indexOpponentID < opponentProfiles.Count)
                    {
                        this.m_state = OpponentGettingState.GET_PHOTOS;
                    }
                    else
                    {
                        // The index is reset so the rotation starts from the first opponent once
                        // every picture has been handled.
                        this.m_indexOpponentID = 0;
                        this.m_state = OpponentGettingState.ROTATION;

                        this.m_matchViewField.SetActive(true);
                        m_pleaseWaitLabel.enabled = false;
                        UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
                    }

                    UIController.Menu.EnableUIColliders();
                });
        }

        /// <summary>
        /// Gets an opponent for the player.
        /// </summary>
        private void GetOpponent()
        {
            this.m_state = OpponentGettingState.WAIT;

            MultiplayerController.Instance.GetRandomOpponents(this.OnGetOpponent);
        }

        /// <summary>
        /// Callback of the search of an opponent.
        /// </summary>
        /// <param name="profiles">The opponent profiles.</param>
        private void OnGetOpponent(List<Profile> profiles)
        {
            // A null list would throw here. An empty list leaves the controller in WAIT with a
            // message, and no retry follows.
            if (profiles.Count > 0)
            {
                opponentProfiles = profiles;
                this.m_state = OpponentGettingState.GET_PHOTOS;
            }
            else
            {
                this.m_state = OpponentGettingState.WAIT;
                this.m_pleaseWaitLabel.text = LanguageLabelManager.Instance().GetText("Multiplayer-NoPlayerFounded");
            }
        }

        /// <summary>
        /// Waits to another command.
        /// </summary>
        private void Wait()
        {
        }
        
        /// <summary>
        /// Updates the photo in the roulette style.
        /// </summary>
        private void Rotation()
        {
            this.m_rotationTimer += Time.deltaTime;

            // The spin runs for MAX_ROTATION_TIME seconds, then moves to STOP.
            if (this.m_rotationTimer >= this.MAX_ROTATION_TIME)
            {
                this.m_state = OpponentGettingState.STOP;
                return;
            }

            if (this.m_rotationTimer >= this.m_minTimeToChangeOpponent)
            {
                // The step doubles and adds 0.01 each time: 0.01, 0.03, 0.07, 0.15, 0.31, 0.63,
                // 1.27, then 2.55. With a limit of 2 seconds this gives about seven changes, each
                // slower than the last.
                this.m_minTimeToChangeOpponent = this.m_minTimeToChangeOpponent * 2f + 0.01f;
                this.m_indexOpponentID++;
                // The index wraps around so the spin can pass through the list more than once.
                this.m_indexOpponentID %= this.opponentProfiles.Count;
                this.m_opponentPictureTexture.mainTexture = this.m_opponentsPictures[this.m_indexOpponentID];
                this.m_opponentInfoFiller.FillLabels(this.m_opponentsInfo[this.m_indexOpponentID]);
            }
        }
        
        /// <summary>
        /// Sets the opponent info.
        /// </summary>
        private void Stop()
        {
            // The spin always ends on the first opponent, and this matches OnChallengePressed,
            // which challenges opponentProfiles[0].
            this.m_opponentPictureTexture.mainTexture = this.m_opponentsPictures[0];
            this.m_opponentInfoFiller.FillLabels(this.m_opponentsInfo[0]);
            
            this.m_challengeButtonField.SetActive(true);
            this.m_state = OpponentGettingState.END;
        }

        /// <summary>
        /// Called whem the share is pressed.
        /// </summary>
        public void OnSharePressed()
        {
            this.StartCoroutine(this.GetPicture());
        }
        
        /// <summary>
        /// Gets the texture of the capture and publish it.
        /// </summary>
        private IEnumerator GetPicture()
        {
            float left = this.m_screenCaptureFieldWidget.leftAnchor.absolute;
            float bottom = this.m_screenCaptureFieldWidget.bottomAnchor.absolute;
            float width = this.m_screenCaptureFieldWidget.width;
            float height = this.m_screenCaptureFieldWidget.height;
            // NGUI sizes are given in virtual units based on the UIRoot's manualHeight; the
            // virtual width follows from the screen aspect ratio.
            float uiHeight = this.transform.root.GetComponent<UIRoot>().manualHeight;
            float uiWidth = uiHeight * ((float)Screen.width / (float)Screen.height);
            float heightAdjustment = Screen.height / uiHeight;
            float widthAdjustment = Screen.width / uiWidth;
            
            // The rectangle is turned from UI units into pixels. For example, with manualHeight
            // 720 on a 1440-pixel-high screen, each scale factor is 2.
            Rect rect = new Rect(left * widthAdjustment, bottom * heightAdjustment, width * widthAdjustment, height * heightAdjustment);
            Texture2D textureToPost = new Texture2D((int)(width * widthAdjustment), (int)(height * heightAdjustment));
            // ReadPixels must wait for the end of the frame, when the frame has finished
            // rendering.
            yield return new WaitForEndOfFrame();
            textureToPost.ReadPixels(rect, 0, 0);
            textureToPost.Apply();
            // The capture is kept in a field, because the permission callback shares it after an
            // asynchronous delay.
            m_photoCapturedTexture = textureToPost;

            string publishActionsPermission = FacebookPermissions.ExtendedPermissions.publish_actions;
            if (this.m_fbSocialRef.FacebookHasPermission(publishActionsPermission))
            {
                SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare(m_photoCapturedTexture, "Soccer Hero", "Una splendida partita!", OnPhotoUploaded);
            }
            else
            {
                // If permission has not been granted yet, sharing continues in
                // PermissionsRequestCallback.
                this.m_fbSocialRef.FacebookPermissionsRequest(publishActionsPermission, this.PermissionsRequestCallback);
            }
        }

        /// <summary>
        /// The permissions request callback.
        /// </summary>
        /// <param name="i_network">The network type.</param>
        /// <param name="i_res">The result of the process.</param>
        /// <param name="i_info">Aditional information.</param>
        private void PermissionsRequestCallback(SocialNetwork i_network, CallbackResult i_res, object i_info)
        {
            if (i_res == CallbackResult.Error)
            {
                Debug.Log("Permissions denied " + i_info);
                return;
            }

            SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoShare(m_photoCapturedTexture, "Soccer Hero", "Una splendida partita!", this.OnPhotoUploaded);
        }
        
        /// <summary>
        /// The upload has been performed.
        /// </summary>
        /// <param name="i_network">Network in which perform the operation.</param>
        /// <param name="i_res">Logic result of the operation.</param>
        /// <param name="i_info">Extra information for the operation.</param>
        private void OnPhotoUploaded(SocialNetwork i_network, CallbackResult i_res, object i_info)
        {
            if (i_res == CallbackResult.Error)
            {
                Debug.Log("Error on FacebookPhotoShare: " + i_info);
                return;
            }
            
            // A successful upload returns the photo id as its info, and that id is passed to
            // FacebookPhotoInfo.
            SocialManager.Instance.GetSocial<FacebookSocial>(SocialNetwork.Facebook).FacebookPhotoInfo(i_info as string, this.OnPhotoInfoGetted);
        }

        /// <summary>
        /// Called when the info of the photo is already got.
        /// </summary>
        /// <param name="i_network">Network in which perform the operation.</param>
        /// <param name="i_res">Logic result of the operation.</param>
        /// <param name="i_info">Extra information for the operation.</param>
        private void OnPhotoInfoGetted(SocialNetwork i_network, CallbackResult i_res, object i_info)
        {
            if (i_res == CallbackResult.Error)
            {
                Debug.Log("Error on FacebookPhotoInfo: " + i_info);
            }
        }

        /// <summary>
        /// Called when the challange button is pressed.
        /// </summary>
        public void OnChallengePressed()
        {
            // The challenge always goes to the first profile, the one shown when the spin stops.
            MultiplayerController.Instance.CreateMatch(
                0,
                opponentProfiles[0], 
                null);
            UIController.Menu.UndoContents();
        }
    }
}
