/*
 * Operations carry an enum code, sequence number, bytes and a destination Guid; the transport
 * offers queueing with a flush, direct sending, and queueing then processing of incoming
 * operations.
 */
using System;

namespace TorlaNex.Network.Models
{
	public interface INetworkOperation
	{
		System.Enum op { get; set; }
		long sequence { get; set; }
		byte[] data { get; set; }
		System.Guid destination { get; set; }
	}

	public interface INetworkOperation<E> : INetworkOperation
	{
		/// <summary>
		/// Hides the base Enum-typed op with the concrete enum E, so one implementation exposes
		/// both views.
		/// </summary>
		new E op { get; set; }
	}

	public interface INetworkOperationTransport
	{
		bool IsAuthenticated { get; }
        void EnqueueOutgoingOp<T>(Enum op, T data, long seq = 0L);
		void SendOutgoingOp<T>(Enum op, T data, long seq = 0L);
		void EnqueueOutgoingOp(INetworkOperation op);
		void SendOutgoingOp(INetworkOperation op);
		void FlushOutgoingOps();
		void EnqueueIncomingOp(INetworkOperation op);
		void ProcessIncomingOps();
	}
}
