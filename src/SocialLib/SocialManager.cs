namespace SocialLib {
    /*
     *	\param i_result			result type (success or error)
     *	\param i_info           passed info from routines(String, viceversa
     *                          and numeric values when not error
     *                          when error may contain error ID + error message String
     */
    public delegate void SocialManagerCallback(SocialNetwork i_network, CallbackResult i_result, object i_info);
}
