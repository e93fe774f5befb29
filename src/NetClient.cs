using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// TCP client socket, polled from the frame: Connect starts a non-blocking connect, and Update
/// reports its outcome (OnConnectStateChanged), reads what has arrived, hands each whole message
/// to OnReceiveData, sends what is queued, and reports a lost connection (OnDisconnected).
/// </summary>
[Serializable]
public class NetClient
{
	[NonSerialized]
	protected Socket mSocket;
	bool mConnecting;
	bool mConnected;
	bool mEnding;

	byte[] mReceiveBuff;
	byte[] mProcessBuff;
	int mCurProcessFillSize;
	List<byte> mSendQueue = new List<byte>();

	public NetClient(int receiveBuffSize, int processBuffSize)
	{
		mReceiveBuff = new byte[receiveBuffSize];
		mProcessBuff = new byte[processBuffSize];
	}

	public virtual Socket GetSocket()
	{
		return mSocket;
	}

	public virtual bool IsConnected()
	{
		return mConnected;
	}

	public virtual bool Create()
	{
		if (mSocket != null)
		{
			DebugLog.Error("Socket has been create!!");
			return false;
		}
		mEnding = false;
		mCurProcessFillSize = 0;
		mSendQueue.Clear();
		return true;
	}

	/// <summary>
	/// Starts connecting; false when the connect could not even start. The outcome comes from
	/// Update.
	/// </summary>
	public virtual bool Connect(IPAddress ip, int port)
	{
		if (ip == null || mSocket != null)
			return false;
		try
		{
			mSocket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			mSocket.Blocking = false;
			mSocket.NoDelay = true;
			mConnecting = true;
			mSocket.Connect(new IPEndPoint(ip, port));
		}
		catch (SocketException e)
		{
			if (e.SocketErrorCode != SocketError.WouldBlock && e.SocketErrorCode != SocketError.InProgress
				&& e.SocketErrorCode != SocketError.AlreadyInProgress)
			{
				DebugLog.Error(e);
				CloseSocket();
				return false;
			}
		}
		catch (Exception e)
		{
			DebugLog.Error(e);
			CloseSocket();
			return false;
		}
		return true;
	}

	public virtual void Update(float deltaTime)
	{
		if (mSocket == null)
			return;
		if (mConnecting)
		{
			UpdateConnect();
			return;
		}
		if (!mConnected)
			return;
		if (!FlushSend())
			return;
		if (mEnding)
		{
			if (mSendQueue.Count == 0)
				CloseSocket();
			return;
		}
		Receive();
	}

	/// <summary>
	/// Sends what is queued in the fixed step too, so a request goes out without waiting a frame.
	/// </summary>
	public virtual void FixedUpdate(float deltaTime)
	{
		if (mSocket != null && mConnected)
			FlushSend();
	}

	void UpdateConnect()
	{
		try
		{
			// A refused connect also makes the socket writable, with its error set.
			if (mSocket.Poll(0, SelectMode.SelectError)
				|| mSocket.Poll(0, SelectMode.SelectWrite) && (int)mSocket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Error) != 0)
			{
				ConnectFailed();
			}
			else if (mSocket.Poll(0, SelectMode.SelectWrite))
			{
				mConnecting = false;
				mConnected = true;
				OnConnectStateChanged(EConnectState.Succeed);
			}
		}
		catch (Exception e)
		{
			DebugLog.Error(e);
			ConnectFailed();
		}
	}

	void ConnectFailed()
	{
		CloseSocket();
		OnConnectStateChanged(EConnectState.Fail);
	}

	void Receive()
	{
		try
		{
			while (mSocket != null && mSocket.Poll(0, SelectMode.SelectRead))
			{
				int size = mSocket.Available > 0 ? mSocket.Receive(mReceiveBuff) : 0;
				if (size <= 0)
				{
					Disconnect(EDisconnectReason.Lost);
					return;
				}
				if (mCurProcessFillSize + size > mProcessBuff.Length)
				{
					DebugLog.Error("[NetClient] ProcessBuffSize overflow!!!!!!");
					size = mProcessBuff.Length - mCurProcessFillSize;
				}
				Buffer.BlockCopy(mReceiveBuff, 0, mProcessBuff, mCurProcessFillSize, size);
				mCurProcessFillSize += size;
				ProcessReceived();
			}
		}
		catch (SocketException e)
		{
			if (e.SocketErrorCode != SocketError.WouldBlock)
				Disconnect(EDisconnectReason.Lost);
		}
	}

	void ProcessReceived()
	{
		NetMessage message = NetMessage.UnPackMessage(mProcessBuff, 0, mCurProcessFillSize);
		while (message != null)
		{
			int messageByteSize = message.GetTotalMessageSize();
			mCurProcessFillSize -= messageByteSize;
			Buffer.BlockCopy(mProcessBuff, messageByteSize, mProcessBuff, 0, mCurProcessFillSize);
			try
			{
				OnReceiveData(message);
			}
			catch (Exception e)
			{
				DebugLog.Error(e);
			}
			// A handler may have ended this client.
			if (mSocket == null)
				return;
			message = NetMessage.UnPackMessage(mProcessBuff, 0, mCurProcessFillSize);
		}
	}

	/// <summary>
	/// Queues the packet's wire bytes and sends as much as the socket takes now.
	/// </summary>
	public virtual bool SendNetMessage(NetPacketBase packet)
	{
		if (mSocket == null || mEnding)
			return false;
		byte[] data = packet.PackMessage();
		if (data == null)
			return false;
		mSendQueue.AddRange(data);
		return !mConnected || FlushSend();
	}

	bool FlushSend()
	{
		if (mSendQueue.Count == 0)
			return true;
		try
		{
			byte[] data = mSendQueue.ToArray();
			int sent = mSocket.Send(data);
			mSendQueue.RemoveRange(0, sent);
		}
		catch (SocketException e)
		{
			if (e.SocketErrorCode != SocketError.WouldBlock)
			{
				Disconnect(EDisconnectReason.Lost);
				return false;
			}
		}
		return true;
	}

	public virtual void Disconnect(EDisconnectReason reason)
	{
		CloseSocket();
		OnDisconnected(reason);
	}

	/// <summary>
	/// Ends the connection from this side: reports Self at once, and closes the socket once what is
	/// queued has been sent (at once when nothing is).
	/// </summary>
	public virtual void RealEndSocket()
	{
		if (mEnding)
			return;
		mEnding = true;
		if (mSocket == null || !mConnected || mSendQueue.Count == 0)
			CloseSocket();
		OnDisconnected(EDisconnectReason.Self);
	}

	public virtual bool IsRealEndSocket()
	{
		return mSocket == null;
	}

	void CloseSocket()
	{
		if (mSocket != null)
		{
			try
			{
				if (mConnected)
					mSocket.Shutdown(SocketShutdown.Both);
			}
			catch (Exception)
			{
			}
			mSocket.Close();
		}
		mSocket = null;
		mConnecting = false;
		mConnected = false;
		mCurProcessFillSize = 0;
		mSendQueue.Clear();
	}

	protected virtual void OnConnectStateChanged(EConnectState state)
	{
	}

	protected virtual void OnDisconnected(EDisconnectReason reason)
	{
	}

	protected virtual void OnReceiveData(NetMessage message)
	{
	}
}
