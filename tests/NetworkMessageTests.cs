/// <summary>
/// Exercises NetworkMessage's option flags and protobuf round trip. SetIV keeps its own copy, since
/// editing the source array afterward leaves IV unchanged, and it sets HasIV. HasOption with
/// combined flags is true only when every flag is set: Encrypted alone fails the
/// Encrypted|Compressed check. Serializer.DeepClone keeps the type, options, TTL, addresses and
/// byte fields. Key comes back null and Timestamp differs from the original, so neither survives
/// the round trip unchanged.
/// </summary>
public class NetworkMessageTests
{
	[Fact]
	public void ComposesAMessage()
	{
		var iv = new byte[] { 1, 2 };
		var msg = new NetworkMessage();
		msg.SetIV(iv);
		iv[0] = 9;
		Assert.Equal(new byte[] { 1, 2 }, msg.IV);
		Assert.True(msg.HasOption(NetworkMessageOptions.HasIV));
		Assert.False(msg.IsEncrypted() || msg.IsCompressed());
		msg.Options |= NetworkMessageOptions.Encrypted;
		Assert.False(msg.HasOption(NetworkMessageOptions.Encrypted | NetworkMessageOptions.Compressed));
		msg.Options |= NetworkMessageOptions.Compressed;
		Assert.True(msg.IsEncrypted() && msg.IsCompressed());
	}

	[Fact]
	public void SerializesAMessage()
	{
		var msg = new NetworkMessage
		{
			MessageType = NetworkMessageTypes.Chat,
			Options = NetworkMessageOptions.HasSource | NetworkMessageOptions.HasTTL,
			Source = new() { Application = Guid.NewGuid() },
			Destination = new() { Server = Guid.NewGuid() },
			Hash = new byte[] { 4 },
			TTL = 3,
			Data = new byte[] { 5, 6 },
			Key = new byte[] { 7 },
			Timestamp = new DateTime(2000, 1, 1)
		};
		msg.SetIV(new byte[] { 8 });
		var back = Serializer.DeepClone(msg);
		Assert.Equal((msg.MessageType, msg.Options, msg.TTL), (back.MessageType, back.Options, back.TTL));
		Assert.Equal((msg.Source.Application, msg.Destination.Server), (back.Source.Application, back.Destination.Server));
		Assert.Equal(new[] { msg.Hash, msg.IV, msg.Data }, new[] { back.Hash, back.IV, back.Data });
		Assert.Null(back.Key);
		Assert.NotEqual(msg.Timestamp, back.Timestamp);
	}
}
