#define TRACE_ON

using MiniJSON;

namespace Multiplayer {
    /// <summary>
    /// Bit flags at bits 0 and 2 (values 1 and 4); value 2 is unused. Combine with | and test with
    /// &amp;. Without [Flags], ToString on a combination such as 5 prints the number.
    /// </summary>
    public enum CommandOpt {
        BaseCallbackDisabled = 1 << 0,
        AutoDispose = 1 << 2,
    }

    public enum ConverterError {
        NoError,
        CannotConvert,
        WrongSerialization,
    }
	/// <summary>
	/// ErrorType and MultiplayerCommandError list the same members in the same order, and
	/// ProtocolTransportError shares their first four. If values are ever converted by integer
	/// cast, keep these orders identical.
	/// </summary>
	public enum ErrorType {
		NoError,
		TransportError,
		ProtocolError,
		MalformedResponse,
		EncodingError,
		DecodingError,
		NO_ERROR = NoError,
	}

	public enum MultiplayerCommandError {
        NoError,
        TransportError,
		ProtocolError,
		MalformedResponse,
		EncodingError,
	    DecodingError,
    }

    /// <summary>
    /// UNKNOWN (0) is not a playable type, so real types run from 1 to 6. COUNT (7) is one past the
    /// last type, for bounds and array sizes. A new type must take 7 and COUNT must move to 8.
    /// </summary>
    public enum MultiplayerMatchType {
        UNKNOWN     = 0x00,

        TypeMatch   = 0x01,         //Match type
        TypePoints  = 0x02,         //ala original 3 punti versus
        TypeFreekick= 0x03,         //penalties
        TypeBasket  = 0x04,         //basket minigame
        TypeTenpin  = 0x05,             //bowling minigame
        TypeCrossbar = 0x06,             //crossbar challenge minigame

        COUNT = 0x07,
    }

    public enum MultiplayerModeType {
        MATCH       = 0x00,
        TRAINING    = 0x01,
    }

    public static class Options {
        /// <summary>
        /// Buffer sizes and layout versions go together. Profile and match buffers are 32 bytes and
        /// slot buffers 16. Changing a size without raising its version leaves old and new layouts
        /// indistinguishable.
        /// </summary>
        public const int ServerProfileDataByteSize          = 32;   //@WARN Should be synchronized with versioning
        public const int ServerProfileDataVersion           = 1;    //@WARN Should be synchronized with server
        public const int ServerProfileDataBufferVersion     = 1;    //@WARN Should be synchronized with Options

        public const int ServerMatchDataByteSize            = 32;    //@WARN Should be synchronized with versioning
        public const int ServerMatchDataVersion             = 1;    //@WARN Should be synchronized with server
        public const int ServerMatchDataBufferVersion       = 1;    //@WARN Should be synchronized with Options

        public const int ServerSlotDataByteSize            = 16;    //@WARN Should be synchronized with versioning
        public const int ServerSlotDataVersion             = 1;    //@WARN Should be synchronized with server
        public const int ServerSlotDataBufferVersion       = 1;    //@WARN Should be synchronized with Options

        public const string baseUrl                         = "http://api-host.example/api";
        /// <summary>
        /// HH is the 24-hour clock; MM is the month and mm the minutes.
        /// </summary>
        public const string serverDateTimeFormat            = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Pages are numbered from 1, not 0.
        /// </summary>
        public const int DefaultPaginationPage              = 1;
        public const int DefaultPaginationRows              = 10;

        public const int DefaultLeaderboardPaginationRows   = 10;

        public const string oauthUrl                        = "http://api-host.example/oauth2/token";
        public const string oauthClientId                   = "YOUR_OAUTH_CLIENT_ID";
    }

    public enum ProtocolDataType {
        Generic,
        Http,
        HttpJSON,
        Fb,
    }

    public enum ProtocolTransportError {
        NoError,
        TransportError,
        ProtocolError,
        MalformedResponse,
    }

    public enum RequestMethod {
		Get,
        Post,
        POST = Post,
    }

    /// <summary>
    /// ServerMatchStatus and ServerTurnStatus share one numbering. ServerSlotStatus has no RUNNING,
    /// so its RESIGNED is 4 and EXPIRED 5 instead of 5 and 6. Never convert between these enums by
    /// number.
    /// </summary>
    public enum ServerMatchStatus {
        WAITING     = 0x00,     //Match has been created, waiting the approval of the oppontent/referee
        UPDATED     = 0x01,     //Match has been updated from server
        ACTIVE      = 0x02,     //Match has been created, waiting for player input
        CLOSED      = 0x03,     //Match has been finished
        RUNNING     = 0x04,     //Match has been sent to server, waiting for server answer
        RESIGNED    = 0x05,     //Match has been resigned
        EXPIRED     = 0x06,     //Match has been expired
    }

    public enum ServerPlayerStatus {
        Ready       = 0x00,
    }

    /// <summary>
    /// Another separate numbering: ACTIVE is 1 here but 2 in the match, slot and turn statuses.
    /// </summary>
    public enum ServerProfileStatus {
		WAITING     = 0x00,     //Player has been registered
        ACTIVE      = 0x01,     //Player has accepted match
        SPECTATOR   = 0x02,     //Player is spectator
        RESIGNED    = 0x03,     //Player has been resigned
        EXPIRED     = 0x04,     //Player has been expired
	}

    public enum ServerSlotStatus {
        WAITING     = 0x00,     //Slot has been created, waiting the approval of the oppontent/referee
        UPDATED     = 0x01,     //Slot has been updated from server
        ACTIVE      = 0x02,     //Slot has been created, waiting for player input
        CLOSED      = 0x03,     //Slot has been finished
        RESIGNED    = 0x04,     //Slot has been resigned
        EXPIRED     = 0x05,     //Slot has been expired
        EMPTY       = WAITING,  //Slot has been created, not yet joined by its profile
        Undefined   = -1,       //Slot status missing from the server reply
    }

    public enum ServerTurnStatus {
        WAITING     = 0x00,     //Turn has been created, waiting the approval of the oppontent/referee
        UPDATED     = 0x01,     //Turn has been updated from server
        ACTIVE      = 0x02,     //Turn has been created, waiting for player input
        CLOSED      = 0x03,     //Turn has been finished
        RUNNING     = 0x04,     //Turn has been sent to server, waiting for server answer
        RESIGNED    = 0x05,     //Turn has been resigned
        EXPIRED     = 0x06,     //Turn has been expired
        Undefined   = -1,       //Turn status missing from the server reply
    }
}
