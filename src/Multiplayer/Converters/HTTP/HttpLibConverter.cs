/*
 * Converts between a generic HTTP protocol data object and an HTTPLib HttpsRequest, in both
 * directions. ToHttpsRequest copies the URL and every header value onto the request, adds a JSON
 * content type and uses the first JSON value as a UTF-8 body. FromHttpRequest copies a successful
 * response body back as text, with status 200.
 */
using System;
using HTTPLib;
using System.Collections.Generic;
using System.Text;

namespace Multiplayer.Converters.HTTP {
    
    public static class HttpLibConverter {
        
        public static ConverterError ToHttpsRequest(HttpProtocolData protocolData, ref HttpsRequest httpsRequest) {
            // Url Data
            httpsRequest.RequestData.Url = protocolData.Url;
            // Header Data
            List<HttpProtocolData.HttpRequestData.Value>.Enumerator valuesEnum = protocolData.RequestData.GetValues (HttpProtocolData.HttpRequestData.ValueType.HEADER);
            while(valuesEnum.MoveNext()) {
                httpsRequest.RequestData.Headers.AddHeader(valuesEnum.Current.field, valuesEnum.Current.value);
            }
            valuesEnum.Dispose();
            // Added after the caller's headers on every request, whether or not a body follows.
            httpsRequest.RequestData.Headers.AddHeader("Content-Type", "application/json");
            // Body Data
            valuesEnum = protocolData.RequestData.GetValues (HttpProtocolData.HttpRequestData.ValueType.JSON);
            // The break means only the first JSON value becomes the body; with no JSON values, Raw
            // keeps whatever it held before.
            while(valuesEnum.MoveNext()) {
                UTF8Encoding encoder = new UTF8Encoding();
                httpsRequest.RequestData.Raw = encoder.GetBytes(valuesEnum.Current.value);
                break;
            }
            valuesEnum.Dispose();
            return ConverterError.NoError;
        }
        
        public static ConverterError FromHttpRequest(HttpsRequest httpsRequest, ref HttpProtocolData protocolData) {
            // With no response, or a response flagged as an error, protocolData is left untouched
            // and CannotConvert is returned.
            if (httpsRequest.HasResponse && !httpsRequest.ResponseData.HasError) {
                UTF8Encoding encoder = new UTF8Encoding();
                protocolData.SetResponseData(200, httpsRequest.ResponseData.Error, encoder.GetString(httpsRequest.ResponseData.Data));
                return ConverterError.NoError;
            }
            return ConverterError.CannotConvert;
        }
        
    }

}
