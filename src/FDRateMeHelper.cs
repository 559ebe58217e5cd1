/*
 * Shows a native rate-me dialog on Android. It passes the current Unity activity, the forced flag
 * and localized title, message and button labels to a Java helper, and returns that helper's
 * boolean result.
 */
using System;
using UnityEngine;

public class FDRateMeHelper : UnityEngine.Object
{
	public static bool showRateMeDialog(bool forced)
	{
		var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		var rateMeDialogHelper = new AndroidJavaClass("com.zalnovel.unity3d.util.RateMeDialogHelper");
        // The message resource is a format string whose {0} receives the game's name.
        string message = string.Format(FDResources.GetString("label_rate_message"), "Ancient Engine");
		return rateMeDialogHelper.CallStatic<bool>("showDialog", unityActivity, forced, FDResources.GetString("label_rate_title"), message, FDResources.GetString("btn_rate_ok"), FDResources.GetString("btn_rate_cancel"));
	}
}
