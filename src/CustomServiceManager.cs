/*
 * Sends a player's customer-service message to the server and shows the outcome. DoSend checks and
 * stores the text, LoginManager connects, NetRequestSend sends the stored text, and
 * NetReceiveCustomService closes the client and shows a result dialog.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CustomServiceManager
{
    [NonSerialized]
    public const int SEND_MAX_INPUT_LEN = 100;

    [NonSerialized]
    private static CustomServiceManager mInstance;

    private string mContent;

    public CustomServiceManager()
    {
        mContent = string.Empty;
    }

    public static CustomServiceManager Instance()
    {
        if (null == mInstance)
        {
            mInstance = new CustomServiceManager();
        }

        return mInstance;
    }

    /// <summary>
    /// 接收返回数据
    /// </summary>
    /// <param name="serverMsg"></param>
    /// <param name="msgCode"></param>
    public virtual void NetReceiveCustomService(G2C_SendCustomService serverMsg, uint msgCode)
    {
        if (null == serverMsg)
        {
            return;
        }

        // Only the success code and EGEC_Fail_End get a dialog; other codes just close the client
        // and the loading dialog.
        Singleton<NetworkManager>.Instance().EndClient();
        SystemCaller.Instance().CancelLoadingDialog();

        EGEC code = (EGEC)msgCode;
        switch (code)
        {
            case EGEC.EGEC_Success: //1
            {
                SendResultPop(GameMessageManager.Instance().GetString(1250),
                    GameMessageManager.Instance().GetString(1252), GameMessageManager.Instance().GetString(1020));
            }
                break;
            case EGEC.EGEC_Fail_End: //1018
            {
                SendResultPop(GameMessageManager.Instance().GetString(1250),
                    GameMessageManager.Instance().GetString(1251), GameMessageManager.Instance().GetString(1020));
            }
                break;
        }
    }

    public virtual string DoSend(string Content)
    {
        // Text of 1 to 100 characters is accepted; 101 characters, for example, returns the
        // warning text and sends nothing. An empty return means the request was started, so
        // callers tell the two cases apart by the string.
        if (string.IsNullOrEmpty(Content) || Content.Length > SEND_MAX_INPUT_LEN)
        {
            //return Info
            return GameMessageManager.Instance().GetString(1249);
        }

        // The text is kept in a field because NetRequestSend runs later, as the connection
        // callback, and reads it from there.
        mContent = Content;
        Debug.LogError("DoSend content:" + mContent);
        //Send Request
        var condiction = new ConnectToDo();
        condiction.mToDo = NetRequestSend;
        condiction.mFailToDo = NetSendFail;
        LoginManager.Instance().ConnectServer(condiction);

        return string.Empty;
    }

    void  SendResultPop(string title, string text, string okText)
    {
        var kDialog = new CallSysDialog();
        kDialog.mTitle = title;
        kDialog.mText = text;
        kDialog.mOKText = okText;
        SystemCaller.Instance().CreateWarningDialog(kDialog);
    }

    void  NetSendFail()
    {
        var kDialog = new CallSysDialog();
        kDialog.mTitle = GameMessageManager.Instance().GetString(1250);
        kDialog.mText = GameMessageManager.Instance().GetString(1253);
        kDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(kDialog);
    }

    void  NetRequestSend()
    {
        // If there is no game client, nothing is sent.
        if (null != G.GameClient_GS)
        {
            Debug.LogError("NetRequestSend content:" + mContent);
            G.GameClient_GS.SendData((int)FendaVexEncode.EGameItem_CSMsgID.CSID_UploadCSRegData,
                new C2G_SendCustomService(mContent));
        }
    }
}
