/*
 * Runs one HTTP JSON API call as a remote command and turns its outcome into a
 * MultiplayerResponse. The base class drives the steps. DataSending encodes the request into the
 * shared transport.protocolData. Then DataReceivedSuccesfull, DataReceivedError or
 * DataSendingError decodes into _response and raises success or failure, and
 * DataCommunicationComplete raises the completion events. At each step the instance hook fires
 * before its static counterpart, so callers can watch or adjust the command. Static flags and a
 * keyed argument store hold values shared by every APICommand in the process.
 */
using System;
using System.Collections.Generic;
using Multiplayer.Converters.HTTPJSON.Data;

namespace Multiplayer
{
    public class APICommand : RemoteCommand< HttpJSONProtocolTransport, HttpJSONProtocolData >
    {
        private ConverterError _encodingError;
        private ConverterError _decodingError;
        private MultiplayerResponse<object> _response;
        private MultiplayerRequest _request;
        /// <summary>
        /// Created lazily by SetAPIArg and set back to null by ClearAPIArgs, so every reader has to
        /// allow for null.
        /// </summary>
        private static Dictionary<int, object> _apiArgs;

		public class APIFlags
		{
			/// <summary>
			/// Bit mask for SetAPIFlag and CheckAPIFlags; the field is static but not readonly, so
			/// assigning to it changes the mask for every caller.
			/// </summary>
			public static int enable_oauth = 0x02;
		}

		public class APIArgs
		{
			/// <summary>
			/// Key for SetAPIArg and GetAPIArg; it is a plain int, so any other key with the same
			/// value reaches the same slot.
			/// </summary>
			public static int oauth_token = 0x00;
		}


		public APICommand(string id, string url="http://server-test.example/api", RequestMethod method=RequestMethod.POST) : base(id)
		{
			// Both errors start as CannotConvert, so formatted reads false and the decoding result
			// reads as failed until the matching step has run and returned NoError.
			this._encodingError = ConverterError.CannotConvert;
			this._decodingError = ConverterError.CannotConvert;
			this._request 	    = new MultiplayerRequest(method, url);
			this._response      = new MultiplayerResponse<object>();
		}
	
		/// <summary>
		/// Static events fire for every APICommand that completes, after that command's own
		/// instance events, and Dispose does not clear them.
		/// </summary>
		public static event Action<APICommand> OnAPICommandCompleteBroadcast;

		public static event Action<MultiplayerResponse<object>> OnAPIResponseBroadcast;

		/* event: callback when response has been deserialized successfully */
		public event Action<MultiplayerResponse<object>> OnAPIResponse;

		/* event: callback when communication transport is complete */
		public event Action<APICommand> OnAPICommandComplete;

		/* event: success callback */
		public event Action<APICommand> OnAPICommandSuccess;

		/* event: failed callback, 4xx, 5xx or something bad happened */
		public event Action<APICommand> OnAPICommandFailed;

		// Instance hooks
		public event Action<APICommand> APIInstanceHook_Executing;
		/// <summary>
		/// Each instance hook is raised through RaiseHooks just before the static hook of the same
		/// stage.
		/// </summary>
		public event Action<APICommand> APIInstanceHook_ExternalEncoding;
		public event Action<APICommand> APIInstanceHook_InternalEncoding;
		public event Action<APICommand> APIInstanceHook_InternalDecoding;
		public event Action<APICommand> APIInstanceHook_ExternalDecoding;
		public event Action<APICommand> APIInstanceHook_Completing;

		// Static hooks
		public static event Action<APICommand> APIStaticHook_Executing;
		public static event Action<APICommand> APIStaticHook_ExternalEncoding;
		public static event Action<APICommand> APIStaticHook_InternalEncoding;
		public static event Action<APICommand> APIStaticHook_InternalDecoding;
		public static event Action<APICommand> APIStaticHook_ExternalDecoding;
		public static event Action<APICommand> APIStaticHook_Completing;

		/* Request access */
		public MultiplayerRequest apiRequest
		{
			get { return this._request; }
		}

		/* generic api response. Access it only if OnAPIResponse(cmd.apiResponse) callback has been triggered */
		public MultiplayerResponse<object> apiResponse
		{
			get { return this._response; }
		}

		/* api protocol data. basically contains response and request after execution */
		public HttpJSONProtocolData apiProtocol
		{
			// Reads straight through to the transport, so the value reflects whatever the last
			// encode or transport step wrote there.
			get { return this.transport.protocolData; }
		}

		/* encoding error. it could assume the following values:
		 * - NoError
		 * - CannotConvert
		 * - FormatError
		 * - UnknownError
		 */

		public ConverterError encodingError
		{
			get { return this._encodingError; }
		}

		/* decoding error. it could assume the following values:
		 * - NoError
		 * - CannotConvert
		 * - FormatError
		 * - UnknownError
		 */

		public ConverterError decodingError
		{
			get { return this._decodingError; }
		}

