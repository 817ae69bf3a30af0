namespace Multiplayer {
    using System;

    /// <summary>
    /// Generic command that runs one request through its transport and reports the outcome through
    /// events, with virtual hooks for derived commands.
    /// </summary>
    public class RemoteCommand<TProtocolTransport, TProtocolData> : Command where TProtocolTransport : ProtocolTransport<TProtocolData>, new()
                                                                              where TProtocolData : ProtocolData, new() {

        public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnSend;

        public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnReceive;

        public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnError;

        public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnFormatError;
        
        protected TProtocolTransport transport;

        private bool running;

        public RemoteCommand(string id)
            : base(id) {

            // Each command owns its own transport instance, created through the new() constraint.
            this.transport = new TProtocolTransport();
        }

        public override void Dispose() {

            // Only the send and receive handlers are cleared here; OnError and OnFormatError stay
            // subscribed after Dispose.
            this.OnSend = null;
            this.OnReceive = null;
        }

        /// <summary>
        /// Execute the client/server logic.
        /// </summary>
        /// - Call <see cref="DataSending"/>, implemented by the derived class, where child class will process all data in preparation of the request.
        /// - If formatting is enabled, call <see cref="OnSend"/> and execute the request.
        /// - Call <see cref="ReceiveSuccess"/> implemented by this class with service data.
        public override void Execute() {

            // A second Execute while a request is in flight is ignored; running is reset only in
            // the receive handlers.
            if (this.running == false) {

                this.running = true;
                this.Send();
            }
        }

        private void Send() {

            // Derived classes may delay sending until release is called, for example to finish an
            // asynchronous setup first.
            this.Hook_PreSending(() => {

                this.DataSending();

                // When formatted is false the request is never sent and running stays true, so
                // later Execute calls do nothing.
                if (this.formatted == true) {

                    this.RaiseAction(this.OnSend);
                    this.transport.Send(this.ReceiveSuccess, this.ReceiveError);

                } else {

                    this.DataSendingError();
                    this.RaiseAction(this.OnFormatError);
                }
            });
        }

        /// <summary>
        /// Return successful service data from the require request.
        /// </summary>
        /// <param name="error"></param>
        private void ReceiveSuccess(ProtocolTransportError error) {

            // DataReceiving runs before the success hook, so shared response handling happens on
            // both paths.
            this.Hook_PreRecvSuccess(() => {

                this.DataReceiving();
                this.DataReceivedSuccesfull(); // Hook function for success only
                this.RaiseAction(this.OnReceive);
                // running is cleared before DataCommunicationComplete so a completion handler can
                // execute the command again.
                this.running = false;
                this.DataCommunicationComplete();
            });
        }

        /// <summary>
        /// Return service errro data with error code and description from the required request.
        /// </summary>
        /// <param name="error"></param>
        private void ReceiveError(ProtocolTransportError error) {

            this.Hook_PreRecvError(() => {

                this.DataReceiving();
                this.DataReceivedError(error); // Hook function for error only
                this.RaiseAction(this.OnError);
                this.running = false;
                this.DataCommunicationComplete();
            });
        }

        /// <summary>
        /// Copies the delegate first so the null check and the call see the same value.
        /// </summary>
        private void RaiseAction(Action<RemoteCommand<TProtocolTransport, TProtocolData>> action) {

            var objAction = action;
            if (objAction != null)
                objAction(this);
        }

        protected virtual void Hook_PreSending(Action release) {

            release();
        }

        protected virtual void Hook_PreRecvSuccess(Action release) {

            release();
        }

        protected virtual void Hook_PreRecvError(Action release) {

            release();
        }

        protected virtual void DataSending() {
        }

        protected virtual void DataSendingError() {
        }

        protected virtual void DataReceiving() {
        }

        protected virtual void DataReceivedSuccesfull() {
        }

        protected virtual void DataReceivedError(ProtocolTransportError error) {
        }

        protected virtual void DataCommunicationComplete() {
        }

        protected virtual bool formatted {

            get {

                return true;
            }
        }
    }
}
