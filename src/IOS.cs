/*
 * Declares native iOS dialog functions; the __Internal import binds them to code linked into the
 * app binary rather than to a separate library.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOS  {

	[DllImport ("__Internal")]
	public static extern void IOSAlert (string goName ,string title, string message, string positiveLabel, string neutralLabel, string negativeLabel, string positiveHandle, string neutralHandle, string negativeHandle);
	
	[DllImport ("__Internal")]
	public static extern void IOSShowDialog (string title, string message);
	
	[DllImport ("__Internal")]
	public static extern void IOSCloseDialog ();

}
