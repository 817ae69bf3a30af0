/*
 * Sends one HTTP JSON API call as a remote command and turns the result into a GenericAPIResponse.
 * The base class calls the Data* overrides. DataSending encodes _request into the shared
 * transport.protocolData. Then one of the receive or error steps decodes into _response and picks
 * success or failure, and DataCommunicationComplete raises the completion events. Every stage
 * raises its instance hook, then its static hook. Class-wide static flags and a keyed argument
 * store are shared by all GenericAPICommand instances.
 */
using System;
using System.Collections.Generic;
using Multiplayer.Converters.HTTPJSON.Data;

namespace Multiplayer
{
    public class GenericAPICommand : RemoteCommand< HttpJSONProtocolTransport, HttpJSONProtocolData >
    {
        private ConverterError _encodingError;
        private ConverterError _decodingError;
        private GenericAPIResponse _response;
        private GenericAPIRequest _request;
        /// <summary>
        /// Created on demand by SetAPIArg and reset to null by ClearAPIArgs, so every reader checks
        /// for null first.
        /// </summary>
        private static Dictionary<int, object> _apiArgs;

		public class APIFlags
		{
			/// <summary>
			/// Bit mask for the flag methods below; being static and not readonly, any assignment
			/// changes it everywhere.
			/// </summary>
			public static int enable_oauth = 0x02;
		}

		public class APIArgs
		{
			/// <summary>
			/// Int key for the argument store; any key with the same value refers to the same
			/// entry.
			/// </summary>
			public static int oauth_token = 0x00;
		}


		public GenericAPICommand(string id, string url="http://server-test.example/api", RequestMethod method=RequestMethod.POST) : base(id)
		{
			// Starting both errors at CannotConvert keeps formatted false and decodingError failed
			// until the steps have run successfully.
			this._encodingError = ConverterError.CannotConvert;
			this._decodingError = ConverterError.CannotConvert;
			this._request 	    = new GenericAPIRequest(method, url);
			this._response      = new GenericAPIResponse();
		}
	
		/// <summary>
		/// Class-wide events raised for every command after its instance events; Dispose does not
		/// unsubscribe them.
		/// </summary>
		public static event Action<GenericAPICommand> OnAPICommandCompleteBroadcast;

		public static event Action<GenericAPIResponse> OnAPIResponseBroadcast;

		/* event: callback when response has been deserialized successfully */
		public event Action<GenericAPIResponse> OnAPIResponse;

		/* event: callback when communication transport is complete */
		public event Action<GenericAPICommand> OnAPICommandComplete;

		/* event: success callback */
		public event Action<GenericAPICommand> OnAPICommandSuccess;

		/* event: failed callback, 4xx, 5xx or something bad happened */
		public event Action<GenericAPICommand> OnAPICommandFailed;

		// Instance hooks
		public event Action<GenericAPICommand> APIInstanceHook_Executing;
		/// <summary>
		/// Raised through RaiseHooks right before the static hook of the same stage.
		/// </summary>
		public event Action<GenericAPICommand> APIInstanceHook_ExternalEncoding;
		public event Action<GenericAPICommand> APIInstanceHook_InternalEncoding;
		public event Action<GenericAPICommand> APIInstanceHook_InternalDecoding;
		public event Action<GenericAPICommand> APIInstanceHook_ExternalDecoding;
		public event Action<GenericAPICommand> APIInstanceHook_Completing;

		// Static hooks
		public static event Action<GenericAPICommand> APIStaticHook_Executing;
		public static event Action<GenericAPICommand> APIStaticHook_ExternalEncoding;
		public static event Action<GenericAPICommand> APIStaticHook_InternalEncoding;
		public static event Action<GenericAPICommand> APIStaticHook_InternalDecoding;
		public static event Action<GenericAPICommand> APIStaticHook_ExternalDecoding;
		public static event Action<GenericAPICommand> APIStaticHook_Completing;

		/* Request access */
		public GenericAPIRequest apiRequest
		{
			get { return this._request; }
		}

		/* generic api response. Access it only if OnAPIResponse(cmd.apiResponse) callback has been triggered */
		public GenericAPIResponse apiResponse
		{
			get { return this._response; }
		}

		/* api protocol data. basically contains response and request after execution */
		public HttpJSONProtocolData apiProtocol
		{
			// Reads the transport's current protocol data, so its contents depend on how far the
			// request has progressed.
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
			// The executing hooks run before base.Execute, so they can still edit apiRequest.
			this.RaiseHooks(this.APIInstanceHook_Executing, GenericAPICommand.APIStaticHook_Executing);

			// With AutoDispose, Dispose is chained to OnAPICommandComplete; Complete raises that
			// before OnAPICommandCompleteBroadcast, so broadcast listeners see a disposed command.
			if(this.HasOptions(CommandOpt.AutoDispose))
				this.OnAPICommandComplete += this.DisposeAPICommandComplete;

			base.Execute();
		}
	
