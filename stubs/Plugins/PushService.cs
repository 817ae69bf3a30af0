// Stand-in for the platform's push-notification service (APNs / GCM plug-in), which can't be had
// here: registering hands out a fresh device token.
using System;

namespace Plugins
{
	public static class PushService
	{
		private static byte[] deviceToken;

		/// <summary>
		/// Registers the device for remote notifications and answers its token (32 random bytes,
		/// the same one for the rest of the run).
		/// </summary>
		public static void RegisterForRemoteNotifications(Action<byte[]> onRegistered, Action<string> onError)
		{
			if (deviceToken == null)
			{
				deviceToken = new byte[32];
				new Random().NextBytes(deviceToken);
			}

			if (onRegistered != null)
			{
				onRegistered((byte[])deviceToken.Clone());
			}
		}
	}
}