		public void Execute()
		{
			// Executing hooks run before the base run starts, so they can still change apiRequest.
			this.RaiseHooks(this.APIInstanceHook_Executing, APICommand.APIStaticHook_Executing);

			// With AutoDispose the command's own Dispose is subscribed to OnAPICommandComplete;
			// Complete raises that event before OnAPICommandCompleteBroadcast, so broadcast
			// listeners receive an already disposed command.
			if(this.HasOptions(CommandOpt.AutoDispose))
				this.OnAPICommandComplete += this.DisposeAPICommandComplete;

			base.Execute();
		}
	
		protected override void DataSending()
		{
			/* call external encoder if it's been set and
			 * get encoding error. If there's no encoding
			 * error, then we proceed with encoding */
			this.RaiseHooks(this.APIInstanceHook_ExternalEncoding, APICommand.APIStaticHook_ExternalEncoding);

			// The subclass encoder runs first; a result other than NoError skips the default
			// encoder and leaves formatted false.
			this._encodingError = this.OnCommunicationEncoding(this._request);
			if(this._encodingError == ConverterError.NoError)
			{
				/* call default encoder */
				this.RaiseHooks(this.APIInstanceHook_InternalEncoding, APICommand.APIStaticHook_InternalEncoding);
				// The default encoder writes the request into the shared protocol data by
				// reference, and its result replaces the subclass result.
				this._encodingError = Utils.EncodeMultiplayerRequest(this._request, ref this.transport.protocolData);
			}
		}
	
		protected override void DataReceivedSuccesfull()
		{
			var apiProtocolData = this.transport.protocolData;
			this.RaiseHooks(this.APIInstanceHook_InternalDecoding, APICommand.APIStaticHook_InternalDecoding);
			// Fills _response by reference from both the parsed and the raw JSON body.
			this._decodingError = Utils.DecodeMultiplayerResponse(
				apiProtocolData.responseJson.deserialized,
				apiProtocolData.responseJson.serialized,
				ref this._response
			);

			if(this._decodingError == ConverterError.NoError)
			{
				/* generic api response. Check for success */
				this.RaiseHooks(this.APIInstanceHook_ExternalDecoding, APICommand.APIStaticHook_ExternalDecoding);
				// The subclass decoder runs only when the default decoder succeeded, and its
				// result overwrites decodingError.
				this._decodingError = this.OnCommunicationDecoding(this._response);
			}
			// Success needs NoError from both decoders; for example, a default NoError followed by
			// a subclass FormatError leads to Error().
			if(this._decodingError == ConverterError.NoError)
				this.Success();
			else
				this.Error();
		}

		/* error could arise from transport */
		protected override void DataReceivedError(ProtocolTransportError err)
		{
			var err_desc = this.transport.protocolData.error;
			// A null or empty status code falls back to 500; any other text has to parse as an
			// int, or int.Parse throws before any hook runs.
			var err_code = (!string.IsNullOrEmpty(this.transport.protocolData.code)) ? int.Parse(this.transport.protocolData.code) : 500;
			var err_apiType = Utils.TransportErrorToErrorType(err);
			var err_json = this.transport.protocolData.responseJson.serialized;

			this.RaiseHooks(this.APIInstanceHook_InternalDecoding, APICommand.APIStaticHook_InternalDecoding);
			this._decodingError = Utils.DecodeMultiplayerResponse<object>(
				err_json, err_desc, err_code, err_apiType, ref this._response
			);

			if(this._decodingError == ConverterError.NoError)
			{
				/* generic api response. Check for success */
				this.RaiseHooks(this.APIInstanceHook_ExternalDecoding, APICommand.APIStaticHook_ExternalDecoding);
				this._decodingError = this.OnCommunicationDecoding(this._response);
			}
			// The command is reported as failed whatever the decoding result; decoding here only
			// fills _response for the failure handlers.
			this.Error();
		}
	
		protected override void DataSendingError()
		{
			// The response is built from fixed values (code 0, EncodingError type and a fixed
			// message) plus whatever JSON text the protocol data already holds.
			var err_desc = "cannot encode request";
			var err_code = 0;
			var err_apiType = ErrorType.EncodingError;
			var err_json = this.transport.protocolData.responseJson.serialized;

			this.RaiseHooks(this.APIInstanceHook_InternalDecoding, APICommand.APIStaticHook_InternalDecoding);
			this._decodingError = Utils.DecodeMultiplayerResponse<object>(
				err_json, err_desc, err_code, err_apiType, ref this._response
			);

			if(this._decodingError == ConverterError.NoError)
			{
				/* generic api response. Check for success */
				this.RaiseHooks(this.APIInstanceHook_ExternalDecoding, APICommand.APIStaticHook_ExternalDecoding);
				this._decodingError = this.OnCommunicationDecoding(this._response);
			}
			this.Error();
		}
	
		protected override void DataCommunicationComplete()
		{
			this.RaiseHooks(this.APIInstanceHook_Completing, APICommand.APIStaticHook_Completing);
			this.Complete();
		}
	
		/// <summary>
		/// True only after DataSending ended with NoError; before that the CannotConvert set in the
		/// constructor keeps it false.
		/// </summary>
		protected override bool formatted { get {return this._encodingError == ConverterError.NoError;} }
	
