/*
 * Holds app-wide static state: option flags, the current pack, the screen status, and a level
 * delegate that OnLevelSelected calls only when one is set.
 */
using UnityEngine;

public static class FDApp
{
	public static bool accelerometer;
	public static bool music;
	public static bool sound;
	
	private static FDPack pack;
	private static Status status;

	/// <summary>
	/// FDGameController.Start assigns its LoadLevel here, so selecting a level in the menu loads
	/// it.
	/// </summary>
	public static LevelDelegate levelDelegate;
	
	public static Status ScreenStatus {
		get {
			return status;
		}
		set {
			status = value;
		}
	}

	public static FDPack CurrentPack {
		get {
			return pack;
		}
		set {
			pack = value;
		}
	}

	public static void OnLevelSelected() {
		if (levelDelegate != null) {
			levelDelegate();
		}
	}

	public delegate void LevelDelegate();

	public enum Status
	{
		InMenu = 0,
		InGame = 1,
		EndLevelScreen = 2,
		Options = 3,
		Authors = 4,
		Packs = 5,
		Levels = 6,
	}
}
