using System;
using TorlaNex.Network;

namespace TorlaNex.Network.Models
{
	#if PROTOBUF
	[ProtoBuf.ProtoContract]
	#endif
	public class NetworkMessage
	{
		#if PROTOBUF
		[ProtoBuf.ProtoMember(1)]
		#endif
		public NetworkMessageTypes MessageType { get; set; }

		#if PROTOBUF
		[ProtoBuf.ProtoMember(2)]
		#endif
		public NetworkMessageOptions Options { get; set; }

		#if PROTOBUF
		[ProtoBuf.ProtoMember(3)]
		#endif
		public NetworkAddress Source {get;set;}

		#if PROTOBUF
		[ProtoBuf.ProtoMember(4)]
		#endif
		public NetworkAddress Destination {get;set;}

		#if PROTOBUF
		[ProtoBuf.ProtoMember(5)]
		#endif
		public byte[] Hash {get;set;}

		/// <summary>
		/// The initialization vector used to encrypt the message. If this is 
		/// set, then unserialize will expect it to be set
		/// </summary>
		#if PROTOBUF
		[ProtoBuf.ProtoMember(6)]
		#endif
		public byte[] IV { get; set; }

		// Redundancy is the number of ways this packet should be 
		// routed still... Each server that routes it will decrement
		// the redundancy level... Basically the number of server hops
		// that are allowed if servers are still connected to ones which don't
		// have a route...
		#if PROTOBUF
		[ProtoBuf.ProtoMember(7)]
		#endif
		public byte TTL { get; set; }

		public byte[] Key;

		#if PROTOBUF
		[ProtoBuf.ProtoMember(8)]
		#endif
		public byte[] Data { get; set; }

		/// <summary>
		/// The timestamp of when this message was created. Used in the Xref table to 
		/// remove old stale messages
		/// </summary>
		#if PROTOBUF
		[ProtoBuf.ProtoIgnore]
		#endif
		public DateTime Timestamp { get; set; }

		public NetworkMessage()
		{
			Options = NetworkMessageOptions.None;
			Timestamp = DateTime.UtcNow;
			Data = new byte[] { };
			TTL = 1;
		}

		public void SetIV(byte[] anIV)
		{
			IV = new byte[anIV.Length];
			Buffer.BlockCopy(anIV, 0, IV, 0, anIV.Length);
			Options |= NetworkMessageOptions.HasIV;
		}

		public bool HasOption(NetworkMessageOptions option)
		{
			return (Options & option) == option;
		}

		public bool IsEncrypted()
		{
			return HasOption(NetworkMessageOptions.Encrypted);
		}

		public bool IsCompressed()
		{
			return HasOption(NetworkMessageOptions.Compressed);
		}

	}
}
