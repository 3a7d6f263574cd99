/*
 * A static facade that stores keyed values either through ICloudManager or through the local
 * PlayerPrefsFile. Every key is first prefixed with userId by ExchangeKey. A call goes to iCloud
 * only when IcloudAllowd is true and its iCloudSave flag is set. Local writes and deletes are
 * followed by Save. Typed overloads convert values to and from strings, and Init wires the file's
 * save callbacks to the On_DataSaving and On_DataSaveEnd events.
 */
using UnityEngine;

/// <summary>
/// 数据存储管理器，会同时保存iCloud与本地数据。
/// 为了防止iCloud与本地数据不同步，读取数据要特别小心。
/// </summary>
public class DataManager {
	public delegate void UserIdChanged();
	public static event UserIdChanged On_UserIdChangedHandle;

	public delegate void DataSaving();
    public static event DataSaving On_DataSaving;

    public delegate void DataSaveEnd();
    public static event DataSaveEnd On_DataSaveEnd;

	public static void Init() {
		PlayerPrefsFile.Init(OnSaving, OnSaveEnd);
	}

    public static void Update() {
        PlayerPrefsFile.Update();
    }

	public static void LoadSaveData() {
		PlayerPrefsFile.LoadSaveData();
	}

	public static void LoadSaveData(System.Action loadFinishHandle, System.Action<string> loadFailHandle ) {
		PlayerPrefsFile.LoadSaveData(loadFinishHandle, loadFailHandle );
	}

	public static void SaveNow() {
		PlayerPrefsFile.SaveNow();
	}

    private static void OnSaving() {
        if( On_DataSaving != null ) {
            On_DataSaving();
        }
    }

    private static void OnSaveEnd() {
        if( On_DataSaveEnd != null ) {
            On_DataSaveEnd();
        }
    }

	/// <summary>
	/// This is the prefix for every key until UserId is set.
	/// </summary>
	private static string userId = "beta2";
	public static bool IcloudAllowd {
		get {
			return ICloudManager.IcloudAllowd;
		}
	}

    public static string UserId {
        get {
            return userId;
        }
        set {
			// The event fires only on a real change; because keys carry this id, later reads and
			// writes use a different set of keys.
			if (false == userId.Equals(value)) {
				userId = value;

				if (On_UserIdChangedHandle != null) {
					On_UserIdChangedHandle();
				}
			}
        }
    }

	#region 保存数据
	// 保存数据

	public static void SetData( string key, int value ) {
		// The two-argument overloads default iCloudSave to true.
		SetData( key, value.ToString(), true );
	}

	public static void SetData( string key, float value ) {
		// float.ToString and float.Parse both use the current culture, so a value written under
		// one culture parses back under that same culture.
		SetData( key, value.ToString(), true );
	}

	public static void SetData( string key, bool value ) {
		SetData( key, value ? "1" : "0", true );
	}

	public static void SetData( string key, string value ) {
		SetData( key, value, true );
	}

	public static void SetData( string key, int value, bool iCloudSave ) {
		SetData( key, value.ToString(), iCloudSave );
	}

	public static void SetData( string key, float value, bool iCloudSave ) {
		SetData( key, value.ToString(), iCloudSave );
	}

	public static void SetData( string key, bool value, bool iCloudSave ) {
		SetData( key, value ? "1" : "0", iCloudSave );
	}

	public static void SetData( string key, string value, bool iCloudSave ) {
		key = ExchangeKey( key );
		if ( IcloudAllowd && iCloudSave ) {
			// iCloud writes do not call Save.
			ICloudManager.SaveDataToICloud( key, value );
		} else {
			PlayerPrefsFile.SetString( key, value );
			Save();
		}
	}

	#endregion

	#region 获取数据
	// 获取数据

	public static int GetData( string key, int defaultValue ) {
		string value = GetData( key, defaultValue.ToString(), true );
		// int.Parse throws if the stored string is not an integer.
		return int.Parse( value );
	}

	public static float GetData( string key, float defaultValue ) {
		string value = GetData( key, defaultValue.ToString(), true );
		return float.Parse( value );
	}

	public static bool GetData( string key, bool defaultValue ) {
		string value = GetData( key, defaultValue ? "1" : "0", true );
		// Any stored text other than "1" reads as false.
		return value == "1" ? true : false;
	}

	public static string GetData( string key, string defaultValue ) {
		return GetData( key, defaultValue, true );
	}

	public static int GetData( string key, int defaultValue, bool iCloudSave ) {
		string value = GetData( key, defaultValue.ToString(), iCloudSave );
		return int.Parse( value );
	}

	public static float GetData( string key, float defaultValue, bool iCloudSave ) {
		string value = GetData( key, defaultValue.ToString(), iCloudSave );
		return float.Parse( value );
    }

	public static bool GetData( string key, bool defaultValue, bool iCloudSave ) {
		string value = GetData( key, defaultValue ? "1" : "0", iCloudSave );
		return value == "1" ? true : false;
	}

	public static string GetData( string key, string defaultValue, bool iCloudSave ) {
		key = ExchangeKey( key );
		if ( IcloudAllowd && iCloudSave ) {
			return ICloudManager.GetDataFromICloud( key, defaultValue );
		} else {
			return PlayerPrefsFile.GetString( key, defaultValue );
		}
	}
	#endregion

	#region 判断是否有某个字段， 删除某个字段的信息
	// 判断是否有某个字段， 删除某个字段的信息
	public static bool HasData( string key ) {
		// Unlike SetData, GetData and DeleteData, this overload defaults iCloudSave to false, so
		// it checks local storage even when iCloud is allowed.
		return HasData( key, false );
	}

	public static bool HasData( string key, bool iCloudSave ) {
		key = ExchangeKey( key );
		if ( IcloudAllowd && iCloudSave ) {
			return ICloudManager.HasDataFromICloud( key );
		} else {
			return PlayerPrefsFile.HasKey( key );
		}
	}

	public static void DeleteData( string key ) {
        DeleteData( key, true );
	}

	public static void DeleteData( string key, bool iCloudSave ) {
		// HasData prefixes the key itself, so the raw key is passed here and the prefix is added
		// once below.
		if ( !HasData( key, iCloudSave ) ) {
			return;
		}		
		key = ExchangeKey( key );
		Debug.Log ( "【删除保存数据】：" + key );
		if ( IcloudAllowd && iCloudSave ) {
            ICloudManager.DeleteDataFromICloud( key );
		} else {
			PlayerPrefsFile.DeleteKey( key );
			Save();
		}
	}
	#endregion

	#region 清除存储的信息， 保存到文件
	// 清除存储的信息， 保存到文件
	public static void DeleteAllData( bool isICloud ) {
		if ( isICloud ) {
            Debug.LogError( "FIXME 清除iCloud数据" );
		} else {
			// No key is passed here, so the userId prefix plays no part.
			PlayerPrefsFile.DeleteAll();
			Save();
		}
	}

	public static void Save() {
        PlayerPrefsFile.Save();
	}
	#endregion

	//重新生成key = userid + key的函数，方便以后扩充
	private static string ExchangeKey( string key ) {
		// A null or empty userId leaves keys unprefixed; otherwise "level" with userId "beta2"
		// becomes "beta2_level".
		if ( false == string.IsNullOrEmpty( userId ) ) {
			return userId + "_" + key;
		} else {
			return key;
		}
	}
}
