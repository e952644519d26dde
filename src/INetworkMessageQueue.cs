/*
 * Contract for a counted queue of network messages; TryDequeue returns whether an item was taken.
 */
namespace TorlaNex.Network.Models
{
    public interface INetworkMessageQueue
    {
        int Count { get; }

        void Enqueue(NetworkMessage item);
        NetworkMessage Dequeue();
        void Reset();
        bool TryDequeue(out NetworkMessage item);
    }
}
