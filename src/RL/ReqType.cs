namespace RL {
    /// <summary>
    /// Local is 0, so an unset ReqType reads as Local.
    /// </summary>
    public enum ReqType {
        Local,                    //! <Requested Object type Local requests - ordered with specific coding for threads share
        Bundle,                   //! <Requested Object type Bundle requests - ordered with specific coding for threads share
    }
}