		protected override void DataSending()
		{
			/* call external encoder if it's been set and
			 * get encoding error. If there's no encoding
			 * error, then we proceed with encoding */
			this.RaiseHooks(this.APIInstanceHook_ExternalEncoding, GenericAPICommand.APIStaticHook_ExternalEncoding);

			// The overridable encoder goes first; if it returns anything but NoError the default
			// encoder is skipped and formatted stays false.
			this._encodingError = this.OnCommunicationEncoding(this._request);
			if(this._encodingError == ConverterError.NoError)
			{
				/* call default encoder */
				this.RaiseHooks(this.APIInstanceHook_InternalEncoding, GenericAPICommand.APIStaticHook_InternalEncoding);
				// Writes the encoded request into the transport's protocol data by reference; this
				// result replaces the subclass result.
				this._encodingError = Utils.EncodeGenericAPIRequest(this._request, ref this.transport.protocolData);
			}
		}
	
		protected override void DataReceivedSuccesfull()
		{
			this.RaiseHooks(this.APIInstanceHook_InternalDecoding, GenericAPICommand.APIStaticHook_InternalDecoding);
			// Decodes the parsed and raw JSON body into _response by reference.
			this._decodingError = Utils.DecodeGenericAPIResponse(
				this.transport.protocolData.responseJson.deserialized,
				this.transport.protocolData.responseJson.serialized,
				ref this._response
			);

			if(this._decodingError == ConverterError.NoError)
			{
				/* generic api response. Check for success */
				this.RaiseHooks(this.APIInstanceHook_ExternalDecoding, GenericAPICommand.APIStaticHook_ExternalDecoding);
				// Runs only when the default decode succeeded, and its result replaces
				// decodingError.
				this._decodingError = this.OnCommunicationDecoding(this._response);
			}
			// Both decoders must return NoError for success; for example, a default NoError
			// followed by a subclass CannotConvert ends in Error().
			if(this._decodingError == ConverterError.NoError)
				this.Success();
			else
				this.Error();
		}

		/* error could arise from transport */
		protected override void DataReceivedError(ProtocolTransportError err)
		{
			var err_desc = this.transport.protocolData.error;
			// Uses 500 when the status code is null or empty; non-numeric text makes int.Parse
			// throw before any hook runs.
			var err_code = (!string.IsNullOrEmpty(this.transport.protocolData.code)) ? int.Parse(this.transport.protocolData.code) : 500;
			var err_apiType = Utils.TransportErrorToErrorType(err);
			var err_json = this.transport.protocolData.responseJson.serialized;

			this.RaiseHooks(this.APIInstanceHook_InternalDecoding, GenericAPICommand.APIStaticHook_InternalDecoding);
			this._decodingError = Utils.DecodeGenericAPIResponse(
				err_json, err_desc, err_code, err_apiType, ref this._response
			);

			if(this._decodingError == ConverterError.NoError)
			{
				/* generic api response. Check for success */
				this.RaiseHooks(this.APIInstanceHook_ExternalDecoding, GenericAPICommand.APIStaticHook_ExternalDecoding);
				this._decodingError = this.OnCommunicationDecoding(this._response);
			}
			// Always reported as a failure; decoding only populates _response for the error
			// callbacks.
			this.Error();
		}
	
		protected override void DataSendingError()
		{
			// Builds the failure from fixed values (code 0, EncodingError type and a fixed
			// message) plus any JSON text already in the protocol data.
			var err_desc = "cannot encode request";
			var err_code = 0;
			var err_apiType = ErrorType.EncodingError;
			var err_json = this.transport.protocolData.responseJson.serialized;

			this.RaiseHooks(this.APIInstanceHook_InternalDecoding, GenericAPICommand.APIStaticHook_InternalDecoding);
			this._decodingError = Utils.DecodeGenericAPIResponse(
				err_json, err_desc, err_code, err_apiType, ref this._response
			);

			if(this._decodingError == ConverterError.NoError)
			{
				/* generic api response. Check for success */
				this.RaiseHooks(this.APIInstanceHook_ExternalDecoding, GenericAPICommand.APIStaticHook_ExternalDecoding);
				this._decodingError = this.OnCommunicationDecoding(this._response);
			}
			this.Error();
		}
	
