/*
 * Categories for NetworkMessage.MessageType, numbered explicitly from 0 so each name keeps a fixed
 * integer value.
 */
namespace TorlaNex.Network.Models
{
	public enum NetworkMessageTypes
	{
		GameLogic = 0,
		GameLogicResponse = 1,
		Authentication = 2,
		Social = 3,
		Analytics = 4,
		Battle = 5,
		Chat = 6,
		ClientErrorLog = 7,
        Heartbeat = 8,
        IPCAccountManager = 9,
        IPCRouting = 10,
        IPCServerControl = 11,
        IPCGameLogic = 12
    }
}
