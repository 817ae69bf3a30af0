/*
 * Listens to the API response broadcast after Register is called. For each response carrying an
 * error, it logs the error and shows a connection-error popup. It then re-enables UI colliders and
 * hides the content keyed by the MultiplayerRefreshDataMC hash. The popup's OK button returns the
 * menu to the match selector. Unregister, also run by the finalizer, detaches the handler. A
 * second overload takes a command-error enum and a message, shows the same popup and logs most
 * error kinds.
 */
using UnityEngine;
using Multiplayer;

namespace calveTec.Multiplayer
{
    /// <summary>
    /// Handle global errors.
    /// </summary>
    public class MultiplayerConnectionErrorHandler
    {
        /// <summary>
        /// Register the listener within the multiplayer event.
        /// </summary>
        public void Register()
        {
            // Removing before adding keeps a single subscription when Register is called
            // repeatedly, so each error is handled once rather than once per call.
            APICommand.OnAPIResponseBroadcast -= ErrorMessageHandler;
            APICommand.OnAPIResponseBroadcast += ErrorMessageHandler;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="MultiplayerConnectionErrorHandler"/> class.
        /// </summary>
        ~MultiplayerConnectionErrorHandler()
        {
            // Finalizers run on the garbage collector's schedule, so call Unregister directly when
            // the handler must stop at a known moment.
            Unregister();
        }

        /// <summary>
        /// Unregister the listener within the multiplayer event.
        /// </summary>
        public void Unregister()
        {
            // Removing a handler that was never added leaves the event unchanged, so extra calls
            // have no effect.
            APICommand.OnAPIResponseBroadcast -= ErrorMessageHandler;
        }

        /// <summary>
        /// Handler for error.
        /// </summary>
        /// <param name="response">The response that contains the error.</param>
        private void ErrorMessageHandler(MultiplayerResponse<object> response)
        {
            // Responses without errors are broadcast here too; only those whose error type differs
            // from NoError trigger the popup.
            if (response.error.errorType != ErrorType.NoError)
            {
                Debug.Log(response.error);
                ConnectionLostPopup();
                UIController.Menu.EnableUIColliders();
                UIController.Menu.HideContents("MultiplayerRefreshDataMC".GetHashCode());
            }
        }

        /// <summary>
        /// Error message handler.
        /// </summary>
        /// <param name="i_retriveErrorEnum">The type of error.</param>
        /// <param name="i_errorString">The error itself.</param>
        private void ErrorMessageHandler(MultiplayerCommandError i_retriveErrorEnum, string i_errorString)
        {
            // The popup appears for every error kind. TransportError, and any value not listed
            // below, is not logged.
            ConnectionLostPopup();

            switch (i_retriveErrorEnum)
            {
                case MultiplayerCommandError.TransportError:
                    break;
                case MultiplayerCommandError.ProtocolError:
                    Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
                    break;
                case MultiplayerCommandError.MalformedResponse:
                    Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
                    break;
                case MultiplayerCommandError.EncodingError:
                    Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
                    break;
                case MultiplayerCommandError.DecodingError:
                    Debug.Log("Profile retrive error: " + i_retriveErrorEnum + " - " + i_errorString);
                    break;
            }
            
            UIController.Menu.EnableUIColliders();
        }

        /// <summary>
        /// Shows a popup 
        /// </summary>
        private void ConnectionLostPopup()
        {
            // The popup is chosen by the hash of its menu name; only the yes button is enabled,
            // and it calls OnExitMultiplayer.
            UIController.Menu.ShowPopup("PopupContentChooseWithIconMenu".GetHashCode(),
                new UIMenu.PopupMessageChooseWithIconParam()
                {
                    atlasName = "StatNavAtlas_350",
                    iconName = "bt_switch_nat",
                    message = LanguageLabelManager.Instance().GetText("Multiplayer-ConnectionErrorTitle"),
                    labelName = LanguageLabelManager.Instance().GetText("Multiplayer-ConnectionErrorMessage"),
                    callBackYes = OnExitMultiplayer,
                    yesEnabled = true,
                    yesLabel = LanguageLabelManager.Instance().GetText("OkMessage"),
                    disableLittleIcon = true
                });
        }

        /// <summary>
        /// Handler of on exit multiplayer
        /// </summary>
        private void OnExitMultiplayer()
        {
            // Hides every shown content and opens the match selector.
            UIController.Menu.ShowContentsAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfMatchSelector);
        }
    }
}
