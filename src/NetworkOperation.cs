using System;

namespace TorlaNex.Network.Models
{
	#if PROTOBUF
	[ProtoBuf.ProtoContract]
	#endif
	public class NetworkOperation<E> : INetworkOperation<E> where E : struct, Enum
	{
		#if PROTOBUF
		[ProtoBuf.ProtoMember(1)]
		#endif
		public E op { get; set; }

		#if PROTOBUF
		[ProtoBuf.ProtoMember(2)]
		#endif
		public long sequence { get; set; }

		#if PROTOBUF
		[ProtoBuf.ProtoMember(3)]
		#endif
		public byte[] data { get; set; }

		#if PROTOBUF
		[ProtoBuf.ProtoMember(4)]
		#endif
		public Guid destination { get; set; }

		Enum INetworkOperation.op
		{
			get { return op; }
			set { op = (E)value; }
		}
	}
}
