/*
 * Returns the device unique identifier that Unity's SystemInfo reports.
 */
using System;
using UnityEngine;


public class DeviceUtil {

	public static string GetDeviceID()
	{
		try
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
		catch (Exception)
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
