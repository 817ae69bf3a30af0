/*
 * Turns profile requests into HttpJSONProtocolData and server replies into lists of ServerProfile.
 * Each encoder first clears the protocol data passed in. It then sets the url through
 * Utils.UrlEncoding; for a sync it also sets a request body built by Utils.EncodeProfileObject.
 * Every encoder returns NoError. The decoder reads the rows of an already parsed Data.BaseJson and
 * converts each row with Utils.DecodeProfileObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class ProfileEncoding
    {
        public static ConverterError EncodeGetRandomProfiles(Profile profile, ref HttpJSONProtocolData protocolData)
        {
            protocolData.Clear();

            // A null profile gives a null id, and that null is passed on to the URL builder as it
            // is.
            var playerId = (profile != null) ? profile.serverId : null;

            protocolData.url = Utils.UrlEncoding.QueryRandomProfiles(playerId);

            return ConverterError.NoError;
        }

        public static ConverterError EncodeGetProfiles(SessionAuth auth, Player player, Profile profile, ref HttpJSONProtocolData protocolData)
        {
            protocolData.Clear();

            // With a valid session, the request is keyed by the session's player id. The profile
            // id is added only when the profile is server-compliant.
            if (auth != null && auth.valid)
            {
                protocolData.url = Utils.UrlEncoding.RetrieveProfiles(
                    auth.playerId,
                    (profile != null && profile.serverCompliant) ? profile.serverId : null);
            }
            else
            {
                // Without a valid session, a non-null player always supplies its own facebookId,
                // even when that is null. The session's facebookId is used only when player is
                // null and the auth is not anonymous.
                protocolData.url = Utils.UrlEncoding.QueryProfiles(
                    (player != null && player.serverCompliant) ? player.serverId : null,
                    (player != null ) ? player.facebookId : ( (auth != null && !auth.anonymous) ? auth.facebookId : null),
                    (profile != null) ? profile.serverId : null);
            }

            return ConverterError.NoError;
        }

        public static ConverterError EncodeSyncProfile(SessionAuth auth, ServerProfile serverProfile, ref HttpJSONProtocolData protocolData)
        {
            protocolData.Clear();
            
            // A compliant profile already has a server id, so that id goes into the URL; otherwise
            // only the player id is sent. Both auth and serverProfile must be non-null.
            if (serverProfile.compliant)
            {
                protocolData.url = Utils.UrlEncoding.SyncProfile(auth.playerId, serverProfile.id);
            }
            else
            {
                protocolData.url = Utils.UrlEncoding.SyncProfile(auth.playerId);
            }
            
            protocolData.requestJson.deserialized = Utils.EncodeProfileObject(serverProfile);
            
            return ConverterError.NoError;
        }
    }

    public static class ProfileDecoding
    {

        public static ConverterError DecodeProfilesList(Data.BaseJson baseJson, ref List<ServerProfile> serverProfiles)
        {
            // The list is cleared first, so on CannotConvert the caller gets an empty list rather
            // than stale entries.
            serverProfiles.Clear();

            if (baseJson.valid && baseJson.rows != null)
            {
                for (int i = 0; i < baseJson.rows.Count; ++i)
                {
                    Dictionary<string, object> objectData = baseJson.rows[i] as Dictionary<string, object>;
                    ServerProfile importedProfile = Utils.DecodeProfileObject(objectData);
                    // Rows that fail to decode are dropped without notice, so the result can be
                    // shorter than rows. An empty rows list still returns NoError.
                    if (importedProfile != null)
                    {
                        serverProfiles.Add(importedProfile);
                    }
                }
                return ConverterError.NoError;
            }
            else
            {
                return ConverterError.CannotConvert;
            }
        }
    }
}
