/*
 * Contract for sending whole messages or typed payloads, optionally to a destination, with events
 * for incoming messages and errors.
 */
using System;

namespace TorlaNex.Network.Models
{
	public interface IMessageTransport
    {
		event Action<Exception> OnError;
		event Action<NetworkMessage> OnMessage;

        void Send (NetworkMessage msg);
		void Send<T>(NetworkMessageTypes MessageType, T Payload);
		void Send<T>(NetworkMessageTypes MessageType, T Payload, NetworkAddress Destination);
		void Start();
        void Stop();

    }
}
