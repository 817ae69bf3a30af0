using System.Collections.Generic;
using Facebook;

namespace SocialLib {
    /// <summary>
    /// The Facebook layer over the SDK: login and the signed-in user's data.
    /// </summary>
    public class FacebookSocial {

        public const string LOGIN_PERMISSIONS = "public_profile,user_friends";

        private string m_userId = string.Empty;
        private string m_userName = string.Empty;
        private string m_userPictureUrl = string.Empty;

        public bool IsLogged {
            get { return FB.IsLoggedIn; }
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

                m_userId = FB.UserId;
                FB.API("/me?fields=id,name,picture", (i_me) => {
                    Dictionary<string, object> me = i_me.Error == null ? MiniJSON.Json.Deserialize(i_me.Text) as Dictionary<string, object> : null;
                    if (me == null) {
                        Callback(i_callback, CallbackResult.Error, i_me.Error);
                        return;
                    }
                    m_userName = DictionaryTool.GetValueString(me, "name");
                    m_userPictureUrl = DictionaryTool.GetValueString(me, "picture");
                    Callback(i_callback, CallbackResult.Logged, m_userId);
                });
            });
        }

        private void Callback(SocialManagerCallback i_callback, CallbackResult i_result, object i_info) {
            if (i_callback != null) {
                i_callback(SocialNetwork.Facebook, i_result, i_info);
            }
        }
    }
}
