using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class AdCommon {

	// The test device id is the upper-case MD5 of this device's id.
	public static string DeviceIdForAdmob {
		get {
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier));
			return System.Convert.ToHexString(hash);
		}
	}
}
