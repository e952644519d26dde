/*
 * Checks over loopback UDP that an enqueued op stays unsent until FlushOutgoingOps, while
 * SendOutgoingOp goes out at once. Watching receiver.OnMessage directly shows one datagram before
 * the flush and none in a further 200 ms. Arrived ops reach OnOperation only through
 * ProcessIncomingOps.
 */
using System.Collections.Concurrent;
using System.Net;

public class NetworkOperationTransportTests
{
	enum Op { Move, Attack }

	[Fact]
	public void SendsOperations()
	{
		IPEndPoint a = new(IPAddress.Loopback, 47011), b = new(IPAddress.Loopback, 47012);
		var sender = new UdpMessageTransport(a, b);
		var receiver = new UdpMessageTransport(b, a);
		var ops = new NetworkOperationTransport<Op>(sender);
		var handler = new NetworkOperationTransport<Op>(receiver);
		var handled = new List<INetworkOperation<Op>>();
		handler.OnOperation += handled.Add;
		var arrived = new BlockingCollection<NetworkMessage>();
		receiver.OnMessage += arrived.Add;
		sender.Start();
		receiver.Start();
		ops.EnqueueOutgoingOp(Op.Move, "north", 1);
		ops.SendOutgoingOp(Op.Attack, "dragon", 2);
		Assert.True(arrived.TryTake(out _, 5000));
		Assert.False(arrived.TryTake(out _, 200));
		Assert.Empty(handled);
		ops.FlushOutgoingOps();
		Assert.True(arrived.TryTake(out _, 5000));
		handler.ProcessIncomingOps();
		// Attack comes first because it arrived, and was queued, before Move was flushed.
		Assert.Equal(new[] { "Attack 2 dragon", "Move 1 north" },
			handled.Select(op => $"{op.op} {op.sequence} {Serializer.Deserialize<string>(new MemoryStream(op.data))}"));
		sender.Stop();
		receiver.Stop();
	}
}
