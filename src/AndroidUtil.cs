/*
 * Reads the running Android app's first signing certificate through JNI calls on the current Unity
 * activity's PackageManager and compares its Java hashCode with an expected value.
 */
using UnityEngine;

public class AndroidUtil  {

	public static bool CheckSignatures(int hashCode)
	{
		int unsignedByte = GetSignatureHash();
		
		if(unsignedByte == hashCode)
		{
			return true;
		}
		
		return false;
	}
	
	public static int GetSignatureHash () 
	{ 	
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"); 
		
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		
		string packageName = currentActivity.Call<string>("getPackageName");
		
		int GET_SIGNATURES = pm.GetStatic<int>("GET_SIGNATURES"); 
		
		AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, GET_SIGNATURES); 
		
		AndroidJavaObject[] signatures= packageInfo.Get<AndroidJavaObject[]>("signatures"); 
		
		
		// When no signature is returned the hash is 0, so CheckSignatures then passes only if 0
		// was expected.
		if (signatures != null && signatures.Length > 0) 
		{
			
			int unsignedByte = signatures[0].Call<int>("hashCode");
			return unsignedByte;
		}	 
		return 0;
	} 
}
