/*
 * Sends and receives protobuf-encoded NetworkMessage datagrams between a fixed local and remote
 * endpoint. Start binds the socket and begins an async loop that raises OnMessage for each
 * datagram. Every public Send funnels into one private method, which reports failures through
 * OnError instead of throwing, including a send before Start or after Stop. Stop clears client
 * before closing it, so the receive loop sees the change, ends and suppresses the resulting
 * exception.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;
using TorlaNex.Network.Models;

namespace TorlaNex.Network
{
	public class UdpMessageTransport : IMessageTransport
	{
		public event Action<Exception> OnError;
		public event Action<NetworkMessage> OnMessage;

		private readonly IPEndPoint local, remote;
		private UdpClient client;

		public UdpMessageTransport(IPEndPoint local, IPEndPoint remote)
		{
			this.local = local;
			this.remote = remote;
		}

		public void Start()
		{
			client = new UdpClient(local);
			Receive(client);
		}

		public void Stop()
		{
			var udp = client;
			client = null;
			udp?.Close();
		}

		public void Send(NetworkMessage msg)
		{
			Send(() => msg);
		}

		public void Send<T>(NetworkMessageTypes MessageType, T Payload)
		{
			Send(MessageType, Payload, null);
		}

		public void Send<T>(NetworkMessageTypes MessageType, T Payload, NetworkAddress Destination)
		{
			Send(() => new NetworkMessage
			{
				MessageType = MessageType,
				Options = Destination == null ? NetworkMessageOptions.None : NetworkMessageOptions.HasDestination,
				Destination = Destination,
				Data = Serialize(Payload)
			});
		}

		internal static byte[] Serialize<T>(T value)
		{
			var stream = new MemoryStream();
			Serializer.Serialize(stream, value);
			return stream.ToArray();
		}

		/// <summary>
		/// The message is built inside the try, so payload serialization failures also go to
		/// OnError.
		/// </summary>
		private void Send(Func<NetworkMessage> build)
		{
			try
			{
				var udp = client;
				if (udp == null)
					throw new InvalidOperationException("Not started.");
				var datagram = Serialize(build());
				udp.Send(datagram, datagram.Length, remote);
			}
			catch (Exception e)
			{
				OnError?.Invoke(e);
			}
		}

		private async void Receive(UdpClient udp)
		{
			// The loop runs only while this socket is the current one; Stop or a later Start ends
			// it.
			while (udp == client)
			{
				try
				{
					var datagram = (await udp.ReceiveAsync()).Buffer;
					// A datagram that fails to deserialize lands in the catch and raises OnError,
					// and the loop then waits for the next datagram.
					OnMessage?.Invoke(Serializer.Deserialize<NetworkMessage>(new MemoryStream(datagram)));
				}
				catch (Exception e)
				{
					// The close by Stop ends the receive quietly.
					if (udp == client)
						OnError?.Invoke(e);
				}
			}
		}
	}
}
