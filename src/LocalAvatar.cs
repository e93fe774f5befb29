/*
 * Holds a display name and a role number behind virtual accessors; the setters store whatever
 * value is passed, null included.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalAvatar
{
    public string mName;
    public int mRole;

    public LocalAvatar()
    {
    }

    public virtual string GetName()
    {
        return mName;
    }

    public virtual void SetName(string name)
    {
        mName = name;
    }
    public virtual int GetRole()
    {
        return mRole;
    }

    public virtual void SetRole(int role)
    {
        mRole = role;
    }
}
