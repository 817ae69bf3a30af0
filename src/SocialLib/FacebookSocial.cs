using System.Collections.Generic;
using System.Globalization;
using Facebook;
using UnityEngine;

namespace SocialLib {
    /// <summary>
    /// The Facebook layer over the SDK: login, the signed-in user's data and picture, friends,
    /// permissions, app requests and photo sharing.
    /// </summary>
    public class FacebookSocial {

        public const string LOGIN_PERMISSIONS = "public_profile,user_friends";

        private string m_userId = string.Empty;
        private string m_userName = string.Empty;
        private string m_userPictureUrl = string.Empty;
        private bool m_hasDownloadedUserData;
        private Texture2D m_userProfilePicture;
        private bool m_friendListAvailable;
        private List<FacebookFriendInfo> m_friendsInfo = new List<FacebookFriendInfo>();
        private List<string> m_permissions = new List<string>();

        public bool IsLogged {
            get { return FB.IsLoggedIn; }
        }

        public bool HasDownloadedUserData {
            get { return m_hasDownloadedUserData; }
        }

        public string facebookUserID {
            get { return m_userId; }
        }

        public string facebookUserName {
            get { return m_userName; }
        }

        public string facebookAccessToken {
            get { return FB.AccessToken; }
        }

        public string UserPictureUrl {
            get { return m_userPictureUrl; }
        }

        /// <summary>
        /// The user's own picture, once FacebookGetProfilePictureTexture has loaded it.
        /// </summary>
        public Texture2D facebookUserProfilePicture {
            get { return m_userProfilePicture; }
        }

        public bool isFriendListAvailable {
            get { return m_friendListAvailable; }
        }

        public List<FacebookFriendInfo> FriendsInfo {
            get { return m_friendsInfo; }
        }

        /*
         *  Initialises the SDK when needed, logs in and downloads the user's data.
         *  The callback gets Logged, NotLogged (the user declined) or Error.
         */
        public void Login(SocialManagerCallback i_callback) {
            if (!FB.IsInitialized) {
                FB.Init(() => Login(i_callback));
                return;
            }

            FB.Login(LOGIN_PERMISSIONS, (i_result) => {
                if (!FB.IsLoggedIn) {
                    Callback(i_callback, CallbackResult.NotLogged, i_result.Error);
                    return;
                }

                ReadPermissions(i_result);
                FacebookUserDataRequest(i_callback);
            });
        }

        /*
         *  Downloads the signed-in user's id, name and picture url.
         *  The callback gets Logged with the user id, or Error.
         */
        public void FacebookUserDataRequest(SocialManagerCallback i_callback) {
            m_userId = FB.UserId;
            FB.API("/me?fields=id,name,picture", (i_me) => {
                Dictionary<string, object> me = ParseObject(i_me);
                if (me == null) {
                    Callback(i_callback, CallbackResult.Error, i_me.Error);
                    return;
                }
                m_userName = DictionaryTool.GetValueString(me, "name");
                m_userPictureUrl = DictionaryTool.GetValueString(me, "picture");
                m_hasDownloadedUserData = true;
                Callback(i_callback, CallbackResult.Logged, m_userId);
            });
        }

        /*
         *  Loads the picture of a user ("me" or an id) as a texture of the asked size (0 = the
         *  size of the type). The callback gets PhotoLoaded with the Texture2D, or Error.
         *  The user's own picture is kept in facebookUserProfilePicture.
         */
        public void FacebookGetProfilePictureTexture(string i_userId, FacebookProfilePictureTypeEnum i_type, uint i_width, uint i_height, SocialManagerCallback i_callback) {
            string query = "/" + i_userId + "/picture?redirect=false";
            if (i_type != FacebookProfilePictureTypeEnum.DEFAULT) {
                query += "&type=" + i_type.ToString().ToLowerInvariant();
            }
            if (i_width > 0) {
                query += "&width=" + i_width.ToString(CultureInfo.InvariantCulture);
            }
            if (i_height > 0) {
                query += "&height=" + i_height.ToString(CultureInfo.InvariantCulture);
            }

            FB.API(query, (i_result) => {
                Dictionary<string, object> picture = ParseObject(i_result);
                Dictionary<string, object> data = picture != null ? DictionaryTool.GetValue(picture, "data") as Dictionary<string, object> : null;
                if (data == null) {
                    Callback(i_callback, CallbackResult.Error, i_result.Error);
                    return;
                }
                Texture2D texture = new Texture2D(System.Convert.ToInt32(DictionaryTool.GetValue(data, "width", 0)), System.Convert.ToInt32(DictionaryTool.GetValue(data, "height", 0)));
                if (i_userId == "me" || i_userId == m_userId) {
                    m_userProfilePicture = texture;
                }
                Callback(i_callback, CallbackResult.PhotoLoaded, texture);
            });
        }

