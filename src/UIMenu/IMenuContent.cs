using UnityEngine;

namespace UIMenu
{
    /// <summary>
    /// Base of every menu screen (despite the name, a MonoBehaviour). On Awake a content takes its
    /// id, registers with UIController.Menu, initialises once and hides itself; from then on the
    /// menu shows and hides it through Activate/Deactivate, which run the Internal* hooks.
    /// </summary>
    public abstract class IMenuContent : MonoBehaviour
    {
        [SerializeField]
        protected string contentIdName = string.Empty;

        /// <summary>
        /// contentIdName.GetHashCode(): valid for this process only, so never persisted.
        /// </summary>
        protected int contentId;

        bool shown;
        bool waitingTexture;

        public int ContentId { get { return contentId; } }
        public string ContentIdName { get { return contentIdName; } }
        public bool IsShown { get { return shown; } }

        #region Unity messages

        void Awake()
        {
            RegisterMenuContentId();
            UIController.Menu.RegisterMenuContent(this);
            InternalInitialize();
            // Every content starts hidden; the hook runs after the object is off.
            gameObject.SetActive(false);
            InternalInitialDeactivate();
        }

        void Start()
        {
            InternalStart();
        }

        #endregion

        #region Menu API

        /// <summary>
        /// Shows the content: loads its atlas when the condition asks for it, and activates it once
        /// the atlas is ready (OnTextureLoadRequestCompleted).
        /// </summary>
        public void Activate()
        {
            if (shown) return;
            shown = true;
            if (InternalLoadTextureCondition())
            {
                waitingTexture = true;
                InternalLoadTexture();
            }
            else
            {
                InternalActivate();
            }
        }

        public void Deactivate()
        {
            if (!shown) return;
            shown = false;
            waitingTexture = false;
            InternalPreAnimationExit();
            InternalDeactivate();
            InternalUnLoadTexture();
        }

        public virtual void Dealloc() { }

        public virtual void ActivateInteractions() { }
        public virtual void DeactivateInteractions() { }

        #endregion

        #region Hooks

        /// <summary>
        /// Default id: the class name. Contents override it to name their own default.
        /// </summary>
        protected virtual void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = GetType().Name;
            }
            contentId = contentIdName.GetHashCode();
        }

        protected virtual void InternalInitialize() { }
        protected virtual void InternalStart() { }
        protected virtual void InternalActivate() { gameObject.SetActive(true); }
        protected virtual void InternalDeactivate() { gameObject.SetActive(false); }
        protected virtual void InternalInitialDeactivate() { }
        protected virtual void InternalPreAnimationExit() { }

        /// <summary>
        /// A content with no atlas of its own is ready at once.
        /// </summary>
        protected virtual void InternalLoadTexture() { OnTextureLoadRequestCompleted(); }
        protected virtual void InternalUnLoadTexture() { }
        protected virtual bool InternalLoadTextureCondition() { return true; }

        /// <summary>
        /// AtlasLoader callback: activates the content if it is still waiting to be shown.
        /// </summary>
        protected void OnTextureLoadRequestCompleted()
        {
            if (!waitingTexture) return;
            waitingTexture = false;
            InternalActivate();
        }

        #endregion

        protected void PlayClick()
        {
            GameFXManager.Instance.PlayButtonClick();
        }
    }
}
