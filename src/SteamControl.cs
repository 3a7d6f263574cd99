/*
 * Lazily creates one shared instance on first access; Init has an empty body.
 */
using UnityEngine;

public class SteamControl {
	private static SteamControl instance;

	public static SteamControl Instance{
		get{
			if(instance == null){
				instance = new SteamControl();
			}
			return instance;
		}
	}

	public void Init(){
	}
}
