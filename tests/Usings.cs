global using ProtoBuf;
global using TorlaNex.Network;
global using TorlaNex.Network.Models;
global using Xunit;
