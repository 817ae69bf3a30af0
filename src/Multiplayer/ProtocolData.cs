/*
 * Base for protocol payloads that records which ProtocolDataType a payload is; the parameterless
 * constructor tags it Generic.
 */
namespace Multiplayer
{
	public abstract class ProtocolData
	{
		private ProtocolDataType _protocolDataType;

		public ProtocolData()
			: this(ProtocolDataType.Generic)
		{
		}

		public ProtocolData(ProtocolDataType protocolDataType)
		{
			_protocolDataType = protocolDataType;
		}

		public ProtocolDataType protocolDataType
		{
			get { return _protocolDataType; }
		}
	}
}
