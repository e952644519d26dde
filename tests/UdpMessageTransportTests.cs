using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ProtoBuf;
using TorlaNex.Network;
using TorlaNex.Network.Models;
using Xunit;

public class UdpMessageTransportTests : IDisposable
{
	static readonly IPEndPoint A = new IPEndPoint(IPAddress.Loopback, 47001);
	static readonly IPEndPoint B = new IPEndPoint(IPAddress.Loopback, 47002);
	readonly UdpMessageTransport sender = new UdpMessageTransport(A, B);
	readonly UdpMessageTransport receiver = new UdpMessageTransport(B, A);
	readonly BlockingCollection<NetworkMessage> received = new BlockingCollection<NetworkMessage>();
	readonly BlockingCollection<Exception> errors = new BlockingCollection<Exception>();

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
		sender.Send(NetworkMessageTypes.Chat, "hello", to);
		sender.Send(NetworkMessageTypes.Heartbeat, 42);
		Assert.True(received.TryTake(out var chat, 5000));
		Assert.Equal(NetworkMessageTypes.Chat, chat.MessageType);
		Assert.Equal("hello", Serializer.Deserialize<string>(new MemoryStream(chat.Data)));
		Assert.Equal(to.Client, chat.Destination.Client);
		Assert.True(chat.HasOption(NetworkMessageOptions.HasDestination));
		Assert.True(received.TryTake(out var beat, 5000));
		Assert.Equal(NetworkMessageTypes.Heartbeat, beat.MessageType);
		Assert.Equal(42, Serializer.Deserialize<int>(new MemoryStream(beat.Data)));
		Assert.Null(beat.Destination);
		Assert.Equal(NetworkMessageOptions.None, beat.Options);
	}

	[Fact]
	public void ReportsErrors()
	{
		using (var raw = new UdpClient())
			raw.Send(new byte[] { 0x67, 0x61 }, 2, B);
		Assert.True(errors.TryTake(out _, 5000));
		sender.Send(NetworkMessageTypes.Chat, "after");
		Assert.True(received.TryTake(out _, 5000));
		receiver.Stop();
		sender.Stop();
		sender.Send(new NetworkMessage());
		Assert.IsType<InvalidOperationException>(errors.Take());
	}
}
