/*
 * Keeps a capped in-memory chat history and notifies registered listeners on each new message.
 * AddChat appends the message, trims the list to the newest 50 and then calls OnNewChat on every
 * listener. GetChatText renders the history one line per message.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class WebChatManager
{
    [Serializable]
    public class ChatPlayer
    {
        public int mPlayerId;
        public string mText;
    }
    private List<INotifyChat> mNotifyList;
    /// <summary>
    /// GetChatList returns this live list itself, not a copy.
    /// </summary>
    private List<ChatPlayer> mChatList;
    public WebChatManager()
    {
        mNotifyList = new List<INotifyChat>();
        mChatList = new List<ChatPlayer>();
    }
    public virtual void Reg( INotifyChat notify ) => mNotifyList.Add( notify );
    /// <summary>
    /// List.Remove drops only the first matching entry, so a listener registered twice stays once.
    /// </summary>
    public virtual void UnReg( INotifyChat notify ) => mNotifyList.Remove( notify );
    public virtual List<ChatPlayer> GetChatList() => mChatList;
    public virtual void AddChat( int id, string text )
    {
        ChatPlayer chat = new ChatPlayer();
        chat.mPlayerId = id;
        chat.mText = text;
        mChatList.Add( chat );
        // At most one entry is removed per call, which keeps the list at 50 because each call adds
        // one.
        if ( mChatList.Count > 50 )
        {
            mChatList.RemoveAt( 0 );
        }
        // Listeners are called after trimming, so they see the capped list.
        for ( int i = 0; i < mNotifyList.Count; i++ )
        {
            mNotifyList[i].OnNewChat();
        }
    }
    public virtual string GetChatText()
    {
        string fullText=string.Empty;
        for(int i=0;i<mChatList.Count;i++)
        {
            // For example, AddChat(7, "hi") renders as "7: hi\n", and an empty history gives an
            // empty string.
            fullText=RuntimeServices.op_Addition( fullText, Convert.ToString( mChatList[i].mPlayerId ) );
            fullText = RuntimeServices.op_Addition( fullText, ": " );
            fullText = RuntimeServices.op_Addition( fullText, mChatList[i].mText );
            fullText = RuntimeServices.op_Addition( fullText, "\n" );
        }
        return fullText;
    }
}
