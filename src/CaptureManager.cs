/*
 * Keeps the latest capture in one static slot; AddTexture replaces it and ActiveTexture reads it.
 */
using UnityEngine;


public class CaptureManager {
    static Texture2D activeTexture;

    public static void AddTexture(Texture2D text) {
        activeTexture = text;
    }

	public static Texture2D ActiveTexture {
		get {
			return activeTexture;
		}
	}
}
