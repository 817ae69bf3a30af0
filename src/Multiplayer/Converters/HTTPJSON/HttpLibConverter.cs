/*
 * Moves HttpJSONProtocolData into an HTTPLib request, and a response back into it, going through
 * the JSON object's own Serialize and Deserialize steps.
 */
using HTTPLib;
using System.Text;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class HttpLibConverter {
        
        public static ConverterError ToHttpsRequest(HttpJSONProtocolData protocolData, ref HttpsRequest httpsRequest) {
            // Url Data
            httpsRequest.RequestData.Url = protocolData.url;
            // Body Data
            if (protocolData.requestJson.HasDeserializedContent) {
                // A request with no deserialized content goes out with no body and still reports
                // NoError; only a failed Serialize yields CannotConvert.
                if (protocolData.requestJson.Serialize()) {
                    httpsRequest.RequestData.Headers.AddHeader("Content-Type", "application/json");
                    UTF8Encoding encoder = new UTF8Encoding();
                    httpsRequest.RequestData.Raw = encoder.GetBytes(protocolData.requestJson.serialized);
                    return ConverterError.NoError;
                }
                return ConverterError.CannotConvert;
            }
            return ConverterError.NoError;
        }
        
        public static ConverterError FromHttpRequest(HttpsRequest httpsRequest, ref HttpJSONProtocolData protocolData) {
            UTF8Encoding encoder = new UTF8Encoding();
            // The code, error and serialized text are written before the deserialize check, so
            // they are set even when CannotConvert is returned.
            protocolData.code = "200";
            protocolData.error = httpsRequest.ResponseData.Error;
            protocolData.responseJson.serialized = encoder.GetString(httpsRequest.ResponseData.Data);
            // An empty body fails here before Deserialize runs.
            if (protocolData.responseJson.HasSerializedContent && protocolData.responseJson.Deserialize()) {
                return ConverterError.NoError;
            }
            return ConverterError.CannotConvert;
        }

    }

}
