using System;
using UnityEngine;

/// <summary>
/// Gets the game server link for a pending action: runs it at once on a live link, otherwise
/// connects (through the directory server while no game server address is known) and leaves the
/// action to run when the link is up, or its failure callback when it is not.
/// </summary>
[Serializable]
public class LoginManager
{
	[NonSerialized]
	static LoginManager mInstance;

	string mUpdateUrl = string.Empty;

	public static LoginManager Instance()
	{
		if (mInstance == null)
			mInstance = new LoginManager();
		return mInstance;
	}

	public virtual void ConnectServer(ConnectToDo todo)
	{
		ConnectServer(todo, true);
	}

	public virtual void ConnectServer(ConnectToDo todo, bool showDialog)
	{
		if (showDialog)
			SystemCaller.Instance().CreateLoadingDialog();

		// Only the game server client handles the replies; the second link answers a few commands.
		GameClient_GameServer client = G.GameClient_GS as GameClient_GameServer;
		if (client != null && client.IsConnected())
		{
			if (todo != null && todo.mToDo != null)
				todo.mToDo();
			return;
		}

		NetworkManager network = Singleton<NetworkManager>.Instance();
		network.EndClient();
		network.SetConnectToDo(todo);
		bool started = NetworkManager.IsVaildAddr() ? network.ConnectWebGameHost() : network.ConnectWebDirHost();
		if (!started)
		{
			network.SetConnectToDo(null);
			SystemCaller.Instance().CancelLoadingDialog();
			if (todo != null && todo.mFailToDo != null)
				todo.mFailToDo();
		}
	}

	/// <summary>
	/// The directory server refused this client version: the pending actions fail, and a dialog
	/// tells the player to update (its OK opens the update site when the server gave one).
	/// </summary>
	public virtual void VersionNotMatch(G2C_ServerInfo msg)
	{
		NetworkManager network = Singleton<NetworkManager>.Instance();
		ConnectToDo todo = network.GetConnectToDo();
		ConnectToDo thiefTodo = network.GetThiefConnectToDo();
		network.SetConnectToDo(null);
		network.SetThiefConnectToDo(null);
		network.EndClient();
		SystemCaller.Instance().CancelLoadingDialog();
		if (todo != null && todo.mFailToDo != null)
			todo.mFailToDo();
		if (thiefTodo != null && thiefTodo.mFailToDo != null)
			thiefTodo.mFailToDo();

		CallSysDialog dialog = new CallSysDialog();
		dialog.mTitle = GameMessageManager.Instance().GetString((int)TextForMATLID.TEXT_VERSION_UPDATE_TITLE);
		dialog.mText = GameMessageManager.Instance().GetString((int)TextForMATLID.TEXT_VERSION_NOT_MATCH);
		dialog.mOKText = GameMessageManager.Instance().GetString(1020);
		mUpdateUrl = msg.GetOPType() == '1' ? msg.GetWebSite() : string.Empty;
		if (!string.IsNullOrEmpty(mUpdateUrl))
			dialog.mOKCallBack = OpenUpdateSite;
		SystemCaller.Instance().CreateWarningDialog(dialog);
	}

	bool OpenUpdateSite(object obj)
	{
		SystemCaller.Instance().OpenWebSite(mUpdateUrl);
		return true;
	}

	/// <summary>
	/// This version has expired: the game quits.
	/// </summary>
	public virtual void ShutDown()
	{
		Application.Quit();
	}
}
