/*
 * A FIFO queue of NetworkMessage in which every operation locks the inner queue, so transport
 * receive callbacks can enqueue while another thread drains it.
 */
using System.Collections.Generic;
using TorlaNex.Network.Models;

namespace TorlaNex.Network
{
	public class NetworkMessageQueue : INetworkMessageQueue
	{
		private readonly Queue<NetworkMessage> queue = new Queue<NetworkMessage>();

		public int Count
		{
			get { lock (queue) return queue.Count; }
		}

		public void Enqueue(NetworkMessage item)
		{
			lock (queue) queue.Enqueue(item);
		}

		public NetworkMessage Dequeue()
		{
			lock (queue) return queue.Dequeue();
		}

		public void Reset()
		{
			lock (queue) queue.Clear();
		}

		public bool TryDequeue(out NetworkMessage item)
		{
			lock (queue)
			{
				bool any = queue.Count > 0;
				// On an empty queue this returns false with item null, where Dequeue would throw.
				item = any ? queue.Dequeue() : null;
				return any;
			}
		}
	}
}
