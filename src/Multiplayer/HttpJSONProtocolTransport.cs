/*
 * Sends the JSON request held in protocolData over HTTPS and reports the outcome through one of
 * two callbacks. Send converts protocolData into a library request, attaches Receive to both
 * completion and cancellation, and starts the request on a named coroutine runner. Receive
 * converts the response back into protocolData, sets code and error, then calls the receive
 * callback on success or the error callback otherwise. The running flag allows one request in
 * flight per transport: Send sets it, and it is cleared on a build failure or when Receive runs.
 */
using Multiplayer.Converters.HTTPJSON;

namespace Multiplayer
{
    public class HttpJSONProtocolTransport : ProtocolTransport<HttpJSONProtocolData>
    {
        /// <summary>
        /// Runner id requested from the job manager; every instance of this transport asks for the
        /// same id.
        /// </summary>
        public const string CJM_HTTPS_RUNNER_ID = "HttpJSONProtoTransport";

        private System.Action<ProtocolTransportError> _receiveCallback;
        private System.Action<ProtocolTransportError> _errorCallback;
        private bool running;

        protected override HttpJSONProtocolData CreateProtocolData()
        {
            return new HttpJSONProtocolData();
        }

        public override void Send(System.Action<ProtocolTransportError> receiveCallback, System.Action<ProtocolTransportError> errorCallback)
        {
            // A Send made while a request is in flight does nothing: its callbacks are neither
            // stored nor called, and the earlier callbacks stay in place.
            if (!running)
            {
                running = true;
                _receiveCallback = receiveCallback;
                _errorCallback = errorCallback;

                HTTPLib.HttpsRequest request = new HTTPLib.HttpsRequest(protocolData.url);

                // If the request cannot be built, running is reset before the error callback, so a
                // later Send on this transport is accepted.
                if (HttpLibConverter.ToHttpsRequest(protocolData, ref request) == ConverterError.NoError)
                {
                // The verb in the log comes only from whether the converted request carries a raw
                // body.
                Multiplayer.Utils.WriteLog("Sending request " + (request.RequestData.Raw != null && request.RequestData.Raw.Length > 0 ? "POST " : "GET ") + protocolData.url);
                Multiplayer.Utils.WriteLog(protocolData.requestJson.serialized);

                // Receive is attached to cancellation as well as completion, so a canceled request
                // still clears running and reaches one of the callbacks.
                request.OnCompleted += Receive;
                request.OnCanceled += Receive;
                request.RequestData.Retry = 5;
                request.RequestData.Timeout = 0;
                request.Start(CJM.CoroutineJobManager.Instance.GetRunner(CJM_HTTPS_RUNNER_ID, true, true));
                }
                else
                {
                    running = false;
                    if (_errorCallback != null)
                    {
                        _errorCallback(ProtocolTransportError.MalformedResponse);
                    }
                }
            }
        }

        private void Receive(HTTPLib.HttpsRequest httpsRequest)
        {
            // Cleared first so that a callback may call Send again on this transport.
            running = false;
            Multiplayer.Utils.WriteLog("Receiving response from " + httpsRequest.RequestData.Url);

            // Outcomes: a response without error that converts gives code "200" and NoError; one
            // that does not convert gives "200" plus MalformedResponse; a response with an error
            // gives "500" plus the library's error text; no response gives "500" plus
            // TransportError. code and error are written before each callback, so the callback can
            // read them.
            if (httpsRequest.HasResponse)
            {
                if (!httpsRequest.ResponseData.HasError)
                {
                    if (HttpLibConverter.FromHttpRequest(httpsRequest, ref protocolData) == ConverterError.NoError)
                    {
                        Multiplayer.Utils.WriteLog("Response success, body: ");
                        Multiplayer.Utils.WriteLog(protocolData.responseJson.serialized);

                        // set the JsonProtocolData errors ONLY through this mechanism and nowhere else
                        protocolData.code = "200";

                        // got a response, is well formed, callback
                        _receiveCallback(ProtocolTransportError.NoError);
                    }
                    else
                    {
                        Multiplayer.Utils.WriteLog("Response error " + ProtocolTransportError.MalformedResponse + ", body: ");
                        Multiplayer.Utils.WriteLog(protocolData.responseJson.serialized);

                        // set the JsonProtocolData errors ONLY through this mechanism and nowhere else
                        protocolData.code = "200";
                        protocolData.error = ProtocolTransportError.MalformedResponse.ToString();

                        // got a response but is not well formed : server or transport issue, error callback
                        _errorCallback(ProtocolTransportError.MalformedResponse);
                    }
                }
                else
                {
                    Multiplayer.Utils.WriteLog("Response error " + ProtocolTransportError.TransportError.ToString() + ", error: " + httpsRequest.ResponseData.Error);

                    // set the JsonProtocolData errors ONLY through this mechanism and nowhere else
                    protocolData.code = "500";
                    protocolData.error = httpsRequest.ResponseData.Error;

                    _errorCallback(ProtocolTransportError.TransportError);
                }
            }
            else
            {
                Multiplayer.Utils.WriteLog("Response error " + ProtocolTransportError.TransportError.ToString() + ", error: job killed, timeout or major https_lib error");

                // set the JsonProtocolData errors ONLY through this mechanism and nowhere else
                protocolData.code = "500";
                protocolData.error = ProtocolTransportError.TransportError.ToString();

                _errorCallback(ProtocolTransportError.TransportError);
            }
        }
    }
}
