namespace SocialLib {
    /*
     *	\param i_result			result type (success or error)
     *	\param i_info           passed info from routines(String, viceversa
     *                          and numeric values when not error
     *                          when error may contain error ID + error message String
     */
    public delegate void SocialManagerCallback(SocialNetwork i_network, CallbackResult i_result, object i_info);
}

namespace SocialLib {
    /// <summary>
    /// Hands out the one social layer of each network.
    /// </summary>
    public class SocialManager {

        static SocialManager _instance = null;

        private System.Collections.Generic.Dictionary<SocialNetwork, object> socials = new System.Collections.Generic.Dictionary<SocialNetwork, object>();

        public static SocialManager Instance {
            get {
                if (_instance == null) {
                    _instance = new SocialManager();
                    _instance.socials[SocialNetwork.Facebook] = new FacebookSocial();
                }
                return _instance;
            }
        }

        public T GetSocial<T>(SocialNetwork i_network) where T : class {
            object social;
            return socials.TryGetValue(i_network, out social) ? social as T : null;
        }
    }
}
