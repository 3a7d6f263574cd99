/*
 * Cloud storage calls that do nothing here: saves are dropped, lookups report no data and reads
 * return an empty string.
 */
using UnityEngine;

public class ICloudManager 
{
	
	public static bool icloudInited = false;

		public static void InitICloud (string goName ,string changeHandle)
		{

		}

		public static void SaveDataToICloud (string key, string value)
		{

		}

		public static bool HasDataFromICloud (string key)
		{
				return false;
		}

		public static string GetDataFromICloud (string key, string defaultValue)
		{
				return string.Empty;
		}
	
	
		public static void DeleteDataFromICloud (string key)
		{
		
		}

		/// <summary>
		/// True only on the iPhone player, and false there as well when a manager exists with
		/// supportICloud turned off.
		/// </summary>
		public static bool IcloudAllowd{
			get{
				if (Application.platform == RuntimePlatform.IPhonePlayer) {
					if (EgoManager.Current != null && !EgoManager.Current.supportICloud) 
					{
						return false;
					}

					return true;
				}
				return false;
			}
		}

	

}
