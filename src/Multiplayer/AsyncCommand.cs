/*
 * Runs a start or stop operation through a two-flag state machine. running marks an operation in
 * progress, and stopping marks a stop request. Execute and Stop set the flags, raise begin and
 * end-or-error events around the subclass operation, and hand over a completion callback. The
 * callback finishes the command only while the flags still match the stage, so a start completion
 * that arrives after Stop began is ignored.
 */
using System;

namespace Multiplayer
{
    public abstract class AsyncCommand : Command
    {
        public enum AsyncCommandError
        {
            NONE = 0,
            UNKNOWN_ERROR,
        }

        bool running;
        bool stopping;

        public event Action<AsyncCommand> OnStartingOperationBegin;
        public event Action<AsyncCommand> OnStartingOperationEnd;
        public event Action<AsyncCommand> OnStartingOperationError;
        public event Action<AsyncCommand> OnStoppingOperationBegin;
        public event Action<AsyncCommand> OnStoppingOperationEnd;
        public event Action<AsyncCommand> OnStoppingOperationError;
        public event Action<AsyncCommand> OnCompletedOperation;
        public event Action<AsyncCommand> OnCanceledOperation;

        public AsyncCommand(string id) : base(id)
        {}
        
        public override void Dispose()
        {
            // A started operation that was not being stopped gets the start interrupt; one being
            // stopped gets the stop interrupt.
            if(this.running && !this.stopping)
                this.InternalStartOperationInterrupt();
            if(this.stopping)
                this.InternalStopOperationInterrupt();

            this.OnStartingOperationBegin = null;
            this.OnStartingOperationEnd = null;
            this.OnStartingOperationError = null;
            this.OnStoppingOperationBegin = null;
            this.OnStoppingOperationEnd = null;
            this.OnStoppingOperationError = null;
            this.OnCompletedOperation = null;
            this.OnCanceledOperation = null;
        }

        public override void Execute()
        {
            // Allowed only while no operation is running, unless a subclass overrides
            // IsStartAllowed.
            var isStartAllowed = this.IsStartAllowed;
            if(isStartAllowed)
            {
                this.stopping = false;
                this.running = true;
                // With the default InternalStartOperation the callback runs synchronously.
                // CompleteStart then raises OnCompletedOperation and clears running before
                // StartOperation raises OnStartingOperationEnd.
                var err = this.StartOperation();
                var startFailed = err != AsyncCommandError.NONE;
                // A failed start resets running so a later Execute is allowed again.
                if(startFailed)
                    this.running = false;
            }
        }

        public void Stop()
        {
            var isStopAllowed = this.IsStopAllowed;
            if(isStopAllowed)
            {
                this.stopping = true;
                var err = this.StopOperation();
                var stopFailed = err != AsyncCommandError.NONE;
                // A failed stop clears stopping, so the operation counts as running again and its
                // start completion can still finish it.
                if(stopFailed)
                    this.stopping = false;
            }
        }

        public void Cancel()
        {
            this.Stop();
        }

        private AsyncCommandError StartOperation()
        {
            this.RaiseAction(this.OnStartingOperationBegin);
            // The subclass gets CompleteStart as the callback it must invoke when the operation
            // finishes.
            var err = this.InternalStartOperation(this.CompleteStart);
            var ok = err == AsyncCommandError.NONE;
            var action = ok ? this.OnStartingOperationEnd : this.OnStartingOperationError;
            this.RaiseAction(action);
            return err;
        }

        private AsyncCommandError StopOperation()
        {
            this.RaiseAction(this.OnStoppingOperationBegin);
            var err = this.InternalStopOperation(this.CompleteStop);
            var ok = err == AsyncCommandError.NONE;
            var action = ok ? this.OnStoppingOperationEnd : this.OnStoppingOperationError;
            this.RaiseAction(action);
            return err;
        }

        private void CompleteStart()
        {
            // Ignored once a stop is in progress or nothing is running, so a late start completion
            // cannot report success.
            if(this.running && !this.stopping)
            {
                this.InternalCompletedOperation();
                this.RaiseAction(this.OnCompletedOperation);
                this.running = false;
                this.stopping = false;
            }
        }

        private void CompleteStop()
        {
            // Reports cancellation only when a stop was requested on a running operation; both
            // flags are then cleared.
            if(this.running && this.stopping)
            {
                this.InternalCanceledOperation();
                this.RaiseAction(this.OnCanceledOperation);
                this.running = false;
                this.stopping = false;
            }
        }

        private void RaiseAction(Action<AsyncCommand> action)
        {
            if(action != null)
                action(this);
        }

        protected virtual bool IsStartAllowed{get{return !this.running;}}
        protected virtual bool IsStopAllowed{get{return this.running && !this.stopping;}}

        protected virtual AsyncCommandError InternalStartOperation(Action callback)
        {callback(); return AsyncCommandError.NONE;}
        protected virtual AsyncCommandError InternalStopOperation(Action callback)
        {callback(); return AsyncCommandError.NONE;}

        protected virtual void InternalStartOperationInterrupt(){}
        protected virtual void InternalStopOperationInterrupt(){}
        protected virtual void InternalCompletedOperation(){}
        protected virtual void InternalCanceledOperation(){}
    }
}
