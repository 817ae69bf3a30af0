/*
 * Holds one JSON-over-HTTP exchange: the target url, a status code and error text set by the
 * transport, and a request and a response JsonData. Each JsonData keeps a JSON text and a
 * string-keyed dictionary side by side. Serialize turns the dictionary into text and Deserialize
 * parses the text back, so callers fill one form and call the matching method before reading the
 * other. Clear resets everything in place, so one instance can be reused across requests.
 */
using System.Collections.Generic;
using MiniJSON;
namespace Multiplayer
{
    public class HttpJSONProtocolData : ProtocolData
    {
        public string url;
        public string code;
        public string error;

        private JsonData _responseJson;
        private JsonData _requestJson;

        #region Constructor
        public HttpJSONProtocolData()
            : base(ProtocolDataType.HttpJSON)
        {
            _requestJson = new JsonData();
            _responseJson = new JsonData();
        }
        #endregion Constructor
        #region Public Properties
        public JsonData responseJson
        {
            get { return _responseJson; }
        }

        public JsonData requestJson
        {
            get { return _requestJson; }
        }

        /// <summary>
        /// Looks only at error; code is not consulted.
        /// </summary>
        public bool hasError
        {
            get { return !string.IsNullOrEmpty(error); }
        }
        #endregion Public Properties

        public void Clear()
        {
            url = string.Empty;
            code = string.Empty;
            error = string.Empty;
            // The two JsonData objects are emptied rather than replaced, so references taken from
            // requestJson or responseJson stay valid and see the cleared state.
            _requestJson.Clear();
            _responseJson.Clear();
        }
        #region JsonData class description
        public class JsonData
        {
            private string _serialized;
            private Dictionary<string, object> _deserialized;

            public JsonData(string serialized)
                : this(serialized, null)
            { }

            public JsonData(Dictionary<string, object> deserialized)
                : this(string.Empty, deserialized)
            { }

            public JsonData()
                : this(string.Empty, null)
            { }

            private JsonData(string serialized, Dictionary<string, object> deserialized)
            {
                _serialized = serialized;
                // A null dictionary is never stored: the constructor substitutes an empty one and
                // the deserialized setter ignores null, so deserialized and HasDeserializedContent
                // need no null checks.
                _deserialized = deserialized == null ? new Dictionary<string, object>() : deserialized;
            }

            public string serialized
            {
                get { return _serialized; }
                set { _serialized = value; }
            }

            public Dictionary<string, object> deserialized
            {
                get { return _deserialized; }
                set { _deserialized = value != null ? value : _deserialized; }
            }

            public bool Serialize()
            {
                _serialized = Json.Serialize(deserialized);

                // Returns false only when the serializer gives null or an empty string; the result
                // is stored in serialized either way.
                return !string.IsNullOrEmpty(_serialized);
            }

            public bool Deserialize()
            {
                // A JSON array or scalar at the top level fails the cast, leaves deserialized empty
                // and returns false.
                Dictionary<string, object> result = Json.Deserialize(_serialized) as Dictionary<string, object>;
                // Either way the previous dictionary is replaced, not cleared, so a reference
                // taken earlier through deserialized keeps its old entries.
                _deserialized = result != null ? result : new Dictionary<string, object>();

                return result != null;
            }

            public void Clear()
            {
                _serialized = string.Empty;
                // Unlike Deserialize, this empties the existing dictionary in place, which also
                // empties it for anyone holding a reference to it.
                _deserialized.Clear();
            }

            /// <summary>
            /// True if either form has data; for example, text that is set but not yet parsed gives
            /// HasSerializedContent true and HasDeserializedContent false.
            /// </summary>
            public bool HasContent { get { return HasSerializedContent || HasDeserializedContent; } }
            public bool HasSerializedContent { get { return !string.IsNullOrEmpty(_serialized); } }
            public bool HasDeserializedContent { get { return _deserialized.Count > 0; } }
        }
        #endregion JsonData class description
    }
}
