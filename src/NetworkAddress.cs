using System;
using TorlaNex.Network;

namespace TorlaNex.Network.Models
{
	#if PROTOBUF
	[ProtoBuf.ProtoContract]
	#endif
	public class NetworkAddress
    {

		public static NetworkAddress Default
		{
			get { return new NetworkAddress (); }
		}

        /// <summary>
        /// This guid represents the application ID. This is network address to send messages globally
		/// via all channels to the applications running
        /// </summary>
#if PROTOBUF
        [ProtoBuf.ProtoMember(1)]
#endif
        public Guid Application { get; set; }

        /// <summary>
        /// This guid represents the running server ID. This is the network address to send messages specifically
        /// to a server running
        /// </summary>
#if PROTOBUF
		[ProtoBuf.ProtoMember(2)]
#endif
        public Guid Server { get; set; }

        /// <summary>
        /// Client id is a network address that represents a client connected to a server. This is
        /// essentially its connection ID being respresented.
        /// </summary>
#if PROTOBUF
        [ProtoBuf.ProtoMember(3)]
#endif
        public Guid Client { get; set; }

        public NetworkAddress()
        {
			Application = Server = Client = Guid.Empty;
        }

    }
}
