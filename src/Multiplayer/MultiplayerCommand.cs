/*
 * Runs an HTTP JSON request as a remote command and sorts the reply into success or a typed error.
 * DataSending defers encoding to OnProtocolEncoding. A received reply is decoded into _response
 * and a BaseJson envelope, and the envelope's validity and data decide between subclass decoding
 * and ErrorOccurred. ErrorOccurred stores the error type and message, then raises the error
 * callbacks. DataCommunicationComplete raises the completion events, including the global one.
 */
using System;
using Multiplayer.Converters.HTTPJSON.Data;

namespace Multiplayer
{
    public class MultiplayerCommand : RemoteCommand< HttpJSONProtocolTransport, HttpJSONProtocolData >
    {
		public static event Action<MultiplayerCommand> OnGlobalMultiplayerCommandComplete;
		public event Action<MultiplayerCommand> OnMultiplayerCommandComplete;
		public event Action<MultiplayerCommand> OnMultiplayerCommandFailed;
		public event Action<MultiplayerCommandError, string> OnCommandError;
		public event Action<MultiplayerResponse<object>> OnMultiplayerResponse;

		private ConverterError _encodingError;
		private ConverterError _decodingError;
        private string _errorMessage;
		private MultiplayerCommandError _errorType;
		private BaseJson _baseJson;
        private MultiplayerResponse<object> _response;

        public MultiplayerCommand(string id) : base(id)
		{
			// Both start as CannotConvert, so formatted stays false until OnProtocolEncoding
			// returns NoError.
			this._encodingError = ConverterError.CannotConvert;
			this._decodingError = ConverterError.CannotConvert;
		}

		protected MultiplayerResponse<object> baseResponse
		{
			get{ return this._response;}
		}

		public ConverterError encodingError
		{
			get{ return this._encodingError;}
		}

		public ConverterError decodingError
		{
			get{ return this._decodingError;}
		}

        public string errorMessage
        {
            get{ return this._errorMessage;}
        }

		public MultiplayerCommandError errorType
		{
			get {return this._errorType;}
		}

		protected BaseJson baseJson
		{
			get {return this._baseJson;}
		}

        public void Execute()
        {
			// With AutoDispose, Dispose is chained to OnMultiplayerCommandComplete, which is
			// raised before the global event and OnMultiplayerResponse.
			if(this.HasOptions(CommandOpt.AutoDispose))
				this.OnMultiplayerCommandComplete += this.DisposeMultiplayerCommandComplete;

			base.Execute();
        }
	
		protected override void DataSending()
		{
			this._encodingError = this.OnProtocolEncoding();
		}
	
		protected override void DataReceivedSuccesfull()
		{
			var apiProtocolData = this.transport.protocolData;
			// The decode result is not kept; only the filled _response is used.
			Utils.DecodeMultiplayerResponse(
				apiProtocolData.responseJson.deserialized,
				apiProtocolData.responseJson.serialized,
				ref this._response
			);

			// OnCommunicationSuccess runs as soon as the reply decodes, before the envelope is
			// checked, so an error outcome can still follow.
			this.OnCommunicationSuccess(this._response);
            this._baseJson = Utils.DecodeResponseBaseJson(apiProtocolData.responseJson.deserialized);

            // When records exist, a failed subclass decode is recorded on the response's error
            // type, without raising the error callbacks.
            if(this._response.records.Count > 0)
            {
                this._decodingError = this.OnProtocolDecoding();
                var hasDecodingError = this._decodingError != ConverterError.NoError;
                if(hasDecodingError)
                    this._response.error.errorType = ErrorType.DecodingError;
            }

			/* NOTE: almost all provided response records should contain base json */
			var valid = this._baseJson.valid;
			var hasData = this._baseJson.hasData;
			// An invalid envelope becomes MalformedResponse; a valid one without data becomes
			// ProtocolError with the envelope's message; a valid one with data goes through
			// OnProtocolDecoding again.
			if(valid)
			{
				if(hasData)
				{
					this._decodingError = this.OnProtocolDecoding();
					var hasDecodingError = this._decodingError != ConverterError.NoError;
					if(hasDecodingError)
						this.ErrorOccurred(MultiplayerCommandError.DecodingError, "cannot decode json data");
				}
				else
				{
					var err_desc = this._baseJson.error_message;
					this.ErrorOccurred(MultiplayerCommandError.ProtocolError, err_desc);
				}
			}
			else
				this.ErrorOccurred(MultiplayerCommandError.MalformedResponse, "not recognized json format");
		}
	