		/* this method can be used to encode API data out of the APICommand object.
		 * If it returns an error, the default encoder is skipped */
		protected virtual ConverterError OnCommunicationEncoding(MultiplayerRequest request)
		{return ConverterError.NoError;}
	
		/* this method can be used to decode API data out of the APICommand object */
		protected virtual ConverterError OnCommunicationDecoding(MultiplayerResponse<object> response)
		{return ConverterError.NoError;}
	
		/* callback on complete / success */
		protected virtual void OnCommunicationSuccess(MultiplayerResponse<object> response){}

		/* callback on error */
		protected virtual void OnCommunicationError(MultiplayerResponse<object> response){}

		/* callback on response */
		protected virtual void OnCommunicationComplete(){}

		private void Success()
		{
			this.OnCommunicationSuccess(this._response);
			this.RaiseEvent(this.OnAPICommandSuccess, this);
		}

		private void Error()
		{
			this.OnCommunicationError(this._response);
			this.RaiseEvent(this.OnAPICommandFailed, this);
		}

		private void Complete()
		{
			// Order: subclass callback, then the instance response event, the static response
			// broadcast, the instance completion event and the static completion broadcast.
			this.OnCommunicationComplete();
			this.RaiseEvent(this.OnAPIResponse, this._response);
			this.RaiseEvent(APICommand.OnAPIResponseBroadcast, this._response);
			this.RaiseEvent(this.OnAPICommandComplete, this);
			this.RaiseEvent(APICommand.OnAPICommandCompleteBroadcast, this);
		}

		/// <summary>
		/// Clears the instance events and hooks only; static broadcasts, static hooks, flags and
		/// args stay as they are.
		/// </summary>
		public override void Dispose()
		{
			this.OnAPIResponse 		 = null;
			this.OnAPICommandComplete = null;
			this.OnAPICommandSuccess  = null;
			this.OnAPICommandFailed   = null;

			this.APIInstanceHook_Executing		   = null;
			this.APIInstanceHook_ExternalEncoding  = null;
			this.APIInstanceHook_InternalEncoding  = null;
			this.APIInstanceHook_InternalDecoding  = null;
			this.APIInstanceHook_ExternalDecoding  = null;
			this.APIInstanceHook_Completing		   = null;
			base.Dispose();
		}

		private void DisposeAPICommandComplete(APICommand cmd)
		{
			cmd.Dispose();
		}

		protected virtual void AutoDispose(){}

		#region Static

		private static int _apiFlags = 0x00;

		public static void SetAPIFlag(int flag)
		{
			// Bits are ORed in: with flags 0x00, SetAPIFlag(0x02) gives 0x02, and setting 0x02
			// again changes nothing.
			APICommand._apiFlags |= flag;
		}

		public static void UnsetAPIFlag(int flag)
		{
			// Clears only the given bits: with flags 0x03, UnsetAPIFlag(0x02) gives 0x03 & ~0x02 =
			// 0x01.
			APICommand._apiFlags &= ~flag;
		}

		public static bool CheckAPIFlags(int flagMask)
		{
			// True only when every bit of the mask is set: with flags 0x02, CheckAPIFlags(0x02) is
			// true and CheckAPIFlags(0x03) is false; a mask of 0 is always true.
			var selected = APICommand._apiFlags & flagMask;
			return selected == flagMask;
		}

		public static int GetAPIFlags()
		{
			return APICommand._apiFlags;
		}

		public static void ClearAPIFlags()
		{
			APICommand._apiFlags = 0x00;
		}
	
		/* these functions are helpful to store objects to be requested
		 * later by other commands. Note that they are not thread safe */

		public static void SetAPIArg(int key, object arg)
		{
			// Creates the store on first use; an existing key is overwritten, not duplicated.
			var needsInstance = APICommand._apiArgs == null;
			if(needsInstance)
				APICommand._apiArgs = new Dictionary<int, object>();

			var doesntContain = APICommand._apiArgs.ContainsKey(key) == false;
			if(doesntContain)
				APICommand._apiArgs.Add(key, null);

			APICommand._apiArgs[key] = arg;
		}

		public static object GetAPIArg(int key)
		{
			var exist = APICommand._apiArgs != null && APICommand._apiArgs.ContainsKey(key);
			// Returns null both for a missing key and for a key stored with null, so callers
			// cannot tell the two apart.
			return exist ? APICommand._apiArgs[key] : null;
		}

		public static void UnsetAPIArg(int key)
		{
			var exist = APICommand._apiArgs != null && APICommand._apiArgs.ContainsKey(key);
			if(exist)
				APICommand._apiArgs.Remove(key);
		}

		public static void ClearAPIArgs()
		{
			if(APICommand._apiArgs != null)
				APICommand._apiArgs.Clear();
			// Dropping the dictionary means the next SetAPIArg allocates a fresh one.
			APICommand._apiArgs = null;
		}

		private void RaiseHooks(params Action<APICommand>[] hooks)
		{
			// Raises the hooks in argument order, so callers pass the instance hook before the
			// static one.
			for(var i=0; i < hooks.Length; ++i)
			{
				var hook = hooks[i];
				this.RaiseEvent(hook, this);
			}
		}

		#endregion
    }

}
