/*
 * Wraps an asynchronous command so that, when built with a title and message, a lock screen covers
 * the UI while it runs, with Cancel as its cancel action, and is released on completion or
 * cancellation. Subclasses do the work in the four abstract hooks and report finishing through
 * RaiseStartComplete and RaiseStopComplete, which invoke the callbacks the base class passed in.
 */
using System;

namespace Multiplayer {
	
	public abstract class AsyncUICommand : AsyncCommand {
		
		private System.Action completeRunCallback;
		private System.Action completeCancelCallback;
		
		private string lockTitle;
		private string lockMessage;
		
		private bool lockEnabled;
		
		public AsyncUICommand(string id, string lockTitle, string lockMessage) : base(id){
			this.lockTitle = lockTitle;
			this.lockMessage = lockMessage;
			this.lockEnabled = true;
		}
		
		public AsyncUICommand(string id) : base(id){
			this.lockEnabled = false;
		}
		
		override protected AsyncCommandError InternalStartOperation(System.Action callback){
			// With the lock enabled, a refused Lock stops the start: StartUIOperation is never
			// called and UNKNOWN_ERROR is returned.
			if(!lockEnabled || (lockEnabled && UIMultiplayerUtils.LockScreen.Lock(lockTitle, lockMessage, Cancel))){
				// Stored before StartUIOperation so a subclass that finishes synchronously can
				// already call RaiseStartComplete.
				this.completeRunCallback = callback;
				return StartUIOperation();
			}
			return AsyncCommandError.UNKNOWN_ERROR;
		}
		
		override protected AsyncCommandError InternalStopOperation(System.Action callback){
			this.completeCancelCallback = callback;
			return StopUIOperation();
		}
		
		override protected void InternalCompletedOperation(){
			CompletedUIOperation();
			if(lockEnabled) UIMultiplayerUtils.LockScreen.Unlock();
		}
		
		override protected void InternalCanceledOperation(){
			CanceledUIOperation();
			if(lockEnabled) UIMultiplayerUtils.LockScreen.Unlock();
		}
		
		protected void RaiseStartComplete(){
			if(completeRunCallback != null) completeRunCallback();
		}
		
		protected void RaiseStopComplete(){
			if(completeCancelCallback != null) completeCancelCallback();
		}
		
		abstract protected AsyncCommandError StartUIOperation();
		
		abstract protected AsyncCommandError StopUIOperation();
		
		abstract protected void CompletedUIOperation();
		
		abstract protected void CanceledUIOperation();
		
	}
		
}
