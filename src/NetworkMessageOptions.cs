using System;

namespace TorlaNex.Network.Models
{
	/// <summary>
	/// The optional hints about this network message and how it should
	/// be routed and the information it contains
	/// </summary>
	[Flags]
	public enum NetworkMessageOptions
	{
		/// <summary>
		/// Values are powers of two so they combine; HasOption needs every bit of the tested value
		/// set.
		/// </summary>
		None = 0,
		Compressed = 1,
		Encrypted = 2,
		DontRoute = 4,
		TextString = 8,
		HasSource = 16,
		HasDestination = 32,
		HasTTL = 64,
		HasHash = 128,
		HasIV = 256
	}

}
