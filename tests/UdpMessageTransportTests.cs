/*
 * Each test gets a fresh pair of UdpMessageTransport instances on fixed loopback ports, started by
 * the constructor and stopped by Dispose. Received messages and errors from both sides go into
 * blocking collections so that tests can wait with timeouts.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

public class UdpMessageTransportTests : IDisposable
{
	static readonly IPEndPoint A = new(IPAddress.Loopback, 47001), B = new(IPAddress.Loopback, 47002);
	readonly UdpMessageTransport sender = new(A, B), receiver = new(B, A);
	readonly BlockingCollection<NetworkMessage> received = new();
	readonly BlockingCollection<Exception> errors = new();

	public UdpMessageTransportTests()
	{
		receiver.OnMessage += received.Add;
		sender.OnError += errors.Add;
		receiver.OnError += errors.Add;
		receiver.Start();
		sender.Start();
	}

	public void Dispose()
	{
		sender.Stop();
		receiver.Stop();
	}

	[Fact]
	public void SendsTypedPayloads()
	{
		var to = new NetworkAddress { Client = Guid.NewGuid() };
		sender.Send(NetworkMessageTypes.Chat, "hi", to);
		sender.Send(NetworkMessageTypes.Heartbeat, "beat");
		Assert.True(received.TryTake(out var chat, 5000));
		Assert.Equal((NetworkMessageTypes.Chat, "hi", NetworkMessageOptions.HasDestination, to.Client),
			(chat.MessageType, Text(chat.Data), chat.Options, chat.Destination.Client));
		Assert.True(received.TryTake(out var beat, 5000));
		// With no destination, Options is None and Destination is null after the round trip.
		Assert.Equal((NetworkMessageTypes.Heartbeat, "beat", NetworkMessageOptions.None, null),
			(beat.MessageType, Text(beat.Data), beat.Options, beat.Destination));
	}

	[Fact]
	public void ReportsErrors()
	{
		// A one-byte datagram that is not a valid message makes the receiver raise OnError, and
		// the next send still arrives, so the receive loop survives bad input.
		new UdpClient().Send(new byte[] { 0x67 }, 1, B);
		Assert.True(errors.TryTake(out _, 5000));
		sender.Send(NetworkMessageTypes.Chat, "after");
		Assert.True(received.TryTake(out _, 5000));
		receiver.Stop();
		sender.Stop();
		// Stopping the receiver raises no error, so the InvalidOperationException from this send
		// after Stop is the next item.
		sender.Send(new NetworkMessage());
		Assert.IsType<InvalidOperationException>(errors.Take());
	}

	static string Text(byte[] data) => Serializer.Deserialize<string>(new MemoryStream(data));
}
