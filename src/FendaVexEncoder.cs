/*
 * Builds MD5 hashes that tie a PlayerPrefs entry to this device. EncodeUserKey hashes a name with
 * two configured keys and the device id to form the storage key. EncodeUserData hashes the name
 * and value the same way. VerifyUserData checks that the string stored under that key equals a
 * fresh data hash.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class FendaVexEncoder
{
    public static string EncodeUserData(string str, object value)
    {
        string temp = StringEx.ComposeString(new string[]
        {
            PELNEVELKeysManager.Instance().GetKeys(23688),
            str,
            PELNEVELKeysManager.Instance().GetKeys(23689),
            value.ToString(),
            SysInfo.GetDeviceId()
        });
        return Encrypt.ToMD5_32(temp);
    }
    public static string EncodeUserKey(string str)
    {
        string temp = StringEx.ComposeString(new string[]{
            PELNEVELKeysManager.Instance().GetKeys(23690), 
            str,
            PELNEVELKeysManager.Instance().GetKeys(23691), 
            SysInfo.GetDeviceId()
        });

        return Encrypt.ToMD5_32(temp);
    }

    public static bool VerifyUserData(string str, object value)
    {
        string skey = EncodeUserKey(str);
        string sdata = EncodeUserData(str, value.ToString());

        return (PlayerPrefs.GetString(skey) == sdata);
    }
}