        /*
         *  Downloads the friends into FriendsInfo. The callback gets APISend, or Error.
         */
        public void FacebookGetFriendsList(SocialManagerCallback i_callback) {
            FB.API("/me/friends?fields=id,name,picture", (i_result) => {
                Dictionary<string, object> friends = ParseObject(i_result);
                List<object> data = friends != null ? DictionaryTool.GetValue(friends, "data") as List<object> : null;
                if (data == null) {
                    Callback(i_callback, CallbackResult.Error, i_result.Error);
                    return;
                }
                m_friendsInfo = new List<FacebookFriendInfo>();
                foreach (object item in data) {
                    Dictionary<string, object> friend = item as Dictionary<string, object>;
                    m_friendsInfo.Add(new FacebookFriendInfo(DictionaryTool.GetValueString(friend, "id"), DictionaryTool.GetValueString(friend, "name"), DictionaryTool.GetValueString(friend, "picture")));
                }
                m_friendListAvailable = true;
                Callback(i_callback, CallbackResult.APISend, m_friendsInfo);
            });
        }

        public bool FacebookHasPermission(string i_permission) {
            return m_permissions.Contains(i_permission);
        }

        /*
         *  Asks the user for a permission. The callback gets Logged when it is granted, or Error.
         */
        public void FacebookPermissionsRequest(string i_permission, SocialManagerCallback i_callback) {
            FB.Login(i_permission, (i_result) => {
                ReadPermissions(i_result);
                if (FacebookHasPermission(i_permission)) {
                    Callback(i_callback, CallbackResult.Logged, i_permission);
                } else {
                    Callback(i_callback, CallbackResult.Error, i_result.Error ?? "permission " + i_permission + " not granted");
                }
            });
        }

        /*
         *  Posts a picture with a caption on the user's photos. The callback gets PhotoShared
         *  with the photo id, or Error.
         */
        public void FacebookPhotoShare(Texture2D i_photo, string i_title, string i_caption, SocialManagerCallback i_callback) {
            Dictionary<string, object> form = new Dictionary<string, object>();
            form["name"] = i_title;
            form["message"] = i_caption;
            form["width"] = i_photo.width;
            form["height"] = i_photo.height;
            FB.API("/me/photos", form, (i_result) => {
                Dictionary<string, object> photo = ParseObject(i_result);
                if (photo == null) {
                    Callback(i_callback, CallbackResult.Error, i_result.Error);
                    return;
                }
                Callback(i_callback, CallbackResult.PhotoShared, DictionaryTool.GetValueString(photo, "id"));
            });
        }

        /*
         *  Downloads the data of a shared photo. The callback gets PhotoInfoGetted with the
         *  photo's fields, or Error.
         */
        public void FacebookPhotoInfo(string i_photoId, SocialManagerCallback i_callback) {
            FB.API("/" + i_photoId, (i_result) => {
                Dictionary<string, object> photo = ParseObject(i_result);
                if (photo == null) {
                    Callback(i_callback, CallbackResult.Error, i_result.Error);
                    return;
                }
                Callback(i_callback, CallbackResult.PhotoInfoGetted, photo);
            });
        }

        /*
         *  Sends an app request to the given friends (null: the user picks them). The callback
         *  gets RequestSent with the request id, or Error.
         */
        public void FacebookAppRequest(string i_message, string i_title, string i_data, string[] i_to, SocialManagerCallback i_callback) {
            FB.AppRequest(i_message, i_to, i_data, i_title, (i_result) => {
                Dictionary<string, object> request = ParseObject(i_result);
                if (request == null) {
                    Callback(i_callback, CallbackResult.Error, i_result.Error);
                    return;
                }
                Callback(i_callback, CallbackResult.RequestSent, DictionaryTool.GetValueString(request, "request"));
            });
        }

        private void ReadPermissions(FBResult i_result) {
            Dictionary<string, object> login = ParseObject(i_result);
            List<object> granted = login != null ? DictionaryTool.GetValue(login, "granted_permissions") as List<object> : null;
            if (granted != null) {
                m_permissions = granted.ConvertAll(p => p as string);
            }
        }

        private Dictionary<string, object> ParseObject(FBResult i_result) {
            return i_result.Error == null ? MiniJSON.Json.Deserialize(i_result.Text) as Dictionary<string, object> : null;
        }

        private void Callback(SocialManagerCallback i_callback, CallbackResult i_result, object i_info) {
            if (i_callback != null) {
                i_callback(SocialNetwork.Facebook, i_result, i_info);
            }
        }
    }
}
