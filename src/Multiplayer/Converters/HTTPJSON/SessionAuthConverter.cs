/*
 * Builds the authentication request and turns its reply into a Player and a SessionAuth; it also
 * decodes lists of ServerPlayer rows. Decode reads only the first row. It replaces both ref
 * arguments with new objects only when that row decodes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class SessionAuthConverter
    {

        public static ConverterError Encode(Player player, SessionAuth auth, ref HttpJSONProtocolData protocolData)
        {
            // Neither player nor auth is read; the request is just the URL from
            // Utils.UrlEncoding.Auth().
            protocolData.Clear();

            protocolData.url = Utils.UrlEncoding.Auth();

            return ConverterError.NoError;
        }

        public static ConverterError Decode(Data.BaseJson baseJson, ref Player player, ref SessionAuth auth)
        {
            // baseJson.valid is not checked here; a non-empty rows list is enough. On any failure,
            // player and auth keep their old values.
            if (baseJson.rows != null && baseJson.rows.Count > 0)
            {
                ServerPlayer serverPlayer = Utils.DecodePlayerObject(baseJson.rows[0] as Dictionary<string, object>);

                if (serverPlayer != null)
                {
                    player = new Player(serverPlayer);
                    // The previous auth object is passed into the constructor of the new one.
                    auth = new SessionAuth(0, serverPlayer.id, auth);

                    return ConverterError.NoError;
                }
            }

            return ConverterError.CannotConvert;
        }

        public static ConverterError DecodePlayersList(Data.BaseJson baseJson, ref List<ServerPlayer> serverPlayers)
        {
            serverPlayers.Clear();

            // Only valid is checked before the rows are read, and rows that fail to decode are
            // skipped.
            if (baseJson.valid)
            {
                for (int i = 0; i < baseJson.rows.Count; ++i)
                {
                    Dictionary<string, object> objectData = baseJson.rows[i] as Dictionary<string, object>;
                    ServerPlayer importedPlayer = Utils.DecodePlayerObject(objectData);
                    if (importedPlayer != null)
                    {
                        serverPlayers.Add(importedPlayer);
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
