/*
 * Builds the request for a profile's match list and decodes match lists from two reply shapes: a
 * BaseJson row list into ServerMatch objects, and a generic reply into Match objects. Both
 * decoders run every row through Utils.DecodeMatchObject and drop rows that come back null.
 */
using System.Collections.Generic;
using HTTPLib;
using Multiplayer.Converters.HTTPJSON.Data;

namespace Multiplayer.Converters.HTTPJSON {
    public static class MatchEncoding {

        public static ConverterError EncodeGetMatches(SessionAuth auth, Profile profile, ref HttpJSONProtocolData protocolData) {
            // Cleared before the auth check, so a failed call still leaves protocolData empty.
            protocolData.Clear();
            if (auth.valid) {
                // Only the URL is set, and the second query argument is null.
                protocolData.url = Utils.UrlEncoding.QueryMatches(profile.serverId, null);
                return ConverterError.NoError;
            }
            return ConverterError.CannotConvert;
        }

    }

    public static class MatchDecoding {

        public static ConverterError DecodeMatchesList(BaseJson baseJson, ref List<ServerMatch> serverMatches) {
            // Cleared up front, so on CannotConvert the caller gets an empty list.
            serverMatches.Clear();
            // valid alone also passes a reply that carries only an error, so rows is checked
            // separately; such a reply yields CannotConvert.
            if (baseJson.valid && baseJson.rows != null) {
                for (int i = 0; i < baseJson.rows.Count; i++) {
                    Dictionary<string, object> jsonMatch = baseJson.rows[i] as Dictionary<string, object>;
                    ServerMatch serverMatch = Utils.DecodeMatchObject(jsonMatch);
                    if (serverMatch != null) {
                        serverMatches.Add(serverMatch);
                    }
                }
                return ConverterError.NoError;
            }
            return ConverterError.CannotConvert;
        }


        public static ConverterError DecodeMatchesList(MultiplayerResponse<object> baseResponse, ref MultiplayerResponse<Match> response) {
            // Same pattern as the row-list overload, except that a new typed reply replaces the
            // ref target and NoError is always returned.
            response = new MultiplayerResponse<Match>(baseResponse.response, baseResponse.pagination, baseResponse.error);
            for (int i = 0; i < baseResponse.records.Count; i++) {
                Dictionary<string, object> jsonProfile = baseResponse.records[i] as Dictionary<string, object>;
                ServerMatch serverMatch = Utils.DecodeMatchObject(jsonProfile);
                if (serverMatch != null) {
                    Match match = new Match(serverMatch);
                    response.records.Add(match);
                }
            }
            return ConverterError.NoError;
        }

    }
   
}
