using System;
using System.IO;
using ProtoBuf;
using TorlaNex.Network.Models;
using Xunit;

public class NetworkMessageTests
{
	[Fact]
	public void ComposesAMessage()
	{
		var iv = new byte[] { 1, 2, 3 };
		var msg = new NetworkMessage();
		msg.SetIV(iv);
		iv[0] = 9;
		Assert.Equal(new byte[] { 1, 2, 3 }, msg.IV);
		Assert.True(msg.HasOption(NetworkMessageOptions.HasIV));
		Assert.False(msg.IsEncrypted() || msg.IsCompressed());
		msg.Options |= NetworkMessageOptions.Encrypted;
		Assert.False(msg.HasOption(NetworkMessageOptions.Encrypted | NetworkMessageOptions.Compressed));
		msg.Options |= NetworkMessageOptions.Compressed;
		Assert.True(msg.HasOption(NetworkMessageOptions.Encrypted | NetworkMessageOptions.Compressed));
		Assert.True(msg.IsEncrypted() && msg.IsCompressed());
	}

	[Fact]
	public void SerializesAMessage()
	{
		var msg = new NetworkMessage
		{
			MessageType = NetworkMessageTypes.Chat,
			Options = NetworkMessageOptions.HasSource | NetworkMessageOptions.HasDestination,
			Source = new NetworkAddress { Application = Guid.NewGuid() },
			Destination = new NetworkAddress { Server = Guid.NewGuid(), Client = Guid.NewGuid() },
			Hash = new byte[] { 4, 5 },
			TTL = 3,
			Data = new byte[] { 6, 7, 8 },
			Key = new byte[] { 1 },
			Timestamp = new DateTime(2000, 1, 1)
		};
		msg.SetIV(new byte[] { 9 });
		var stream = new MemoryStream();
		Serializer.Serialize(stream, msg);
		stream.Position = 0;
		var back = Serializer.Deserialize<NetworkMessage>(stream);
		Assert.Equal(msg.MessageType, back.MessageType);
		Assert.Equal(msg.Options, back.Options);
		Assert.Equal(msg.Source.Application, back.Source.Application);
		Assert.Equal(msg.Destination.Server, back.Destination.Server);
		Assert.Equal(msg.Destination.Client, back.Destination.Client);
		Assert.Equal(msg.Hash, back.Hash);
		Assert.Equal(msg.IV, back.IV);
		Assert.Equal(msg.TTL, back.TTL);
		Assert.Equal(msg.Data, back.Data);
		Assert.Null(back.Key);
		Assert.NotEqual(msg.Timestamp, back.Timestamp);
	}
}
