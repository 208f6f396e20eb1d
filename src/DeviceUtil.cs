using System;
using UnityEngine;


public class DeviceUtil {

	/// <summary>
	/// Both paths read the same property, so an exception thrown by it in the try is thrown again
	/// from the catch.
	/// </summary>
	public static string GetDeviceID()
	{
		string deviceUniqueIdentifier = string.Empty;
		try
		{
			deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
			return deviceUniqueIdentifier;
		}
		catch (Exception)
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
