/*
 * Two UDP transports on loopback ports act as peers, each bound to one port and sending to the
 * other. A chat message is polled from a queue fed by the receiver. The same sockets then carry
 * game operations: one is buffered and flushed, and one is sent directly.
 */
using System.Net;
using ProtoBuf;
using TorlaNex.Network;
using TorlaNex.Network.Models;

IPEndPoint a = new(IPAddress.Loopback, 47101), b = new(IPAddress.Loopback, 47102);
var sender = new UdpMessageTransport(a, b);
var receiver = new UdpMessageTransport(b, a);
var queue = new NetworkMessageQueue();
receiver.OnMessage += queue.Enqueue;
sender.Start();
receiver.Start();

sender.Send(NetworkMessageTypes.Chat, "Hello", new NetworkAddress { Client = Guid.NewGuid() });
NetworkMessage chat;
while (!queue.TryDequeue(out chat))
	Thread.Sleep(10);
Console.WriteLine($"{chat.MessageType}: {Text(chat.Data)}");

var ops = new NetworkOperationTransport<Op>(sender);
var handler = new NetworkOperationTransport<Op>(receiver);
var handled = 0;
handler.OnOperation += op =>
{
	handled++;
	Console.WriteLine($"{op.op} #{op.sequence}: {Text(op.data)}");
};
ops.EnqueueOutgoingOp(Op.Move, "north", 1);
ops.FlushOutgoingOps();
ops.SendOutgoingOp(Op.Attack, "dragon", 2);
// OnOperation fires only inside ProcessIncomingOps, so the handler and handled run on this thread
// alone.
while (handled < 2)
{
	Thread.Sleep(10);
	handler.ProcessIncomingOps();
}
sender.Stop();
receiver.Stop();

static string Text(byte[] data) => Serializer.Deserialize<string>(new MemoryStream(data));

enum Op { Move, Attack }
