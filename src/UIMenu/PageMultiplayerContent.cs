using Multiplayer;
using MiniJSON;

namespace UIMenu
{
    /// <summary>
    /// Multiplayer Page Content
    /// </summary>
    public class PageMultiplayerContent : IMenuContent
    {
        /// <summary>
        /// Releases the page atlas.
        /// </summary>
        protected override void InternalUnLoadTexture()
        {
            // The atlas name must match the one InternalLoadTexture loads so the same content is
            // freed.
            AtlasLoader.UnloadContent ("PageMultiplayerContent");
        }

        //
        //Loads the page atlas
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageMultiplayerContent", OnTextureLoadRequestCompleted);
        }

        /// <summary>
        /// Internals the initialize.
        /// </summary>
        protected override void InternalInitialize()
        {
        }

        //
        //Internal start
        protected override void InternalStart()
        {
            // Visibility is handled by InternalActivate and InternalDeactivate toggling the
            // GameObject, not by this flag.
            enabled = true;
        }
        
        /// <summary>
        /// Deallocate Content
        /// </summary>
        public override void Dealloc()
        {
			base.Dealloc();
        }

        /// <summary>
        /// Internals the activate.
        /// </summary>
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Internals the deactivate.
        /// </summary>
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
        }
        
        //
        //Internal initial deactivate
        protected override void InternalInitialDeactivate()
        {
        }
        
        /// <summary>
        /// Registers the menu content unique identifier.
        /// </summary>
        protected override void RegisterMenuContentId()
        {
            // Falls back to a fixed name when none is set; two contents with the same name get the
            // same id.
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageMultiplayerContent";
            }
            // String hashes are not guaranteed stable across runtimes, so this id should not be
            // persisted.
            contentId = contentIdName.GetHashCode();
        }
    }
}
