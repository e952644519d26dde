/// <summary>
/// Checks that messages come out in FIFO order through both Dequeue and TryDequeue, and that Count
/// and Reset track the contents. It also checks that on an empty queue TryDequeue returns false
/// with null while Dequeue throws InvalidOperationException.
/// </summary>
public class NetworkMessageQueueTests
{
	[Fact]
	public void QueuesMessagesInOrder()
	{
		var queue = new NetworkMessageQueue();
		NetworkMessage first = new(), second = new();
		queue.Enqueue(first);
		queue.Enqueue(second);
		Assert.Equal(2, queue.Count);
		Assert.Same(first, queue.Dequeue());
		Assert.True(queue.TryDequeue(out var item));
		Assert.Same(second, item);
		queue.Enqueue(first);
		queue.Reset();
		Assert.Equal(0, queue.Count);
	}

	[Fact]
	public void EmptyQueue()
	{
		var queue = new NetworkMessageQueue();
		Assert.False(queue.TryDequeue(out var item));
		Assert.Null(item);
		Assert.Throws<InvalidOperationException>(() => queue.Dequeue());
	}
}
