/*
 * Implements the Fb transport without any network step: Send calls the end callback at once,
 * inside the same call. The running flag turns off before the callback, so the callback can call
 * Send again.
 */
using System;
using UnityEngine;

namespace Multiplayer {
	public class FbProtocolTransport : ProtocolTransport<FbProtocolData> {
		private Action _endCallback;
		private bool running = false;

		protected override FbProtocolData CreateProtocolData() {
			return new FbProtocolData();
		}

		public override void Send(Action endCallback) {
			if (!running) {
				running = true;
				_endCallback = endCallback;
				Receive();
			}
		}

		private void Receive() {
			running = false;
			if (_endCallback != null) {
				_endCallback();
			}
		}
	}
}
