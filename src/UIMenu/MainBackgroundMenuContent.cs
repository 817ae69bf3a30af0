/*
 * Loads and unloads the background's atlas through AtlasLoader under one content name, passing
 * OnTextureLoadRequestCompleted to report when loading finishes.
 */
namespace UIMenu
{
    /// <summary>
    /// The menus' background picture.
    /// </summary>
    public class MainBackgroundMenuContent : IMenuContent
    {
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("MainBackgroundMenuContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalUnLoadTexture()
        {
            // The name must match the one loaded above.
            AtlasLoader.UnloadContent("MainBackgroundMenuContent");
        }
    }
}
