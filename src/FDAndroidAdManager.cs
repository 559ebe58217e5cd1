/*
 * Android ad manager. Each call fetches a Java in-memory preference singleton through JNI and
 * stores the setting under a fixed key: banner visibility as a boolean, gravity as an integer.
 */
using UnityEngine;

internal class FDAndroidAdManager : FDAdManager
{
	public override void SetBannerAdsEnabled(bool enabled)
	{
		var preferenceClass = new AndroidJavaClass("com.zalnovel.unity3d.util.InMemorySharedPreference");
		var preferences = preferenceClass.CallStatic<AndroidJavaObject>("getStaticInstance");
		preferences.Call("putBoolean", "__adsVisible", enabled);
	}

	public override void SetAdsGravity(FDAdManager.Gravity gravity)
	{
		var preferenceClass = new AndroidJavaClass("com.zalnovel.unity3d.util.InMemorySharedPreference");
		var preferences = preferenceClass.CallStatic<AndroidJavaObject>("getStaticInstance");
		// The enum's numeric value is written as is, so TOP stores 48 and BOTTOM stores 80.
		preferences.Call("putInt", "__adsGravity", (int)gravity);
	}
}
