/*
 * Returns Unity's device unique identifier as the device id.
 */
using UnityEngine;

namespace FENBENOR
{
	public class EmptyDeviceInfo : IDeviceInfo
	{
		public string DeviceId()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
