/*
 * Keeps the latest list of multiplayer characters for one account and refreshes it by sending list
 * or upload commands through the connector. Retrieve and Upload both route the reply into
 * HandleOnPlayersListUpdate, which swaps in the new list and raises OnPlayersListRetrieved. Index
 * lookups return null outside the current list, so MainCharacter stays null until a non-empty list
 * arrives.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer
{
    public class CharactersList
    {
        // constants
        const int MAIN_CHARACTER_INDEX = 0;

        // fields
        private AccountCredentials _credentials;
        private List<MultiplayerCharacter> _characters;

        // references
        private MultiplayerConnector _connector;


        public CharactersList(AccountCredentials credentials, MultiplayerConnector connector)
        {
            _connector = connector;
            _credentials = credentials;
            _characters = new List<MultiplayerCharacter>();
            
            // The connector is initialized here if needed, so commands can be sent straight after
            // construction.
            if (_connector.Initialized == false)
            {
                _connector.Init();
            }
        }

        public event Action<List<MultiplayerCharacter>> OnPlayersListRetrieved;

        public void Retrieve(Action<List<MultiplayerCharacter>> onPlayersList = null)
        {
            PlayersListCommand command = new PlayersListCommand(_credentials);
            // Registered before the caller's callback, so the stored list is already updated when
            // that callback runs.
            command.OnPlayersListUpdate += HandleOnPlayersListUpdate;
            if (onPlayersList != null)
                command.OnPlayersListUpdate += onPlayersList;
            _connector.GetPlayers(command);
        }

        public void Upload(MultiplayerCharacter player, Action<List<MultiplayerCharacter>> onPlayersList = null)
        {
            UploadPlayerCommand command = new UploadPlayerCommand(player);
            command.OnUploadPlayer += HandleOnPlayersListUpdate;
            if (onPlayersList != null)
                command.OnUploadPlayer += onPlayersList;
            _connector.UploadPlayer(command);
        }

        void HandleOnPlayersListUpdate(List<MultiplayerCharacter> players)
        {
            // The received list replaces the old one by reference, and an upload reply overwrites
            // it the same way.
            _characters = players;
            if (OnPlayersListRetrieved != null)
                OnPlayersListRetrieved(_characters);
        }

        public MultiplayerCharacter GetCharacterByIndex(int index)
        {
            // Negative or too-large indexes return null instead of throwing.
            return (index >= 0 && index < _characters.Count) ? _characters[index] : null;
        }

        public MultiplayerCharacter this[int index]
        {
            get { return GetCharacterByIndex(index); }
        }

        public MultiplayerCharacter MainCharacter
        {
            get { return GetCharacterByIndex(MAIN_CHARACTER_INDEX); }
        }

        public int Count
        {
            get { return _characters.Count; }
        }
    }
}
