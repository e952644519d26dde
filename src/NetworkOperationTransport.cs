/*
 * Carries enum-typed game operations over a message transport. Outgoing ops get a
 * protobuf-serialized payload and are either buffered until FlushOutgoingOps or sent at once as
 * GameLogic messages. Incoming GameLogic messages are deserialized in the transport's receive
 * callback and placed on a concurrent queue. They reach OnOperation only when ProcessIncomingOps
 * drains that queue, so handlers run on the caller's thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using TorlaNex.Network.Models;

namespace TorlaNex.Network
{
	public class NetworkOperationTransport<E> : INetworkOperationTransport where E : struct, Enum
	{
		public event Action<INetworkOperation<E>> OnOperation;

		public bool IsAuthenticated { get; set; }

		private readonly IMessageTransport transport;
		private readonly List<INetworkOperation> outgoing = new List<INetworkOperation>();
		private readonly ConcurrentQueue<INetworkOperation> incoming = new ConcurrentQueue<INetworkOperation>();

		public NetworkOperationTransport(IMessageTransport transport)
		{
			this.transport = transport;
			transport.OnMessage += msg =>
			{
				// Messages of any other type are ignored here.
				if (msg.MessageType == NetworkMessageTypes.GameLogic)
					EnqueueIncomingOp(Serializer.Deserialize<NetworkOperation<E>>(new MemoryStream(msg.Data)));
			};
		}

		public void EnqueueOutgoingOp<T>(Enum op, T data, long seq = 0L)
		{
			EnqueueOutgoingOp(Create(op, data, seq));
		}

		public void SendOutgoingOp<T>(Enum op, T data, long seq = 0L)
		{
			SendOutgoingOp(Create(op, data, seq));
		}

		public void EnqueueOutgoingOp(INetworkOperation op)
		{
			outgoing.Add(op);
		}

		public void SendOutgoingOp(INetworkOperation op)
		{
			// The cast requires op to be a NetworkOperation<E>; any other implementation throws
			// InvalidCastException before anything is sent.
			transport.Send(NetworkMessageTypes.GameLogic, (NetworkOperation<E>)op);
		}

		public void FlushOutgoingOps()
		{
			foreach (var op in outgoing)
				SendOutgoingOp(op);
			// The list is cleared after the loop, so each buffered op goes out once per flush.
			outgoing.Clear();
		}

		public void EnqueueIncomingOp(INetworkOperation op)
		{
			incoming.Enqueue(op);
		}

		public void ProcessIncomingOps()
		{
			while (incoming.TryDequeue(out var op))
				OnOperation?.Invoke((INetworkOperation<E>)op);
		}

		private static NetworkOperation<E> Create<T>(Enum op, T data, long seq)
		{
			// Unboxing with (E) needs op to be exactly of type E, or it throws
			// InvalidCastException; destination is left at its default.
			return new NetworkOperation<E> { op = (E)op, sequence = seq, data = UdpMessageTransport.Serialize(data) };
		}
	}
}
