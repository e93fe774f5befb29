/*
 * Connectionless client built with IPAddress.Any and port 0. Like the TCP clients, it decodes and
 * unpacks each datagram, but it handles only the server-list reply and logs that reply's IP and
 * port.
 */
using System;
using UnityEngine;

[Serializable]
public class UDPClient_Thief : UDPClient
{
    public UDPClient_Thief()
        : base(System.Net.IPAddress.Any, 0, SOCKET_REVC_BUFF_SIZE, SOCKET_SEND_BUFF_SIZE)
    {
		
	}
	
	protected override void OnReceiveData( NetMessage message )
	{
        OnlinePacket packet = new OnlinePacket(message);
        if (!packet.Decode())
        {
            DebugLog.Error("can't decode packet");
            return;
        }


        if ( !packet.UnPack() )
        {
            DebugLog.Error("can't unpack packet!! size: " + message.GetTotalMessageSize() );
            return;
        }

        // The return code is cast to int here, unlike the uint used by the TCP clients.
        ProcessCmd(packet.GetMsgId(), packet.GetIMEICode(), (int)packet.GetCode(),
            message.GetBackData());
	}
	
	private bool ProcessCmd(int msgId, string userId, int code, byte[] data)
	{
        bool ret = false;

        switch(msgId)
        {
			case (int)eWebMSGID.eWebCmd_GetSvrList:
				ret = Process_ServerInfo(data, code);
				break;
        }

        return ret;
	}
	
	private bool Process_ServerInfo(byte[] data, int code )
	{
		G2C_ServerInfo msg = new G2C_ServerInfo();
        msg.SetBytes(data);
		// Only logs the address; nothing is stored in NetworkManager.
		Debug.Log(msg.GetIP() + " " + msg.GetPort());
        return true;
	}
}
