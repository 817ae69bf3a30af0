/*
 * Generic form of the list decoders. It copies a generic reply's response, pagination and error
 * into a new typed reply, then turns each record dictionary into a server object and that into a
 * local object, using two delegates the caller supplies.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTPJSON {

    public static class ObjectDecoding {

        public static ConverterError DecodeObjectList<TLocalObj, TServerObj>(MultiplayerResponse<object> baseResponse, ref MultiplayerResponse<TLocalObj> response, Func<Dictionary<string, object>, TServerObj> objectConverterDelegate, Func<TServerObj, TLocalObj> objectCreatorDelegate) where TLocalObj : LocalObject<TServerObj> where TServerObj : ServerObject<TServerObj>{
            response = new MultiplayerResponse<TLocalObj>(baseResponse.response, baseResponse.pagination, baseResponse.error);
            for (int i = 0; i < baseResponse.records.Count; i++) {
                // A record that is not a Dictionary<string, object> reaches the converter as null.
                Dictionary<string, object> jsonProfile = baseResponse.records[i] as Dictionary<string, object>;
                TServerObj serverProfile = objectConverterDelegate (jsonProfile);
                // Server objects that come back null are skipped, so the creator delegate never
                // receives null.
                if (serverProfile != null) {
                    TLocalObj profile = objectCreatorDelegate (serverProfile);
                    response.records.Add(profile);
                }
            }
            return ConverterError.NoError;
        }

    }
}