		protected override void DataCommunicationComplete()
		{
			this.RaiseHooks(this.APIInstanceHook_Completing, GenericAPICommand.APIStaticHook_Completing);
			this.Complete();
		}
	
		/// <summary>
		/// Only a NoError from DataSending makes this true; before DataSending runs, the initial
		/// CannotConvert keeps it false.
		/// </summary>
		protected override bool formatted { get {return this._encodingError == ConverterError.NoError;} }
	
		/* this method can be used to encode API data out of the GenericAPICommand object.
		 * If it returns an error, the default encoder is skipped */
		protected virtual ConverterError OnCommunicationEncoding(GenericAPIRequest request)
		{return ConverterError.NoError;}
	
		/* this method can be used to decode API data out of the GenericAPICommand object */
		protected virtual ConverterError OnCommunicationDecoding(GenericAPIResponse response)
		{return ConverterError.NoError;}
	
		/* callback on complete / success */
		protected virtual void OnCommunicationSuccess(GenericAPIResponse response){}

		/* callback on error */
		protected virtual void OnCommunicationError(GenericAPIResponse response){}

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
			// Raises, in order: the subclass callback, the instance response event, the static
			// response broadcast, the instance completion event, and the static completion
			// broadcast.
			this.OnCommunicationComplete();
			this.RaiseEvent(this.OnAPIResponse, this._response);
			this.RaiseEvent(GenericAPICommand.OnAPIResponseBroadcast, this._response);
			this.RaiseEvent(this.OnAPICommandComplete, this);
			this.RaiseEvent(GenericAPICommand.OnAPICommandCompleteBroadcast, this);
		}

		/// <summary>
		/// Only instance events and hooks are cleared; static events, static hooks, flags and args
		/// are left as they are.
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

		private void DisposeAPICommandComplete(GenericAPICommand cmd)
		{
			cmd.Dispose();
		}

		protected virtual void AutoDispose(){}

		#region Static

		private static int _apiFlags = 0x00;

		public static void SetAPIFlag(int flag)
		{
			// ORs bits in: starting from 0x00, SetAPIFlag(0x02) yields 0x02; repeating it has no
			// effect.
			GenericAPICommand._apiFlags |= flag;
		}

		public static void UnsetAPIFlag(int flag)
		{
			// Removes just the given bits: from 0x03, UnsetAPIFlag(0x02) yields 0x01.
			GenericAPICommand._apiFlags &= ~flag;
		}

		public static bool CheckAPIFlags(int flagMask)
		{
			// True only when all bits of the mask are set: with flags 0x02, a mask of 0x02 is
			// true, a mask of 0x03 is false, and a mask of 0 is always true.
			var selected = GenericAPICommand._apiFlags & flagMask;
			return selected == flagMask;
		}

		public static int GetAPIFlags()
		{
			return GenericAPICommand._apiFlags;
		}

		public static void ClearAPIFlags()
		{
			GenericAPICommand._apiFlags = 0x00;
		}

		public static void SetAPIArg(int key, object arg)
		{
			// Lazily allocates the store; an existing key has its value replaced.
			var needsInstance = GenericAPICommand._apiArgs == null;
			if(needsInstance)
				GenericAPICommand._apiArgs = new Dictionary<int, object>();

			var doesntContain = GenericAPICommand._apiArgs.ContainsKey(key) == false;
			if(doesntContain)
				GenericAPICommand._apiArgs.Add(key, null);

			GenericAPICommand._apiArgs[key] = arg;
		}

		public static object GetAPIArg(int key)
		{
			var exist = GenericAPICommand._apiArgs != null && GenericAPICommand._apiArgs.ContainsKey(key);
			// A missing key and a stored null both return null.
			return exist ? GenericAPICommand._apiArgs[key] : null;
		}

		public static void UnsetAPIArg(int key)
		{
			var exist = GenericAPICommand._apiArgs != null && GenericAPICommand._apiArgs.ContainsKey(key);
			if(exist)
				GenericAPICommand._apiArgs.Remove(key);
		}

		public static void ClearAPIArgs()
		{
			if(GenericAPICommand._apiArgs != null)
				GenericAPICommand._apiArgs.Clear();
			// Nulling the field means the next SetAPIArg starts a new dictionary.
			GenericAPICommand._apiArgs = null;
		}

		private void RaiseHooks(params Action<GenericAPICommand>[] hooks)
		{
			// Raises the hooks in the order given; callers pass the instance hook first.
			for(var i=0; i < hooks.Length; ++i)
			{
				var hook = hooks[i];
				this.RaiseEvent(hook, this);
			}
		}

		#endregion
    }

}
