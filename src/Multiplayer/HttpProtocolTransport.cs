/*
 * Sends the request in an HttpProtocolData over HTTPS and reports back through a receive or error
 * callback, allowing one request in flight per transport. Unlike the JSON transport, it does not
 * check the result of building the request and decides success only from converting the response
 * into protocolData.
 */
using Multiplayer.Converters.HTTP;

namespace Multiplayer
{
    public class HttpProtocolTransport : ProtocolTransport<HttpProtocolData>
    {
        public const string CJM_HTTPS_RUNNER_ID = "HttpProtoTransport";

        private System.Action<ProtocolTransportError>	_receiveCallback;
        private System.Action<ProtocolTransportError>	_errorCallback;
        private bool running;

        protected override HttpProtocolData CreateProtocolData()
        {
            return new HttpProtocolData();
        }

        public override void Send(System.Action<ProtocolTransportError> receiveCallback, System.Action<ProtocolTransportError> errorCallback)
        {
            // Calls made while running are dropped without storing their callbacks.
            if(!running)
            {
                running = true;
                _receiveCallback = receiveCallback;
                _errorCallback = errorCallback;

                HTTPLib.HttpsRequest request = new HTTPLib.HttpsRequest(protocolData.Url);

                HttpLibConverter.ToHttpsRequest(protocolData, ref request);

                request.OnCompleted += Receive;
                request.OnCanceled += Receive;
                request.Start(CJM.CoroutineJobManager.Instance.GetRunner(CJM_HTTPS_RUNNER_ID, true, true));
            }
        }

        private void Receive(HTTPLib.HttpsRequest httpsRequest)
        {
            // Cleared before the callbacks so they may start another Send.
            running = false;

            ConverterError error = HttpLibConverter.FromHttpRequest(httpsRequest, ref protocolData);

            // Any converter error is reported as TransportError; a callback passed as null is
            // skipped.
            if(error == ConverterError.NoError)
            {
                if(_receiveCallback != null)
                {
                    _receiveCallback(ProtocolTransportError.NoError);
                }
            }
            else
            {
                if(_errorCallback != null)
                {
                    _errorCallback(ProtocolTransportError.TransportError);
                }
            }
        }
    }
}