		/* error could arise from transport */
		protected override void DataReceivedError(ProtocolTransportError err)
		{
			var err_desc = this.transport.protocolData.error;
			// Falls back to 500 for a null or empty code; other text must parse as an int, or
			// int.Parse throws.
			var err_code = (!string.IsNullOrEmpty(this.transport.protocolData.code)) ? int.Parse(this.transport.protocolData.code) : 500;
			var err_apiType = Utils.TransportErrorToErrorType(err);
			this._response = new MultiplayerResponse<object>(
				this.transport.protocolData.responseJson.serialized,
                new ErrorInfo(err_code, err_desc, err_apiType)
            );

			this.OnCommunicationError(this._response);
			// Transport errors are mapped to MultiplayerCommandError by the overload below.
			this.ErrorOccurred(err, this.transport.protocolData.error);
		}
	
		protected override void DataSendingError()
		{
			// No response is built here, so _response keeps whatever it held before.
			this.ErrorOccurred(MultiplayerCommandError.EncodingError, "cannot encode request");
		}
	
		protected override void DataCommunicationComplete()
		{
			this.OnCommunicationComplete();

			/* callbacks */
			this.OnTransportCompleteCallbacks();
		}
	
		protected override bool formatted { get {return this._encodingError == ConverterError.NoError;} }
	
		protected virtual ConverterError OnProtocolEncoding()
		{return ConverterError.NoError;}
	
		protected virtual ConverterError OnProtocolDecoding()
		{return ConverterError.NoError;}
	
		protected virtual void OnCommunicationSuccess(MultiplayerResponse<object> response){}
		
		protected virtual void OnCommunicationError(MultiplayerResponse<object> response){}
		
		protected virtual void OnCommunicationError(MultiplayerCommandError err, string error){}
	
		/* callback on response */
		protected virtual void OnCommunicationComplete(){}

		/* all registered callbacks go here */
		protected virtual void OnErrorCallbacks()
		{
			this.RaiseEvent(this.OnCommandError, this._errorType, this._errorMessage);
			this.RaiseEvent(this.OnMultiplayerCommandFailed, this);
		}

		protected virtual void OnTransportCompleteCallbacks()
		{
			this.RaiseEvent(this.OnMultiplayerCommandComplete, this);
			this.RaiseEvent(MultiplayerCommand.OnGlobalMultiplayerCommandComplete, this);
			this.RaiseEvent(this.OnMultiplayerResponse, this._response);
		}

		private void ErrorOccurred(ProtocolTransportError err_type, string err_desc)
		{
			// Any transport error other than the three mapped values ends as NoError.
			var newErr = MultiplayerCommandError.NoError;
			if(err_type == ProtocolTransportError.TransportError)
				newErr = MultiplayerCommandError.TransportError;
			else if(err_type == ProtocolTransportError.ProtocolError)
				newErr = MultiplayerCommandError.ProtocolError;
			else if(err_type == ProtocolTransportError.MalformedResponse)
				newErr = MultiplayerCommandError.MalformedResponse;
			this.ErrorOccurred(newErr, err_desc);
		}

		private void ErrorOccurred(MultiplayerCommandError err_type, string err_desc)
		{
			this._errorMessage = err_desc;
			this._errorType = err_type;
			// The stored type and message are set before the callbacks run, so handlers can read
			// errorType and errorMessage.
			this.OnCommunicationError(err_type, err_desc);
			this.OnErrorCallbacks();
		}

		/// <summary>
		/// OnMultiplayerResponse and the global event are not cleared here.
		/// </summary>
		public override void Dispose()
		{
			this.OnMultiplayerCommandComplete = null;
			this.OnMultiplayerCommandFailed = null;
			this.OnCommandError = null;
			base.Dispose();
		}
		
		private void DisposeMultiplayerCommandComplete(MultiplayerCommand cmd)
		{
			cmd.Dispose();
		}

		protected virtual void AutoDispose(){}
    }

}
