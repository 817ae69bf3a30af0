/*
 * Keeps a Google client identifier for Play sign-in on iOS as a compile-time string constant.
 */
namespace StaticConf {
    public static class Achievements {
        public const string googlePlayIosKey = "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com";
    }
}
