/*
 * Base transport that owns one protocolData instance: the new() constraint fills it at
 * construction, while ResetProtocolData swaps in a fresh one from the subclass factory.
 */
namespace Multiplayer
{
	public abstract class ProtocolTransport<TProtocolData> where TProtocolData : ProtocolData, new()
	{
		public TProtocolData	protocolData;
		
		protected abstract TProtocolData CreateProtocolData();

		public abstract void	Send(System.Action<ProtocolTransportError> receiveCallback,
						             System.Action<ProtocolTransportError> errorCallback);
		
		public ProtocolTransport()
		{
            protocolData = new TProtocolData();
		}

		public void ResetProtocolData()
		{
			protocolData = CreateProtocolData();
		}
	}
}
