namespace SocialLib {
    /*
     *  I = Integer
     *  U = UInt
     * 
     *  When passing Integer number use positive number for succes and negative number for errors
     *  When passing UInt number all passed values are success result 
     */
    public enum CallbackResult {
        /// <summary>
        /// Only Error reports failure. User declines such as NotLogged, RequestCancel and
        /// FeedCancel are ordinary results.
        /// </summary>
        Logged,                 //! User has logged into fb account
        LoggedOut,              //! User has logged out of fb account
        NotLogged,				//! User has decided not to login
        RequestSent,            //! App Request send
        RequestCancel,          //! App Request cancel
        FeedSent,               //! FB Feed send
        FeedCancel,             //! FB Feed cancel
        APISend,                //! FB Graph API send
        PhotoLoaded,            //! Photo data retrieved
        PhotoInfoGetted,        //! Getted Photo info
        PhotoShared,            //! photo is succesfully shared in assigned target
        Error,                  //! A callback error rised e.g: user not logged but try to invite
    }
}
