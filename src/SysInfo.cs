/*
 * Supplies the device name and a cached device ID derived from Unity's unique identifier, which
 * SetDeviceId can override.
 */
using UnityEngine;

[System.Serializable]
public class SysInfo
{
	[System.NonSerialized] private const int MAX_IMEI_SIZE 	= 32;
	[System.NonSerialized] public static string IMEI = string.Empty;

	public static string GetDeviceId()
	{	
		// The ID is built only while the cache is empty, so assigning an empty ID through
		// SetDeviceId makes the next call rebuild it.
		if (string.Empty == IMEI)
		{
			byte[] szIMEI = new byte[MAX_IMEI_SIZE];
			StringEx.ToUnicodeByte( UnityEngine.SystemInfo.deviceUniqueIdentifier, szIMEI );
			// The 32-byte buffer's final two bytes are zeroed before it is converted back to a
			// string.
			szIMEI[MAX_IMEI_SIZE - 1] = 0x00;
			szIMEI[MAX_IMEI_SIZE - 2] = 0x00;
			IMEI = StringEx.FromUnicodeByte( szIMEI );
		}
		
		return IMEI;
	}

	public static string GetDeviceName()
	{
		return SystemInfo.deviceName;
	}
	
	public static void SetDeviceId(string id)
	{
		IMEI = id;
	}
}
